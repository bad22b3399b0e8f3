/*
 * Drives every menu button from one script, choosing the action by the GameObject's name in
 * MenuManage, which both OnClick and ClickedByFingerGestures reach. A forward move pushes the name
 * held in the static last onto the shared Navigation history, then overwrites last with the new
 * screen. Back pops that history and switches to the popped menu, and the "Game" entry that Pause
 * pushes leads to Resume. Pause and Resume pair up through wasDragDropBlocked, while Escape goes
 * through Update to CheckBackDestination, which reads last rather than the history. Every static
 * field here is shared by all button instances.
 */
using UnityEngine;
using System.Collections;
public class MainMenuButtons : Navigation {
    const string i18_MUSIC_ON = "MUSIC_ON";
    const string i18_MUSIC_OFF = "MUSIC_OFF";
    const string i18_SOUND_ON = "SOUND_ON";
    const string i18_SOUND_OFF = "SOUND_OFF";
    const string i18_ON = "ON";
    const string i18_OFF = "OFF";

    /// <summary>
    /// Set only when Pause itself turned drag-and-drop off, so Resume re-enables it in just that
    /// case and leaves a block set elsewhere in place.
    /// </summary>
    static bool wasDragDropBlocked;

    /// <summary>
    /// Name of the screen currently shown, shared by all buttons; this is the value pushed onto the
    /// history on each forward move.
    /// </summary>
    static string last = "Main";

    public Material checkedMaterial;
    public Material unCheckedMaterial;

    /// <summary>
    /// The Music and Sounds checkboxes start from the current SoundsManager flags, and a Resume
    /// button is clickable only when the game reports a session that can be resumed.
    /// </summary>
    void Start() {        
        switch (gameObject.name) {
            case "Music":
                ChangeOnOffLabel(SoundsManager.isMusicOn);
                break;

            case "Sounds":
                ChangeOnOffLabel(SoundsManager.isSoundOn);
                break;
        }

        if (GameManager.instance.isResumeActive && this.name == "Resume") {
            GetComponent<UIButton>().isEnabled = true;
            GetComponent<UIButton>().UpdateColor(true, true);
        } else if(this.name == "Resume") {
            Debug.Log("ACTIVE: " + GameManager.instance.isResumeActive);
            GetComponent<UIButton>().UpdateColor(false, true);
            GetComponent<UIButton>().isEnabled = false;
        }
    }

