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
            isDisappearMenu = false;
            gameObject.SetActive(false);
	    }
	}

    void AnimateBackGroud(float fromAlpha, float toAlpha)
    {
        step += Time.deltaTime / animDuration;
        float timeStep = Mathf.Lerp(step, 1, step);

        foreach (UISprite text in transform.GetComponentsInChildren<UISprite>()) { 
            if (text != null){
                text.color = new Color(text.color.r, text.color.g, text.color.b, Mathf.Lerp(fromAlpha, toAlpha, timeStep));            
            }
        }
        foreach (UILabel text in transform.GetComponentsInChildren<UILabel>())
        {
            if (text != null)
            {
                text.color = new Color(text.color.r, text.color.g, text.color.b, Mathf.Lerp(fromAlpha, toAlpha, timeStep));
            }
        }
    }

    void OnDestroy() {
        FingerGestures.GlobalTouchFilter = delegate(int fingerIndex, Vector2 position) { return true; };
    }

}
