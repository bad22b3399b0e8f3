// Stand-in for the localization plug-in's LocalizedAsset: puts the translation of its UILabel's I18nId (sheet "menu") into the
// label's text: at start, when LocalizeAsset is called, and after a language switch.
using UnityEngine;

public class LocalizedAsset : MonoBehaviour
{
    int version;

    protected void Start()
    {
        LocalizeAsset();
    }

    protected void Update()
    {
        if (version != Language.Version) LocalizeAsset();
    }

    public void LocalizeAsset()
    {
        version = Language.Version;
        UILabel label = GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(label.I18nId)) label.text = Language.Get(label.I18nId, "menu");
    }
}
