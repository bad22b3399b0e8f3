/*
 * Drives the main menu, the seat and portrait selection, and pause through typed clicks, taps,
 * keys and drags on a fresh engine. Assertions read the active panels on the MainMenuManager
 * singleton and the per-seat dictionaries on PortraitSelect. Moves between menus go through the
 * navigation history, which Game.Load empties before each test, so the Back steps here depend on
 * the exact order of screens visited. Several tests carry a seat selection into a game and check
 * the players GameManager creates from it.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Types = PortraitSelect.PlayerTypes;

public class MenuTests
{
    [Fact]
    public void MenusGoBackAlongTheHistoryEscapeReturnsAndTheQuitBoardQuits()
    {
        Game.Load();
        var mm = MainMenuManager.instance;
        Game.Run("click Back", "wait 2");   // the first run's how-to-play: back to the main menu
        Assert.False(mm.HowToPlay.activeSelf);
        Game.Run("tap Options", "wait 1", "click Credits");
        Assert.True(mm.CreditsBG.activeSelf);
        Assert.False(mm.OptionsBG.activeSelf);
        Game.Run("click Back", "click MoreGames");
        Assert.True(mm.MoreGamesBG.activeSelf);
        // Back runs through the history: more games to options, then options to the main menu.
        Game.Run("click Back", "wait 1", "tap Back", "wait 1");
        Assert.True(mm.MainMenuBG.activeSelf);
        Assert.False(mm.OptionsBG.activeSelf);
        Game.Run("tap HowToPlay");
        Assert.True(mm.HowToPlay.activeSelf);
        Game.Run("click Back", "wait 1", "tap NewGame");
        Assert.True(mm.CharacterSelectionMenu.activeSelf);
        // Escape from options returns to the main menu instead of quitting.
        Game.Run("click Back", "wait 1", "tap Options", "wait 1", "key Escape");
        Assert.True(mm.MainMenuBG.activeSelf);
        Assert.False(mm.OptionsBG.activeSelf);
        Game.Run("drag Options MainMenuPirate");   // pushed leftwards: no more once at its top speed
        // −100 is the top leftward speed; a further push does not go beyond it.
        Assert.Equal(-100f, Host.Find("Options").rigidbody.velocity.x);

        Game.Run("click ToExit");
        Assert.True(mm.QuitBoard.activeSelf);
        // The exit button stays disabled while the quit board is open.
        Assert.False(mm.ExitButton.GetComponent<UIButton>().enabled);
        Game.Run("click Hide");
        Assert.False(mm.QuitBoard.activeSelf);
        Assert.True(mm.ExitButton.GetComponent<UIButton>().enabled);
        Game.Run("click ToExit", "click Exit");
        Assert.True(Engine.QuitRequested);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void EscapeInTheMainMenuQuits()
    {
        Game.Load();
        // Finish closes the first-run how-to-play; Escape in the main menu then requests quit.
        Game.Run("click Finish", "wait 2", "key Escape");
        Assert.True(Engine.QuitRequested);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void PlayNowStartsAThreePlayerGameWithoutTheEmptySeat()
    {
        Game.Load();
        // Starting from Human, seat 1's three clicks go to CPU easy, CPU hard, then empty.
        Game.Run("click Finish", "wait 2", "tap NewGame", "wait 1", "click 1/type", "click 1/type", "click 1/type");
        var select = PortraitSelect.instance;
        Assert.Equal(Types.None, select.SelectedPlayerTypes[1]);
        Assert.False(Host.Find("1/portrait").GetComponent<UIButton>().isEnabled);
        Game.Run("click PlayNow", "wait 8");
        var gm = GameManager.instance;
        Assert.Equal(3, gm.playingPlayers);
        // Players keep their seat ids, so seat 1 is simply missing.
        Assert.Equal(new[] { 0, 2, 3 }, gm.Players.Select(p => p.id));
        Assert.All(gm.Players, p => Assert.Equal(10, p.Money));
        Assert.False(GameScene.Players[1].gameObject.activeSelf);
        Assert.All(gm.Players, p => Assert.Equal(select.SelectedPlayerPortrait[p.id], p.Portrait.GetComponent<UISprite>().spriteName));
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void SeatsKeepOneHumanAtMostOneEmptySeatAndDistinctPortraits()
    {
        Game.Load();
        Game.Run("click Finish", "wait 2", "tap NewGame", "wait 1");
        var types = PortraitSelect.instance.SelectedPlayerTypes;
        // Every seat starts as a human.
        Assert.All(types.Values, t => Assert.Equal(Types.Human, t));
        Game.Run("click 1/type", "click 1/type", "click 1/type");
        Game.Run("click 2/type", "click 2/type");
        Assert.Equal(Types.CpuHard, types[2]);
        Game.Run("click 2/type");                 // a second empty seat is skipped
        Assert.Equal(Types.Human, types[2]);
        // Seats 2 and 3 become CPU easy, which leaves seat 0 as the only human.
        Game.Run("click 2/type", "click 3/type");
        Game.Run("click 0/type");                 // the last human stays human
        Assert.Equal(Types.Human, types[0]);
        Game.Run("click 1/type");                 // the empty seat comes back as a human
        Assert.Equal(Types.Human, types[1]);

        // Seven clicks cycle through seats 0 to 3 and then 0 to 2; the portraits must stay
        // distinct after each one.
        for (int i = 0; i < 7; i++)
            Game.Run("click " + i % 4 + "/portrait");
        var names = Enumerable.Range(0, 4).Select(i => Host.Find(i + "/portrait").GetComponent<UISprite>().spriteName).ToList();
        Assert.Equal(4, names.Distinct().Count());
        Assert.Equal(names, Enumerable.Range(0, 4).Select(i => PortraitSelect.instance.SelectedPlayerPortrait[i]));

        Game.Run("click PlayNow", "wait 8");
        var gm = GameManager.instance;
        Assert.Equal(4, gm.playingPlayers);
        // Seats 0 and 1 are human; seats 2 and 3 are CPUs.
        Assert.Equal(new[] { false, false, true, true }, gm.Players.Select(p => p.isCpu));
        Assert.Equal(names, gm.Portraits.Select(p => p.GetComponent<UISprite>().spriteName));
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void PauseHoldsTheGameResumePlaysItOnAndNewGameRestartsIt()
    {
        Game.Load();
        // All three CPU seats are easy.
        Game.NewGame(0, 1, 1, 1);
        // Paused for 10 seconds: running sequences are held and no card is dealt.
        Game.Run("wait 2", "click Pause", "wait 10");
        var gm = GameManager.instance;
        Assert.True(gm.isPause);
        Assert.NotEmpty(gm.pausedSequences);
        Assert.Empty(gm.MainTable.cards);
        Game.Run("wait 1", "tap Resume", "wait 6");
        Assert.False(gm.isPause);
        Assert.Empty(gm.pausedSequences);
        Assert.Equal(4, gm.MainTable.cards.Count);
        Assert.True(gm.Auction.isActive);

        // Restarted while the wallet's hand hint is still to come.
        Game.Run("click Pause", "wait 1", "tap NewGame", "wait 1", "click 1/type", "click PlayNow", "wait 1");
        Assert.Empty(gm.MainTable.cards);
        Game.Run("wait 10");
        Assert.Equal(4, gm.MainTable.cards.Count);
        // One click on seat 1 lands on hard, so the seat types carry over from the earlier
        // all-easy selection.
        Assert.Equal("ai_hard", gm.Players[1].Controller.aiCoin.spriteName);
        Assert.Equal("", Game.Errors);
    }
}
