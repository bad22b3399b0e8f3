/*
 * Drives the options screen, the sound and language switches, the how-to-play pages and the
 * credits list through commands on a fresh engine. Settings are checked twice: on screen through
 * the checkbox materials and labels, and in SoundsManager's mute flags. Engine.Reset without a new
 * PIRATES_PREFS path simulates a restart that keeps the same prefs file. The credits tests call
 * CreditsManage.AddLabel directly and compare child names sorted, so what they check is the
 * numbering, not the sibling order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionsTests
{
    /// <summary>
    /// Fails unless the box shows one of the board's two materials, so a missing or third material
    /// cannot pass as unchecked.
    /// </summary>
    static bool Checked(string board)
    {
        var b = Host.Find(board).GetComponent<MainMenuButtons>();
        var box = Host.Find(board + "/checkBox").renderer.material;
        Assert.True(box == b.checkedMaterial || box == b.unCheckedMaterial);
        return box == b.checkedMaterial;
    }

    static string Text(string name) => Game.Find<UILabel>(name).text;

    [Fact]
    public void MusicAndSoundTogglesAreKeptAcrossARestart()
    {
        Game.Load();
        Game.Run("click Finish", "wait 2", "tap Options", "wait 1");
        // A fresh prefs file starts with music and sounds on.
        Assert.True(Checked("Music") && Checked("Sounds"));
        Game.Run("tap Music", "tap Sounds");
        Assert.False(Checked("Music") || Checked("Sounds"));
        Assert.True(SoundsManager.Instance.music.mute && SoundsManager.Instance.sounds[0].mute);

        // A new run with the same prefs file.
        Engine.Reset();
        // Scenes are registered again after Reset, as Game.Load does.
        Scenes.Register();
        Engine.LoadScene("MenuPrototype");
        Game.Run("wait 2", "tap Options", "wait 1");
        var sm = SoundsManager.Instance;
        Assert.True(sm.music.mute && sm.sounds[0].mute);
        Assert.False(Checked("Music") || Checked("Sounds"));
        Game.Run("tap Music");
        Assert.True(Checked("Music"));
        Assert.False(sm.music.mute);
        // Turning music back on leaves sounds muted.
        Assert.True(sm.sounds[0].mute);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void MuteSilencesEverythingAndUnmutesOnlyWhenAllIsOff()
    {
        Game.Load();
        // Only sounds are turned off in options before the game starts.
        Game.Run("click Finish", "wait 2", "tap Options", "wait 1", "tap Sounds", "tap Back", "wait 1", "tap NewGame", "click PlayNow", "wait 2");
        var sm = SoundsManager.Instance;
        Assert.False(sm.music.mute);
        Game.Run("click SoundOnOff");
        // With music on and sounds off, the first click mutes everything and clears both flags.
        Assert.True(sm.music.mute && sm.sounds[0].mute && !SoundsManager.isMusicOn && !SoundsManager.isSoundOn);
        Game.Run("click SoundOnOff");
        // The second click, with both flags off, turns music and sounds back on together.
        Assert.False(sm.music.mute || sm.sounds[0].mute);
        Assert.True(SoundsManager.isMusicOn && SoundsManager.isSoundOn);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void LanguageSwitchRelabelsMenusAndHints()
    {
        Game.Load();
        // The finally switches back to English, so later tests in the same process start in
        // English.
        try
        {
            Game.Run("click Finish", "wait 2");
            Assert.Equal("LogoEN", Game.Find<UITexture>("Logo").mainTexture.name);
            Game.Run("tap Options", "wait 1", "gui PL", "wait 0.1");
            Assert.Equal("Twórcy", Text("Credits/Label"));
            Game.Run("gui DE", "wait 0.1", "tap Back", "wait 1", "tap NewGame", "click 1/type");
            Assert.Equal("Mensch", Text("0/type/Label"));
            // After one click, seat 1 is no longer labelled human.
            Assert.NotEqual("Mensch", Text("1/type/Label"));
            Game.Run("click PlayNow", "wait 15");
            Assert.Equal("Ziehe Münzen, um zu bieten.", GameScene.Players[0].speechBalloon.label.text);
            Assert.Equal("", Game.Errors);
        }
        finally { Language.SwitchLanguage(LanguageCode.EN); }
    }

    [Fact]
    public void HowToPlayTurnsPagesByArrowsAndButtonsSlidesHelpAndFinishes()
    {
        Game.Load();
        UIButton left = Game.Find<UIButton>("ArrowLeft"), right = Game.Find<UIButton>("ArrowRight");
        string Page(int i) => Game.Find<UISprite>("PageButton" + i).spriteName;
        Assert.False(left.isEnabled);
        // Only the first click turns the page, so page 1 is active.
        Game.Run("click ArrowRight", "click ArrowRight");   // the second click comes too soon
        Assert.True(left.isEnabled && right.isEnabled);
        Assert.Equal("pag_activ", Page(1));
        Game.Run("wait 1", "click PageButton3");
        Assert.False(right.isEnabled);
        // Page 3 is the last one: the right arrow is disabled and only its page button is active.
        Assert.Equal(new[] { "pag_inactiv", "pag_inactiv", "pag_inactiv", "pag_activ" }, Enumerable.Range(0, 4).Select(Page));
        Game.Run("wait 1", "click ArrowLeft");
        Assert.Equal("pag_activ", Page(2));

        var help = Host.Find("HelpScreens").transform;
        float x = help.position.x;
        Game.Run("send HelpScreens arrowRightPressed", "wait 1");
        // The help screens slide left to show the next screen.
        Assert.True(help.position.x < x);
        Assert.Equal("Dot_red", Game.Find<UISprite>("Dot1").spriteName);
        Assert.Equal("Dot_white", Game.Find<UISprite>("Dot0").spriteName);
        Game.Run("drag ArrowRight ArrowLeft", "wait 1", "drag ArrowLeft ArrowRight", "wait 1");   // a swipe on, a swipe back
        Assert.Equal("Dot_red", Game.Find<UISprite>("Dot1").spriteName);
        Game.Run("click Close");
        Assert.False(help.gameObject.activeSelf);

        // Finish returns to the 3D menu; opening how-to-play again starts at page 0 with the left
        // arrow disabled.
        Game.Run("click Finish", "wait 2");
        Assert.True(MainMenuManager.instance.Menu3D.activeSelf);
        Game.Run("tap HowToPlay");
        Assert.False(left.isEnabled);
        Assert.Equal("pag_activ", Page(0));
        Game.Run("click Back");
        Assert.True(MainMenuManager.instance.MainMenuBG.activeSelf);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void CreditsScrollStopWhilePressedAndTheToolInsertsNumberedEntries()
    {
        Game.Load();
        Game.Run("click Finish", "wait 2", "tap Options", "wait 1", "click Credits");
        var panel = Host.Find("CreditsPanel").transform;
        float y = panel.localPosition.y;
        Game.Run("wait 1");
        // The list scrolls about 10 units per second.
        Assert.InRange(panel.localPosition.y - y, 9f, 11f);
        Game.Run("send CreditsList OnPress true");
        y = panel.localPosition.y;
        Game.Run("wait 1");
        // While pressed, the position holds exactly.
        Assert.Equal(y, panel.localPosition.y);
        Game.Run("send CreditsList OnPress false", "wait 1");
        Assert.True(panel.localPosition.y > y);

        var list = Game.Find<CreditsManage>("CreditsList");
        // Inserting at index 1 gives Cook 1001 and shifts every later entry up by one number.
        list.AddLabel(1, CreditsManage.LabelType.NORMAL, "Cook");
        Assert.Equal(new[] { "1000.SEMIBOLD(Game design)", "1001.NORMAL(Cook)", "1002.NORMAL(Pirate crew)", "1003.EMPTY",
            "1004.SEMIBOLD(Programming)", "1005.NORMAL(Deck hands)" }, Names(list));
        Assert.Equal("Cook", Text("CreditsList/1001.NORMAL(Cook)"));
        // Cook is placed one row below the first entry, at −40.
        Assert.Equal(-40f, Host.Find("CreditsList/1001.NORMAL(Cook)").transform.localPosition.y);
        Assert.Equal("", Game.Errors);
    }

    /// <summary>
    /// Sorting by name compares the numbering, not the order of the children.
    /// </summary>
    static string[] Names(CreditsManage list) => list.transform.Cast<Transform>().Select(t => t.name).OrderBy(n => n).ToArray();

    [Fact]
    public void TheCreditsToolAppendsOutOfRangeEntriesAndClosesGaps()
    {
        Game.Load();
        Game.Run("click Finish", "wait 2", "tap Options", "wait 1", "click Credits");
        var list = Game.Find<CreditsManage>("CreditsList");
        // Removes the empty entry, leaving a gap in the numbering.
        Object.DestroyImmediate(Host.Find("CreditsList/1002.EMPTY"));
        new GameObject("Title").transform.parent = list.transform;
        // An index of −1 is out of range, so the sprite entry goes to the end.
        list.AddLabel(-1, CreditsManage.LabelType.SPRITE, "Flag");
        // The gap is closed: names run from 1000 to 1005 with no gaps, and the unnumbered Title
        // gets a number too.
        Assert.Equal(new[] { "1000.Title", "1001.SEMIBOLD(Game design)", "1002.NORMAL(Pirate crew)", "1003.SEMIBOLD(Programming)",
            "1004.NORMAL(Deck hands)", "1005.SPRITE(Flag)" }, Names(list));
        Assert.Equal("", Game.Errors);
    }
}
