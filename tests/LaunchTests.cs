/*
 * Loads the splash in a fresh engine. The menu scene must then load exactly once, and how-to-play
 * must show only while the prefs file is new.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void SplashLoadsTheGameSceneAndShowsHowToPlayOnTheFirstRunOnly()
    {
        Game.Load("Splash");
        Transform bar = ((SplashScreen)Object.FindObjectOfType(typeof(SplashScreen))).ProgressBar.transform;
        float widest = 0;
        // Keeps the widest bar scale seen over 60 frames, since the bar is measured while it
        // grows.
        for (int i = 0; i < 60; i++, Engine.Frame())
            widest = Mathf.Max(widest, bar.localScale.x);
        Assert.InRange(widest, 300f, 600f);   // the bar grows while the level loads
        Assert.Equal("MenuPrototype", Application.loadedLevelName);
        Assert.Null(GameObject.Find("Splash"));
        Assert.True(MainMenuManager.instance.isMenuOn);
        Assert.True(MainMenuManager.instance.HowToPlay.activeInHierarchy);

        // The prefs file is the same, so this load counts as a second run.
        Engine.LoadScene("MenuPrototype");
        Engine.RunSeconds(1);
        Assert.False(MainMenuManager.instance.HowToPlay.activeInHierarchy);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void LoadNextLoadsTheGameSceneOnceWhenTheSplashDoesNot()
    {
        Game.Load("Splash");
        Object.Destroy(Object.FindObjectOfType(typeof(SplashScreen)));
        Assert.True(Game.Until(() => Application.loadedLevelName == "MenuPrototype", 4));
        var menu = MainMenuManager.instance;
        Engine.RunSeconds(1);
        // The same instance a second later shows the scene was not loaded again.
        Assert.Same(menu, MainMenuManager.instance);
        Assert.Equal("", Game.Errors);
    }
}
