/*
 * Plays a full-screen intro movie on a handheld device, then shows an NGUI progress panel while
 * the named scene loads in the background. Awake sets up the panel, starts playback and starts the
 * LoadLevel coroutine. The root object survives the scene load, and LoadLevel destroys it once
 * loading completes.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;

public class SplashScreen : MonoBehaviour {

    public string MovieFileName;
    public Color MovieBackground;
    public bool SkipOnTap;
    public string SceneName;
    public GameObject Panel;
    public UISprite ProgressBarBackground;
    public UISprite ProgressBar;

    [DllImport("__Internal")]
    public static extern void setSplashScreenProgress(float progress);
    [DllImport("__Internal")]
    public static extern void startSplashScreen();
    [DllImport("__Internal")]
    public static extern void endSplashScreen();

    protected virtual void Awake() {
        DontDestroyOnLoad(transform.root.gameObject);

        Application.targetFrameRate = 60;

        Vector4 clipRange = Panel.GetComponent<UIPanel>().clipRange;
        // Keeps the clip height fixed at 1536 and widens it with the aspect ratio: a 2048x1536
        // screen gives 2048, and a 1136x640 screen gives 2726.4.
        clipRange.z = 1536f * Screen.width / Screen.height;
        clipRange.w = 1536f;
        Panel.GetComponent<UIPanel>().clipRange = clipRange;

        FullScreenMovieControlMode controlMode = SkipOnTap
            ? FullScreenMovieControlMode.CancelOnInput
            : FullScreenMovieControlMode.Hidden;

        FullScreenMovieScalingMode scalingMode = FullScreenMovieScalingMode.AspectFill;

        Handheld.PlayFullScreenMovie(MovieFileName, MovieBackground, controlMode, scalingMode);

        StartCoroutine(LoadLevel());
    }

    protected IEnumerator LoadLevel() {
        yield return new WaitForSeconds(0.1f);

        Panel.SetActive(true);

        yield return new WaitForSeconds(1f);

        Application.backgroundLoadingPriority = ThreadPriority.Low;
        AsyncOperation loading = Application.LoadLevelAsync(SceneName);

        float full = ProgressBarBackground.transform.localScale.x;

        while (!loading.isDone) {
            Vector3 scale = ProgressBar.transform.localScale;
            // Bar width is progress times the background's width, floored at 1 so it never
            // collapses: with full 600 and progress 0.5 it is 300.
            scale.x = Mathf.Max(loading.progress * full, 1f);
            ProgressBar.transform.localScale = scale;

            yield return null;
        }

        Destroy(transform.root.gameObject);
    }

}
