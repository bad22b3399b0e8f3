/*
 * Lazily found singleton that owns the menu panels, the cameras and the spawned 3D menu objects.
 * SwitchMenu is the entry point: it first calls MenusOff, then enables only what the requested
 * MenuType needs. MenusOff hands spawned 3D menus to their ApplyForceOnClick for removal, hides
 * every panel, stops ambient random sounds and turns off the 3D cameras. Activate3dMenu spawns a
 * 3D menu prefab under MenuSpawn and stores it through a ref field, which is how MenusOff finds it
 * later. DelayStart plays the opening camera move and then starts play.
 */
using UnityEngine;
using System.Collections;

public class MainMenuManager : MonoBehaviour {

    static MainMenuManager s_Instance = null;

    /// <summary>
    /// Cached after the first lookup; FindObjectOfType returns null if no MainMenuManager exists,
    /// and in that case every access searches again.
    /// </summary>
    public static MainMenuManager instance {
        get {
            if (s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(MainMenuManager)) as MainMenuManager;
            }
            return s_Instance;
        }
    }

    public Camera MainSceneCamera;

	public Camera Camera3d;
    public Camera SceneCamera3D;

	public GameObject Menu3D;
    public GameObject Menu3DMain;
    public GameObject Menu3DPause;
    public GameObject Menu3DOptions;       

	public GameObject ShipsBackground;
	public GameObject CharacterSelectionMenu;
	public GameObject OptionsBG;
    public GameObject MainMenuBG;
    public GameObject InGameMenu;
    public GameObject GameOverBG;
    public GameObject MoreGamesBG;
    public GameObject CreditsBG;
    public GameObject HowToPlay;

    public GameObject Main3dPrefab;
    public GameObject Main3dPrefabResume;
    public GameObject Options3dPrefab;
    public GameObject Pause3dPrefab;
    
    public GameObject MenuSpawn;

	public bool isMenuOn;

    public GameObject QuitBoard;
    public GameObject ExitButton;

    public enum MenuType {MAIN, OPTIONS, CHARACTER, PAUSE, GAMEOVER, NONE, MORE_GAMES, CREDITS, HOW_TO_PLAY}

    /// <summary>
    /// Frees unreferenced assets and starts in menu mode with the in-game cameras off and the plain
    /// main 3D menu spawned. It also stops the screen from dimming while the app runs.
    /// </summary>
    void Start() {
        Debug.Log("MEMORY");

        Resources.UnloadUnusedAssets();
        isMenuOn = true;
        MainSceneCamera.enabled = false;
        SceneCamera3D.enabled = false;
        Activate3dMenu(ref Menu3DMain, Main3dPrefab);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// Runs the same camera and menu setup as Start after a 0.3 second delay.
    /// </summary>
    IEnumerator StartCamera() {
        yield return new WaitForSeconds(0.3f);
        MainSceneCamera.enabled = false;
        SceneCamera3D.enabled = false;
        Activate3dMenu(ref Menu3DMain, Main3dPrefab);        
    }

    void MenusOff() {
        if (Menu3DMain) {
			Menu3DMain.GetComponent<ApplyForceOnClick>().DestroyMe();
        }
        if (Menu3DOptions) {
			Menu3DOptions.GetComponent<ApplyForceOnClick>().DestroyMe();
        }
        ShipsBackground.SetActive(false);
        CharacterSelectionMenu.SetActive(false);
        OptionsBG.SetActive(false);
        MainMenuBG.SetActive(false);
        InGameMenu.SetActive(false);
        GameOverBG.SetActive(false);
        MoreGamesBG.SetActive(false);
        CreditsBG.SetActive(false);
        HowToPlay.SetActive(false);
        SoundsManager.Instance.PlayRandomSounds(false);

        Camera3d.enabled = false;
        SceneCamera3D.enabled = false;
    }

	public void SwitchMenu(MenuType menuType) {
	    MenusOff();
        // Every switch begins from the same blank state, so each case only lists what it turns on;
        // isMenuOn stays true for every case except NONE.
        MainSceneCamera.enabled = false;
        isMenuOn = true;

        switch (menuType) {
            case MenuType.MAIN:
	            Camera3d.enabled = true;
	            Menu3D.SetActive(true);
	            MainMenuBG.SetActive(true);
                // The resume variant of the main menu is used while a game is in progress and has
                // not ended; PAUSE below makes the same choice.
                if(GameManager.instance.isResumeActive && !GameManager.instance.isGameEnded) {
                   Activate3dMenu(ref Menu3DMain, Main3dPrefabResume);
                } else {
                    Activate3dMenu(ref Menu3DMain, Main3dPrefab);
                }
	            break;
            case MenuType.CHARACTER:
	            Camera3d.enabled = true;
	            ShipsBackground.SetActive(true);
	            CharacterSelectionMenu.SetActive(true);
	            break;
            case MenuType.OPTIONS:
	            Camera3d.enabled = true;
	            Menu3D.SetActive(true);
	            Activate3dMenu(ref Menu3DOptions, Options3dPrefab);
	            OptionsBG.SetActive(true);
	            break;
            case MenuType.PAUSE:
	            Camera3d.enabled = true;
	            Menu3D.SetActive(true);
	            MainMenuBG.SetActive(true);
	            if(GameManager.instance.isResumeActive && !GameManager.instance.isGameEnded) {
	               Activate3dMenu(ref Menu3DMain, Main3dPrefabResume);
	            } else {
	                Activate3dMenu(ref Menu3DMain, Main3dPrefab);
	            }
	            break;
            case MenuType.GAMEOVER:
                SceneCamera3D.enabled = true;
	            GameOverBG.SetActive(true);
	            break;
            // NONE is gameplay: the scene cameras and the in-game overlay come back, ambient
            // sounds restart and isMenuOn goes false.
            case MenuType.NONE:
                SceneCamera3D.enabled = true;
                InGameMenu.SetActive(true);
                MainSceneCamera.enabled = true;
                SoundsManager.Instance.PlayRandomSounds(true);
                isMenuOn = false;
                break;
	        // MORE_GAMES, CREDITS and HOW_TO_PLAY turn on no camera, leaving the cameras as
	        // MenusOff set them.
	        case MenuType.MORE_GAMES:	            
	            OptionsBG.SetActive(false);
	            MoreGamesBG.SetActive(true);
	            break;
	        case MenuType.CREDITS:	            
	            OptionsBG.SetActive(false);
	            CreditsBG.SetActive(true);
	            break;
	        case MenuType.HOW_TO_PLAY:	            
	            ShipsBackground.SetActive(true);
	            HowToPlay.SetActive(true);
	            break;
        }
	}

    /// <summary>
    /// Instantiates the prefab at MenuSpawn's pose, parents it there so it moves with the spawn
    /// point, and gives its ApplyForceOnClick the 3D menu camera. Writing through ref replaces the
    /// caller's field (for example Menu3DMain), so the new instance is the one MenusOff removes
    /// next time.
    /// </summary>
    void Activate3dMenu(ref GameObject target, GameObject prefab) {
        target = Instantiate(prefab, MenuSpawn.transform.position, MenuSpawn.transform.rotation) as GameObject;
        target.transform.parent = MenuSpawn.transform;
        target.GetComponent<ApplyForceOnClick>().camera = Camera3d.gameObject;
    }

    /// <summary>
    /// Refreshes each player's wallet with 0, starts the scene camera animation and restarts the
    /// game. It then waits exactly the clip's length before animateGameStart, so the start
    /// animation follows the camera move. SceneCamera3D's animation must have a clip set; its
    /// length is read through the singleton, which is this same manager.
    /// </summary>
    public IEnumerator DelayStart() {
        Debug.Log("DELAY START");
        foreach (Player p in GameManager.instance.Players) {
            p.Wallet.refresh(0);
        }
        float delay = 0.0f;
        delay = instance.SceneCamera3D.animation.clip.length;
        SceneCamera3D.animation.Play();
        GameManager.instance.Restart();
        yield return new WaitForSeconds(delay);
        GameManager.instance.animateGameStart();
    }
}
