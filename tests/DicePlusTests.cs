// The DICE+ die and its gestures from the start, then the gesture recognizers' rules.
using System.Collections.Generic;
using System.Linq;
using PiratesNamespace;
using UnityEngine;
using Xunit;

// Writes down each gesture message that reaches its GameObject.
public class GestureLog : MonoBehaviour
{
    /// <summary>
    /// Entries are in arrival order, and the tests compare the whole list, so an extra, missing or
    /// reordered message fails them.
    /// </summary>
    public List<string> got = new List<string>();
    void OnDiceTap(DiceTapGestureEventArgs e) { got.Add("tap " + e.FaceId); }
    /// <summary>
    /// A held face gives two entries, down for IsPressed true and up for false.
    /// </summary>
    void OnDiceLongPress(DiceLongPressGestureEventArgs e) { got.Add("long " + e.FaceId + (e.IsPressed ? " down" : " up")); }
    void OnDiceShake(DiceShakeGestureEventArgs e) { got.Add("shake"); }
    void OnDiceTurn(DiceTurnGestureEventArgs e) { got.Add("turn " + e.TurnDirection); }
    void DiceTurned(int face) { got.Add("turned " + face); }
}

public class DicePlusTests
{
    static GameManager Gm => GameManager.instance;
    static DicePlus Die => DicePlusConnector.Instance.die;

    // Seats: 0 human, 1-3 CPU easy; the die is connected before the menus when withDie.
    static void StartGame(bool withDie)
    {
        Game.Load();
        if (withDie) Game.Run("dice connect");
        Game.NewGame(0, 1, 1, 1);
        Game.Run("wait 8");
    }

    // A plain object with the recognizers and a log, listening to the connected stand-in die.
    static GestureLog Recognizers(params System.Type[] types)
    {
        Game.Load();
        var go = new GameObject("Gestures");
        foreach (var t in types) go.AddComponent(t);
        // The first four flags are set: the tap and long-press tests expect faces 1 to 4 to
        // register and face 6 to be ignored.
        foreach (var touch in go.GetComponents<DiceTouchGestureBase>()) touch.EnabledFaces = new[] { true, true, true, true, false, false };
        Game.Run("dice connect");
        return go.AddComponent<GestureLog>();
    }

