/*
 * Draws six immediate-mode buttons, one per language code, and passes the code of whichever was
 * clicked to Language.SwitchLanguage.
 */
using UnityEngine;

public class LanguageSwitcher : MonoBehaviour
{
    /// <summary>
    /// GUILayout.Button is true only on the click event, so each click switches once.
    /// </summary>
    protected void OnGUI()
    {
        if (GUILayout.Button("EN"))
            Language.SwitchLanguage(LanguageCode.EN);
        if (GUILayout.Button("PL"))
            Language.SwitchLanguage(LanguageCode.PL);
        if (GUILayout.Button("ES"))
            Language.SwitchLanguage(LanguageCode.ES);
        if (GUILayout.Button("IT"))
            Language.SwitchLanguage(LanguageCode.IT);
        if (GUILayout.Button("FR"))
            Language.SwitchLanguage(LanguageCode.FR);
        if (GUILayout.Button("DE"))
            Language.SwitchLanguage(LanguageCode.DE);
    }


}