    /// <summary>
    /// Needs at least one history entry, because GetLast peeks and GoBack pops and both throw on an
    /// empty stack. Example: Main, then Options (pushes "Main"), then Credits (pushes "Options");
    /// Back pops "Options" and shows Options, and a second Back pops "Main". A popped name not
    /// listed here is consumed without any menu change.
    /// </summary>
    void Back() {
        Debug.Log("prev: " + GetLast());
        PrintAll();

        string destination = GoBack();
        switch (destination) {
            case "Main":
                last = "Main";
                MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.MAIN);
                break;
            case "Pause":
                last = "Pause";
                MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.PAUSE);
                break;
            case "Options":
                last = "Options";
                MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.OPTIONS);
                break;
            // Only the Pause case pushes "Game", so backing out of the pause menu returns to play.
            case "Game":
                Resume();
                break;
        }
    }

    void MemorizePosition(string pos) {
        NavigateFurther(pos);
        PrintAll();
    }

    /// <summary>
    /// Leaves menu mode and plays each action sequence held while paused, then empties that list so
    /// none is played twice. The navigation history is wiped, since play starts a fresh trail.
    /// </summary>
    void Resume() {
        MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.NONE);
        GameManager.instance.isPause = false;
        SoundsManager.Instance.PlaySound(SoundsManager.SoundName.PAUSE, 1f);

        if (GameManager.instance.pausedSequences.Count > 0) {
            foreach (ActionSequence seq in GameManager.instance.pausedSequences) {
                seq.Play();
            }

            GameManager.instance.pausedSequences.Clear();
        }

        ClearHistory();
        if (wasDragDropBlocked) {
            DragNDrop.canDragDrop = true;
            wasDragDropBlocked = false;
        }

        CardInteractions.TapStartedWithResume = true;
    }

    public void ClickedByFingerGestures()
    {
        MenuManage();
    }

    /// <summary>
    /// Objects carrying a TableButton are ignored here, so their presses are handled only through
    /// ClickedByFingerGestures.
    /// </summary>
    public void OnClick() {
        if (GetComponent<TableButton>())
            return;

        MenuManage();
    }

    void MenuManage() {
        switch (gameObject.name) {
            case "NewGame":
                MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.CHARACTER);
                MemorizePosition(last);
                last = "NewGame";
                break;

            // Builds the player list from the character screen and hides the menus. DelayStart
            // runs on the manager rather than on this button, so the coroutine keeps going after
            // SwitchMenu deactivates the button's panel. Resume is marked available and the
            // history is cleared for the new game.
            case "PlayNow":
                PortraitSelect.instance.ReorderStart();
                MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.NONE);
                MainMenuManager.instance.StartCoroutine(MainMenuManager.instance.DelayStart());
                GameManager.instance.isPause = false;
                GameManager.instance.isResumeActive = true;
                ClearHistory();
                break;

            case "Options":
                MemorizePosition(last);
                last = "Options";
                MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.OPTIONS);
                break;

            case "Resume":
                last = "Game";
                Resume();
                break;

            case "HowToPlay":
                MemorizePosition(last);
                last = "HowToPlay";
                MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.HOW_TO_PLAY);
                break;

            // Records "Game" instead of last, so Back from this menu goes to Resume whatever
            // screen led here.
            case "Pause":
                if (DragNDrop.canDragDrop) {
                    DragNDrop.canDragDrop = false;
                    wasDragDropBlocked = true;
                }

                GameManager.instance.isPause = true;
                MemorizePosition("Game");
                last = "Pause";
                MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.PAUSE);
                break;

            // Time.timeScale scales every timed update, so these two buttons set normal speed or
            // speed play up.
            case "x1":
                Time.timeScale = 1f;
                break;

            case "x10":
                Time.timeScale = 99f;
                break;

            case "SoundOnOff":
                SoundsManager.Instance.ManageMute();
                break;

            // Selects the camera's "CameraIn" clip before showing the main menu; the history is
            // left as it is.
            case "BackToMain":
                GameManager.instance.CurrentCamera.animation.clip = GameManager.instance.CurrentCamera.animation.GetClip("CameraIn");
                MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.MAIN);
                last = "Main";
                break;

            case "Music":
                ChangeOnOffLabel(SoundsManager.Instance.ChangeMusicStatus());                
                break;

            case "Sounds":
                ChangeOnOffLabel(SoundsManager.Instance.ChangeSoundStatus());                
                break;

            case "MoreGames":
                MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.MORE_GAMES);
                MemorizePosition(last);
                last = "MoreGames";
                break;
            case "Credits":
                MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.CREDITS);
                MemorizePosition(last);
                last = "Credits";
                break;
            // last is reset to "Main" before it is pushed, so Back from the character screen lands
            // on the main menu whichever screen play ended on.
            case "PlayAgain":
                GameManager.instance.CurrentCamera.animation.clip = GameManager.instance.CurrentCamera.animation.GetClip("CameraIn");    //Back to 3dMenu...
                MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.CHARACTER);
                last = "Main";
                MemorizePosition(last);
                last = "NewGame";         
            break;

            case "Back":
                Back();
                break;

            case "Exit":
                Application.Quit();
                break;

            // The exit button is disabled while the quit board is open so it can't be pressed
            // again. The Hide case re-enables the manager's ExitButton and hides the Hide button's
            // own parent object.
            case "ToExit":
                gameObject.GetComponent<UIButton>().enabled = false;
                MainMenuManager.instance.QuitBoard.SetActive(true);
            break;
            case "Hide":
                MainMenuManager.instance.ExitButton.GetComponent<UIButton>().enabled = true;
                gameObject.transform.parent.gameObject.SetActive(false);
            break;
        }
    }

    /// <summary>
    /// Waits 2.5 seconds, then leaves menu mode, restarts the game, plays the start animation and
    /// marks the session as resumable.
    /// </summary>
    IEnumerator PlayAgain() {
        yield return new WaitForSeconds(2.5f);
        MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.NONE);
        GameManager.instance.isPause = false;
        GameManager.instance.Restart();        
        GameManager.instance.animateGameStart();
        
        GameManager.instance.isResumeActive = true;
    }

    /// <summary>
    /// Shows the "on" or "off" sprite on the child sprite, then re-localizes the child asset and
    /// rescales the child label so the new text fits the button.
    /// </summary>
    void ChangeMusicLabel(bool isOn) {
        UISprite sprite = GetComponentInChildren<UISprite>();
        UILabel label = GetComponentInChildren<UILabel>();

        if (isOn) {
            sprite.spriteName = "on";
        } else {
            sprite.spriteName = "off";
        }

        GetComponentInChildren<LocalizedAsset>().LocalizeAsset();
        GetComponentInChildren<ScaleLabel>().RescaleLabel();
    }

    void ChangeSoundLabel(bool isOn) {
        UISprite sprite = GetComponentInChildren<UISprite>();
        UILabel label = GetComponentInChildren<UILabel>();

        if (isOn) {
            sprite.spriteName = "on";
        } else {
            sprite.spriteName = "off";
        }

        GetComponentInChildren<LocalizedAsset>().LocalizeAsset();
        GetComponentInChildren<ScaleLabel>().RescaleLabel();
    }

    /// <summary>
    /// Needs a direct child named "checkBox" with a renderer, because FindChild returns null
    /// otherwise and reading .gameObject then throws. The checkbox swaps between the two assigned
    /// materials.
    /// </summary>
    void ChangeOnOffLabel(bool isOn) {
        GameObject check = transform.FindChild("checkBox").gameObject;
       
        if (isOn) {
            check.renderer.material = checkedMaterial;
        } else {
            check.renderer.material = unCheckedMaterial; 
        }
    }

    /// <summary>
    /// On the main menu Escape quits the app. From Options it goes to Main, and from any other
    /// screen it selects the "CameraIn" clip and shows Main. It sets last but never pops or clears
    /// the history.
    /// </summary>
    void CheckBackDestination() {
        switch (last) {
            case "Main":
                Application.Quit();
                break;
            case "Options":
                MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.MAIN);
                last = "Main";
                break;
            default:
                GameManager.instance.CurrentCamera.animation.clip = GameManager.instance.CurrentCamera.animation.GetClip("CameraIn");    //Back to 3dMenu...
                MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.MAIN);
                last = "Main";
                break;
        }
    }

    /// <summary>
    /// Static so that when many button instances run Update in the same frame, one Escape release
    /// triggers CheckBackDestination only once.
    /// </summary>
    static int escapeFrame;

    void Update() {
        if (Input.GetKeyUp(KeyCode.Escape) && escapeFrame != Time.frameCount) {
            escapeFrame = Time.frameCount;
            CheckBackDestination();
        }
    }
}
