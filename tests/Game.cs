// Test helper: the start's scenes in a fresh engine, the start's commands, and what the scripts logged as errors.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using PiratesNamespace;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    static StringWriter errors;

    // A fresh engine and prefs file, a new run's menu statics, a fixed seed, the scene loaded as the splash loads it.
    public static void Load(string scene = "MenuPrototype", int seed = 1)
    {
        FreshMenus();
        Environment.SetEnvironmentVariable("PIRATES_PREFS", Path.Combine(Path.GetTempPath(), "pirates-test-" + Guid.NewGuid() + ".prefs"));
        Engine.Reset();
        UnityEngine.Random.seed = seed;
        Console.SetError(errors = new StringWriter());
        Scenes.Register();
        Engine.LoadScene(scene);
        Engine.RunSeconds(1);
    }

    // Each line as a typed command, a frame after each.
    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
            Engine.Frame();
        }
    }

    // A new run's menu statics (they survive Engine.Reset): nothing in the history, the last menu the main one.
    static void FreshMenus()
    {
        typeof(MainMenuButtons).GetField("last", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "Main");
        ((Stack<string>)typeof(Navigation).GetField("History", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
    }

    // From the first run's how-to-play to Play now: seat i's type button clicked clicks[i] times (1 CPU easy, 2 CPU hard).
    public static void NewGame(params int[] clicks)
    {
        Run("click Finish", "tap NewGame", "wait 1");
        for (int i = 0; i < clicks.Length; i++)
            for (int k = 0; k < clicks[i]; k++)
                Run("click " + i + "/type");
        Run("click PlayNow");
    }

    // Simulated time runs until the condition holds (or the time is up); tells whether it holds.
    public static bool Until(Func<bool> done, float seconds = 60)
    {
        for (float t = 0; t < seconds && !done(); t += 0.1f)
            Run("wait 0.1");
        return done();
    }

    public static T Find<T>(string name) where T : Component => Host.Find(name).GetComponent<T>();

    public static string Errors => errors.ToString();
}

// A game from the start: seat 0 human, seats 1..3 CPU easy, hard, easy; the human's moves typed in.
public static class Play
{
    public static GameManager GM => GameManager.instance;
    public static Player Me => GM.Players[0];
    public static Phase Phase => GM.CurrentTurn?.phase;

    public static void Start(int seed = 1)
    {
        Game.Load(seed: seed);
        Game.NewGame(0, 1, 2, 1);
        Game.Until(() => MyBid, 20);
    }

    public static bool MyBid => Phase is AuctionPhase a && a.TurningPlayer == Me && GM.Auction.isActive && Me.isWalletVisible;
    public static bool MyPick => CanPick(0);
    // Player id may drag a card: its card choice, no special card at work, each card on the table draggable.
    public static bool CanPick(int id) => Phase is CardChoicePhase c && c.TurningPlayer == GM.Players[id] && !c.waitingForSpecial && DragNDrop.canDragDrop
        && GM.SpecialCards.specialCardActive == null && GM.MainTable.cards.Count > 0 && GM.MainTable.cards.All(x => x.GetComponent<CardDragNDrop>() != null && x.GetComponent<CardDragNDrop>().enabled);
    public static bool MyRoll => Phase is RollPhase r && r.TurningPlayer == Me && GM.CurrentRoll != null && GM.CurrentRoll.empty;

    // Drags wallet coins for the amount onto the board, then taps the player's controller.
    public static void Bid(int amount)
    {
        foreach (int v in new[] { 10, 5, 1 })
            for (; amount >= v; amount -= v)
                Game.Run("drag Coin" + v + "_0 AuctionBoard");
        Game.Run("tap AuctionController0");
    }

    public static void Roll()
    {
        Game.Run("roll", "wait 2.5", "roll", "wait 2.5");
    }

    // The roller (a human) rolls those faces, as a DICE+ die sends them.
    public static void Roll(int a, int b)
    {
        Assert.True(Game.Until(() => GM.CurrentRoll != null && GM.CurrentRoll.empty));
        GM.DicePlusManager.onRoll(null, 0, 0, a, 0, null);
        Game.Run("wait 2.5");
        GM.DicePlusManager.onRoll(null, 0, 0, b, 0, null);
        Game.Run("wait 2.5");
    }

    public static float Gap(GameObject a, GameObject b) => Vector3.Distance(a.transform.position, b.transform.position);
}
