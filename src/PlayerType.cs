/*
 * Cycles one player's type on each click through PortraitSelect.ChangePlayerType, shows the
 * returned sprite and sets the label's localization id from it. While the panel is enabled, the
 * sprite pulses periodically as a hint. The flag controlling this is static, so the first click on
 * any player type stops pulsing for all of them until they are disabled.
 */
using UnityEngine;

public class PlayerType : MonoBehaviour {
    const string I18n_HUMAN = "HUMAN";
    const string I18n_AI_EASY = "AI_EASY";
    const string I18n_AI_HARD = "AI_HARD";
    const string I18n_NONE = "NONE";

    public int PlayerNumber;    
        
    public float firstPulseDelay;

    public static float pulsePeriod = 2f;

    static bool isPulsing = true;

    UISprite sprite;
    UILabel label;

    void Start() {
        PlayerNumber = System.Convert.ToInt32(transform.parent.name);
        sprite = GetComponentInChildren<UISprite>();
        label = GetComponentInChildren<UILabel>();
        Change();
    }

    void OnClick() {
        isPulsing = false;
        Change();
    }

    void Change() {
        string nextSprite = PortraitSelect.instance.ChangePlayerType(PlayerNumber);
        sprite.spriteName = nextSprite;

        switch (nextSprite) {
            case "none":
                label.I18nId = I18n_NONE;
                break;
            case "player":
                label.I18nId = I18n_HUMAN;
                break;
            case "ai_easy":
                label.I18nId = I18n_AI_EASY;
                break;
            case "ai_hard":
                label.I18nId = I18n_AI_HARD;
                break;
        }

        label.gameObject.GetComponent<LocalizedAsset>().LocalizeAsset();
    }

    /// <summary>
    /// The first pulse comes after firstPulseDelay; PulseOnce then reschedules itself every
    /// pulsePeriod seconds while isPulsing holds.
    /// </summary>
    void OnEnable() {
        Invoke("PulseOnce", firstPulseDelay);
    }

    /// <summary>
    /// Cancels pending pulses and re-arms the shared flag, so the hint returns the next time the
    /// panel is shown. sprite is null-checked because it is only assigned in Start.
    /// </summary>
    void OnDisable() {
        CancelInvoke();
        if (sprite) {
            sprite.GetComponent<ScalePulser>().StopPulse();
        }
        isPulsing = true;
    }

    void PulseOnce() {
        if (isPulsing) {
            sprite.GetComponent<ScalePulser>().PulseOnce();
            Invoke("PulseOnce", pulsePeriod);
        }
            
    }
}
