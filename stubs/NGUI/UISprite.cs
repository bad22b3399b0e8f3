// Stand-in for NGUI's UISprite (UI toolkit, 2.x-era API): a sprite widget named from its atlas.
using UnityEngine;

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;

    public UIAtlas.Sprite sprite
    {
        set { spriteName = value != null ? value.name : null; }
    }
}
