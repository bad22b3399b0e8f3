using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void SplashLoadsTheGameSceneAndShowsHowToPlayOnTheFirstRunOnly()
    {
        Game.Load("Splash");
        Engine.RunSeconds(2);
        Assert.Equal("MenuPrototype", Application.loadedLevelName);
        Assert.Null(GameObject.Find("Splash"));
        Assert.True(MainMenuManager.instance.isMenuOn);
        Assert.True(MainMenuManager.instance.HowToPlay.activeInHierarchy);

        Engine.LoadScene("MenuPrototype");
        Engine.RunSeconds(1);
        Assert.False(MainMenuManager.instance.HowToPlay.activeInHierarchy);
        Assert.Equal("", Game.Errors);
    }
}
