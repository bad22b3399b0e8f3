// Stand-in for NGUI's UITexture (UI toolkit, 2.x-era API): a widget showing one texture.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
}
