/*
 * Plays sounds by enum index into sounds, replays a random ambience clip at random intervals until
 * turned off, and applies the saved on/off settings by muting audio sources. Both settings default
 * to on when unset. ApplySettings runs at Start and after each change, so the mute state follows
 * PlayerPrefs.
 */
using UnityEngine;

// Plays the game's sounds and music, one AudioSource a sound (its clip a placeholder);
// sound and music on/off are kept in PlayerPrefs "SOUND" and "MUSIC".
public class SoundsManager : MonoBehaviour {
    public enum SoundName {
        ACCEPT_BID, ADDITIONAL_WEAPON, AUCTION_PASS, AUCTION_WIN, AVATAR_IN, BARGE, BLACKBEARD, BOARDING,
        CAPTAIN, CARD_DOWN, CARD_DOWN_ON_STACK, CHAINS, COINS_N_EXPLOSION, COIN_FLOW, COIN_WALLET_OUT,
        CREW_RIOT, DICE_GAME, EASY_SWAG, HOW_TO_PLAY, MAIN_MENU_PIRATE_SHOOT, MISTAKE, PAUSE, TOOLTIP
    }

    public static SoundsManager Instance;

    public AudioSource music;
    public AudioSource[] sounds = new AudioSource[0];        // by SoundName
    public AudioSource[] randomSounds = new AudioSource[0];  // ambience during a game
    public float randomDelayMin = 8f;
    public float randomDelayMax = 20f;

    public static bool isSoundOn {
        get { return PlayerPrefs.GetInt("SOUND", 1) == 1; }
    }

    public static bool isMusicOn {
        get { return PlayerPrefs.GetInt("MUSIC", 1) == 1; }
    }

    void Awake() {
        Instance = this;
    }

    void Start() {
        ApplySettings();
        music.Play();
    }

    public void PlaySound(SoundName name, float volume = 1f) {
        // The enum value is the index into sounds; names past the array's end play nothing.
        if (isSoundOn && (int)name < sounds.Length) {
            sounds[(int)name].volume = volume;
            sounds[(int)name].Play();
        }
    }

    public void PlayRandomSounds(bool on) {
        CancelInvoke("PlayRandomSound");
        if (on) {
            // Each random sound schedules the next, so the chain runs until
            // PlayRandomSounds(false) cancels it.
            Invoke("PlayRandomSound", Random.Range(randomDelayMin, randomDelayMax));
        }
    }

    void PlayRandomSound() {
        if (isSoundOn && randomSounds.Length > 0) {
            randomSounds[Random.Range(0, randomSounds.Length)].Play();
        }
        PlayRandomSounds(true);
    }

    // Mutes everything, or turns everything back on when all was off.
    public void ManageMute() {
        // With sound on and music off, both become 0.
        int on = !isSoundOn && !isMusicOn ? 1 : 0;
        PlayerPrefs.SetInt("SOUND", on);
        PlayerPrefs.SetInt("MUSIC", on);
        ApplySettings();
    }

    public bool ChangeMusicStatus() {
        PlayerPrefs.SetInt("MUSIC", isMusicOn ? 0 : 1);
        ApplySettings();
        return isMusicOn;
    }

    public bool ChangeSoundStatus() {
        PlayerPrefs.SetInt("SOUND", isSoundOn ? 0 : 1);
        ApplySettings();
        return isSoundOn;
    }

    void ApplySettings() {
        foreach (AudioSource a in FindObjectsOfType(typeof(AudioSource))) {
            // Every AudioSource, the music included, is muted by the sound setting first; the next
            // line then sets the music by its own setting.
            a.mute = !isSoundOn;
        }
        music.mute = !isMusicOn;
    }
}
