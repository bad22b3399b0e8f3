/*
 * Shows and hides the pause menu and blocks gesture input while it is open. ShowMenu activates the
 * menu at once and installs a FingerGestures global touch filter that returns false for every
 * touch. HideMenu restores a filter returning true and sets a flag that Update consumes to
 * deactivate the object. The flags are static, so every PauseMenu shares them.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
    private float animDuration = 0.5f;
    public GameObject BackGroud;
    private static bool isAppearMenu = false;
    private static bool isDisappearMenu = false;

    const float pauseAlphaValue = 0.6784314f;
    const float inGameAlphaValue = 0f;
    private float step;

    private static PauseMenu Instance;
    public static PauseMenu instance
    {
        get
        {
            if (Instance == null)
                Instance = FindObjectOfType(typeof(PauseMenu)) as PauseMenu;

            return Instance;
        }
    }
    public void ShowMenu()
    {
        isAppearMenu = true;
        gameObject.SetActive(true);

        FingerGestures.GlobalTouchFilter = delegate(int fingerIndex, Vector2 position) { return false; };
    }

    public void HideMenu()
    {
        isDisappearMenu = true;
        FingerGestures.GlobalTouchFilter = delegate(int fingerIndex, Vector2 position) { return true; };
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    if (isAppearMenu)
	    {
	        isAppearMenu = false;
	        gameObject.SetActive(true);
	    }
	    else if (isDisappearMenu)
	    {
            // Hiding waits for Update, which only runs while the object is active.
            isDisappearMenu = false;
            gameObject.SetActive(false);
	    }
	}

    void AnimateBackground(float fromAlpha, float toAlpha)
    {
        step += Time.deltaTime / animDuration;
        // Eases out: Lerp(step, 1, step) equals 2·step − step², so step 0.5 gives 0.75. Lerp
        // clamps, so from step 1 on the alpha stays at toAlpha; step is never reset here.
        float timeStep = Mathf.Lerp(step, 1, step);

        foreach (UISprite sprite in transform.GetComponentsInChildren<UISprite>()) { 
            if (sprite != null){
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Mathf.Lerp(fromAlpha, toAlpha, timeStep));            
            }
        }
        foreach (UILabel label in transform.GetComponentsInChildren<UILabel>())
        {
            if (label != null)
            {
                label.color = new Color(label.color.r, label.color.g, label.color.b, Mathf.Lerp(fromAlpha, toAlpha, timeStep));
            }
        }
    }

    /// <summary>
    /// Restores a filter that accepts every touch so input is not left blocked after the menu is
    /// destroyed.
    /// </summary>
    void OnDestroy() {
        FingerGestures.GlobalTouchFilter = delegate(int fingerIndex, Vector2 position) { return true; };
    }

}
