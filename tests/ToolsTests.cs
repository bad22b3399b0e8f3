/*
 * Checks the game's tool and ambience scripts by their visible effects: analytics lines written to
 * the console, debug GUI labels, deck and time-scale changes, the texture-memory label, and moving
 * scene objects. For each test instance, the constructor sends Console output into a StringWriter
 * so the tests can search what the game logged. Dispose puts the old writer back. Most checks step
 * time with Game.Run waits and compare values before and after.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolsTests : IDisposable
{
    /// <summary>
    /// The writer in use before the test is kept so Dispose can restore it; otherwise later output
    /// would keep going into this instance's log.
    /// </summary>
    readonly TextWriter stdout = Console.Out;
    readonly StringWriter log = new StringWriter();

    public ToolsTests()
    {
        Console.SetOut(log);
    }

    public void Dispose() => Console.SetOut(stdout);

    [Fact]
    public void AnalyticsLogsTheGameStartAndEndsTheSessionOnQuit()
    {
        Game.Load();
        Game.Run("click Finish", "wait 1");
        // Only the text from the last session start on is searched, so lines from earlier sessions
        // cannot satisfy the asserts; if no session has started, LastIndexOf gives -1 and
        // Substring throws.
        string Session() => log.ToString().Substring(log.ToString().LastIndexOf("Flurry: session started"));
        Assert.Contains("Flurry: event GameStarted", Session());
        Assert.Contains("Analytics: view GameStarted", Session());
        Game.Run("gui Report Events");
        // On this platform, reporting events leaves only this note in Game.Errors.
        Assert.Equal("Note: events will be reported only from device", Game.Errors.Trim());
        // The session must still be open here and close only when the exit is confirmed.
        Assert.DoesNotContain("Flurry: session ended", Session());
        Game.Run("click ToExit", "click Exit");
        Assert.Contains("Flurry: session ended", Session());
    }

    [Fact]
    public void DebugToolsShowFpsAndVersionInsertCardsLogTheirCardAndChangeSpeed()
    {
        Game.Load();
        Game.Run("click Finish", "wait 1");
        Assert.Contains("30.00 FPS", Engine.GuiLabels);
        Assert.Contains(Engine.GuiLabels, l => l == "Build time: " + BuildtimeInfo.DateTimeString() + "     Commit num: 0 VRAM 1 MB");   // the two 512x256 logos
        // Each CPU seat's type button is clicked once, then the debug GUI inserts a Kraken at
        // place 3 and a Momento at place 2 of the deck.
        Game.Run("tap NewGame", "wait 1", "click 1/type", "click 2/type", "click 3/type", "click PlayNow", "wait 9",
            "gui CARDDEBUG", "gui Place3", "gui Kraken", "gui INSERT", "gui Place2", "gui Momento", "gui INSERT");
        Assert.Contains("Selected: 2 momento", Engine.GuiLabels);
        var deck = GameManager.instance.MainDeck;
        // Deck positions 1 and 2 must hold the Momento (59) and then the Kraken (47), so each
        // insert lands at its chosen place.
        Assert.Equal(new[] { 59, 47 }, deck.CardIndexes.Skip(1).Take(2));
        Game.Run("gui CARDDEBUG", "click x10");
        // The x10 button sets a time scale of 99, and x1 sets it back to 1.
        Assert.Equal(99f, Time.timeScale);
        Game.Run("click x1");
        Assert.Equal(1f, Time.timeScale);

        // The next deal, after the human passes and takes a card, brings both; the Momento card logs its preview flag.
        Game.Run("tap AuctionController0", "wait 20", "drag " + GameManager.instance.MainTable.cards[0].name + " Fleet0", "wait 20");
        var table = GameManager.instance.MainTable.cards.Select(c => c.name).ToList();
        Assert.Contains("Momento59(Clone)", table);
        Assert.Contains("KrakenAttack47(Clone)", table);
        Assert.Contains("CI True", log.ToString());
        Assert.Equal("", Game.Errors);

        // A texture in a format the count lacks is left out with a warning; the textures after it still count.
        new Texture2D(512, 256) { name = "Sky", format = TextureFormat.DXT1 };
        new Texture2D(512, 512) { name = "Sea" };
        // A new GameVersion makes the count run again; going from 1 MB to 2 MB shows that Sea
        // counts while Sky is skipped.
        new GameObject("Version").AddComponent<GameVersion>();
        Game.Run("wait 0.1");
        Assert.Contains(Engine.GuiLabels, l => l.EndsWith("VRAM 2 MB"));
        Assert.Equal("Unsupported texture Sky with format DXT1", Game.Errors.Trim());
    }

    [Fact]
    public void AmbienceMovesCloudsMastCompassCandlePiratesGlowAndChains()
    {
        Game.Load();
        Game.Run("click Finish");
        var cloud = Host.Find("Cloud0").transform;
        float x = cloud.localPosition.x;
        var mast = Host.Find("MasztMaster").transform;
        // After two seconds the cloud must have moved right and the mast must be turned to between
        // 356 and 358 degrees; the two messages start the pirate's animation and its left
        // particles.
        Game.Run("wait 2", "send MainMenuPirate ChooseAnim", "send MainMenuPirate ShootLeft");
        Assert.True(cloud.localPosition.x > x);
        Assert.InRange(mast.eulerAngles.y, 356f, 358f);
        var pirate = Host.Find("MainMenuPirate");
        Assert.NotEqual("MainMenuPirateIdle", pirate.animation.clip.name);
        Assert.True(pirate.GetComponent<MainScenePirateEvents>().particlesLeft.isPlaying);
        var joint = Host.Find("Chain0").GetComponent<ConfigurableJoint>();
        Assert.True(joint.swapBodies);
        Assert.Equal(10f, joint.linearLimit.spring);

        // The options screen has its own pirate, compass needle and candle, so each is checked
        // only after opening it.
        Game.Run("tap Options", "wait 1");
        Assert.NotEqual("OptionsPirateAnimIdle", Host.Find("OptionsPirate").animation.clip.name);
        var needle = Host.Find("Needle").transform;
        float z = needle.eulerAngles.z;
        Game.Run("wait 2");
        Assert.NotEqual(z, needle.eulerAngles.z);
        Assert.InRange(needle.eulerAngles.x, 19.9f, 20.1f);   // it keeps its tilt
        var candle = Host.Find("Candle").GetComponent<Light>();
        float light = candle.intensity;
        Game.Run("wait 1");   // it goes on flickering, and goes out when told
        Assert.NotEqual(light, candle.intensity);
        Game.Run("send Candle TweenLight false", "wait 1");
        Assert.False(candle.enabled);

        new GameObject("Glow").AddComponent<UISprite>().gameObject.AddComponent<PlayerGlowAnim>();   // its sprite found in Start
        Game.Run("tap Back", "wait 1", "tap NewGame", "wait 1.5");
        // Glow alpha and arrow position must change within a tenth of a second, so both keep
        // animating on the new-game screen.
        var glow = Game.Find<UISprite>("0/Glow");
        var arrow = Host.Find("PlayNowArrow").transform;
        float a = glow.color.a, ax = arrow.localPosition.x;
        Game.Run("wait 0.1");
        Assert.NotEqual(a, glow.color.a);
        Assert.NotEqual(ax, arrow.localPosition.x);
        Assert.True(Game.Find<Camera>("ShipsCamera").rect.height < 1);
        Assert.Equal("", Game.Errors);
    }
}
