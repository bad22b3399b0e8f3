// The scenes the example registers: "Splash" (the intro, which loads "MenuPrototype") and "MenuPrototype" (game and menus).
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Splash", SplashScene.Build);
        Engine.RegisterScene("MenuPrototype", () => { GameScene.Build(); MenuScene.Build(); });
    }
}
