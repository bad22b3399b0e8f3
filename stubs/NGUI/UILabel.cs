// Stand-in for NGUI's UILabel (UI toolkit, 2.x-era API, with the game's I18nId localization hook): a text widget.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
    public UIFont font;
    // Localization key; LocalizedAsset puts its translation into text.
    public string I18nId;

    public override Vector2 relativeSize { get { return UIFont.Measure(text, 0f); } }
}