    [Fact]
    public void FirstPlayerChoiceTheHumanShakesCpusScoreAtRandomAndTheHighestStartsTheAuction()
    {
        StartGame(true);
        var choice = Assert.IsType<FirstPlayerChoicePhase>(Gm.CurrentTurn.phase);
        Assert.Equal(Color.yellow, Die.ledColor);
        Game.Run("dice shake", "tap Table", "dice shake");
        Assert.Equal(Color.red, Die.ledColor);
        Assert.Equal(8 * 29, choice.scores[Gm.Players[0]]);
        Game.Run("wait 25");
        // InRange is inclusive, so the CPUs score 1000 to 2999; each beats the human's 232, so
        // best is always seat 1, 2 or 3.
        Assert.All(Gm.Players.Skip(1), p => Assert.InRange(choice.scores[p], 1000, 2999));
        // On a tie OrderByDescending keeps enumeration order, so the first tied entry is the
        // expected starter.
        Player best = choice.scores.OrderByDescending(s => s.Value).First().Key;
        Assert.Equal("STOP", Die.ledAnimation);
        Assert.Same(best, Assert.IsType<AuctionPhase>(Gm.CurrentTurn.phase).TurningPlayer);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void ANewGameFromThePauseMenuBeginsTheChoiceAfresh()
    {
        StartGame(true);
        // No dice shake is sent on this second choice; the table tap and the waits alone must
        // reach the auction.
        Game.Run("click Pause", "wait 1", "tap NewGame", "wait 1", "click PlayNow", "wait 8", "tap Table", "wait 25");
        Assert.IsType<AuctionPhase>(Gm.CurrentTurn.phase);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void TheHumanRollsWithTheDieLightsPromptAndTurningTheDieChangesTheMomentoDie()
    {
        StartGame(false);
        Game.Run("dice connect", "drag Coin10_0 AuctionBoard", "wait 1", "tap AuctionController0", "wait 20");
        Game.Run("drag " + Gm.MainTable.cards[0].name + " Fleet0", "wait 20");
        Assert.IsType<RollPhase>(Gm.CurrentTurn.phase);
        Game.Run("dice roll 5");
        // ROLL shows right after the roll command; four seconds later the first die reads 5 and
        // the LED blinks.
        Assert.Equal("ROLL", Die.ledAnimation);
        Game.Run("wait 4");
        Assert.Equal(5, Gm.CurrentRoll.dice1);
        Assert.Equal("blink", Die.ledAnimation);

        var momento = new GameObject("Momento").AddComponent<Momento>();
        momento.owner = Gm.Players[0];
        // The Momento is built and handed over directly, owned by the human; tapping the die clone
        // and turning the die to 3 must then overwrite the first die.
        Gm.SpecialCards.Momento(momento);
        Game.Run("tap Die_d6(Clone)", "dice face 3");
        Assert.Equal(3, Gm.CurrentRoll.dice1);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void TheWidgetsInfoWindowHoldsTouchesBackUntilItCloses()
    {
        Game.Load();
        Game.Run("click Finish", "wait 2");
        // While the window is open a NewGame tap must not open character selection; after it
        // closes the same tap does.
        WidgetEventDispather.Instance.HostInfoWindow(true);
        Game.Run("tap NewGame", "wait 1");
        Assert.False(MainMenuManager.instance.CharacterSelectionMenu.activeSelf);
        WidgetEventDispather.Instance.HostInfoWindow(false);
        Game.Run("tap NewGame", "wait 1");
        // Taken once character selection is open, then required to be disabled only while the
        // window is open.
        Collider type = Host.Find("1/type").collider;
        WidgetEventDispather.Instance.HostInfoWindow(true);
        Assert.False(type.enabled);
        WidgetEventDispather.Instance.HostInfoWindow(false);
        Assert.True(type.enabled);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void TheScenesRecognizersSendTheirMessagesOnTheDiesReadouts()
    {
        Game.Load();
        var log = GameObject.Find("DiceGestures").AddComponent<GestureLog>();
        // A quick touch, a one-second hold, a shake and a turn to face 2 must give exactly these
        // five messages.
        Game.Run("dice connect", "dice touch 1 on", "dice touch 1 off", "dice touch 2 on", "wait 1", "dice touch 2 off", "dice shake", "dice face 2");
        Assert.Equal(new[] { "tap 1", "long 2 down", "long 2 up", "shake", "turn Left" }, log.got);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void TapIsAQuickReleaseOfAnEnabledFace()
    {
        var log = Recognizers(typeof(DiceTapGesture));
        // Only face 3 taps: face 2 is held half a second and face 6 is disabled.
        Game.Run("dice touch 3 on", "dice touch 3 off", "dice touch 2 on", "wait 0.5", "dice touch 2 off", "dice touch 6 on", "dice touch 6 off");
        Assert.Equal(new[] { "tap 3" }, log.got);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void LongPressIsSentOnceWhenAFaceIsHeldAndItsReleaseOnLiftOrLoss()
    {
        var log = Recognizers(typeof(DiceLongPressGesture));
        // Face 1 held 0.3 s gives nothing, face 6 is disabled, and face 4, held two seconds, gets
        // its up from losing the die.
        Game.Run("dice touch 1 on", "wait 0.3", "dice touch 1 off", "dice touch 2 on", "wait 1", "dice touch 2 off",
            "dice touch 6 on", "wait 1", "dice touch 6 off", "dice touch 4 on", "wait 2", "dice lost");
        Assert.Equal(new[] { "long 2 down", "long 2 up", "long 4 down", "long 4 up" }, log.got);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void ShakeNeedsSixQuickSeparateStrongJolts()
    {
        var log = Recognizers(typeof(DiceShakeGesture));
        var die = DicePlusConnector.Instance;
        Vector3 strong = new Vector3(0, 4000, 0), weak = new Vector3(0, 2500, 0), rest = new Vector3(0, 0, 1000);
        // Strong jolts 0.3 s apart, then quick weak ones, then strong ones with no rest between:
        // none of the three may count as a shake.
        for (int i = 0; i < 8; i++) { die.HostAccelerometer(strong); die.HostAccelerometer(rest); Engine.RunSeconds(0.3f); }
        for (int i = 0; i < 8; i++) { die.HostAccelerometer(weak); die.HostAccelerometer(rest); }
        for (int i = 0; i < 8; i++) die.HostAccelerometer(strong);
        Assert.Empty(log.got);
        Game.Run("wait 0.5", "dice shake");
        Assert.Equal(new[] { "shake" }, log.got);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void TurnGestureNamesTheNeighbourThatCameUpAndIgnoresTheSameFaceNoFaceAndTheFarSide()
    {
        var log = Recognizers(typeof(DiceTurnGesture));
        // Of these seven readings, 1, 0 and 6 send nothing and the last four each send one turn.
        Game.Run("dice face 1", "dice face 0", "dice face 6", "dice face 2", "dice face 1", "dice face 4", "dice face 1");
        Assert.Equal(new[] { "turn Left", "turn Right", "turn Up", "turn Down" }, log.got);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void TurnedIsSentWithEachNewFaceToTheEventMessageTarget()
    {
        var log = Recognizers(typeof(TurnGestureRecognizer));
        // Face 3, face 3 again, then 0: only the first sends turned.
        Game.Run("dice face 3", "dice face 3", "dice face 0");
        var target = new GameObject("Target").AddComponent<GestureLog>();
        log.GetComponent<TurnGestureRecognizer>().EventMessageTarget = target.gameObject;
        // After retargeting, turned 5 reaches only the new target, not the recognizer's own
        // object.
        Game.Run("dice face 5");
        Assert.Equal(new[] { "turned 3" }, log.got);
        Assert.Equal(new[] { "turned 5" }, target.got);
        Assert.Equal("", Game.Errors);
    }
}
