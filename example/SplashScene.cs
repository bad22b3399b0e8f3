// The scene "Splash": the intro movie and the loading bar (SplashScreen, LoadNext), which load "MenuPrototype". Art is blank.
using UnityEngine;

public static class SplashScene
{
    public static void Build()
    {
        var root = new GameObject("Splash");
        var panel = new GameObject("Panel");
        panel.transform.parent = root.transform;
        panel.AddComponent<UIPanel>();
        panel.SetActive(false);
        var splash = root.AddComponent<SplashScreen>();
        splash.MovieFileName = "Intro.mp4";
        splash.SceneName = "MenuPrototype";
        splash.Panel = panel;
        splash.ProgressBarBackground = Bar("ProgressBarBackground", panel, 600);
        splash.ProgressBar = Bar("ProgressBar", panel, 1);
        new GameObject("LoadNext").AddComponent<LoadNext>(); // the fallback: loads "MenuPrototype" after its loadTime
    }

    static UISprite Bar(string name, GameObject panel, float width)
    {
        var go = new GameObject(name);
        go.transform.parent = panel.transform;
        go.transform.localScale = new Vector3(width, 40, 1);
        return go.AddComponent<UISprite>();
    }
}
