/*
 * Chooses a logo texture by current language for any UITexture passed in, reached through a lazily
 * looked-up static instance.
 */
using UnityEngine;

public class LogoManager : MonoBehaviour {

    public Texture EnglishLogo;
    public Texture PolishLogo;
    
    private static LogoManager Instance;
    public static LogoManager instance
    {
        get
        {
            if (Instance == null)
                Instance = FindObjectOfType(typeof(LogoManager)) as LogoManager;

            return Instance;
        }
    }

    public void setTexture(UITexture logoTexture)
    {
        Debug.Log("Current language is: " + Language.CurrentLanguage().ToString());
        // English keeps the current texture and logs a warning when EnglishLogo is unassigned.
        // Polish assigns PolishLogo as is, and any other language falls back to EnglishLogo.
        switch (Language.CurrentLanguage()){
            case LanguageCode.EN:
                if (EnglishLogo)
                {
                    logoTexture.mainTexture = EnglishLogo;
                }
                else {
                    Debug.LogWarning("English logo texture is missing");
                }
                break;
            case LanguageCode.PL:
                logoTexture.mainTexture = PolishLogo;
                break;
            default:
                logoTexture.mainTexture = EnglishLogo;
                break;
        }
        
        // Marks the widget changed so the new texture is redrawn.
        logoTexture.MarkAsChanged();
    }

}
