/*
 * Drives the loaded game through its deck, its action sequences and a scripted dice game to check
 * the card-dealing, animation-completion and betting rules. Each test runs real frames through the
 * Game, Engine and Play helpers, then asserts on deck contents, table cards or player balances.
 * Every test ends by requiring Game.Errors to be empty, so any error the game reports fails it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PiratesNamespace;
using Xunit;

public class RulesTests
{
    [Fact]
    public void DeckDealsEachOfTheSixtyCardsOnceAndOnlyShipsOnTheFirstDeal()
    {
        Game.Load();
        Deck deck = GameManager.instance.MainDeck;
        deck.reset();
        deck.CardIndexes.Remove(56);
        deck.CardIndexes.Insert(0, 56);   // the dice game on top
        var dealt = new List<Card>();
        // Card 56 is now on top, yet dealing with the flag set must still give four ships; the
        // next unflagged deal must then give card 56.
        for (int i = 0; i < 4; i++)
            dealt.Add(deck.createCardOnTop(true));
        Assert.All(dealt, c => Assert.IsType<Ship>(c));
        dealt.Add(deck.createCardOnTop(false));
        Assert.IsType<DiceGame>(dealt[4]);
        while (deck.CardIndexes.Count > 0)
            dealt.Add(deck.createCardOnTop(false));
        // Sorting the dealt ids and comparing them with 0 to 59 shows that each card came out
        // exactly once, including the one moved to the top.
        Assert.Equal(Enumerable.Range(0, 60), dealt.Select(c => c.id).OrderBy(id => id));
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void EachAnimationSingletonEndsTheSequenceThatHoldsIt()
    {
        Game.Load();
        var gm = GameManager.instance;
        gm.MainDeck.reset();
        Player p = gm.Players[1];
        Transform wallet = p.Wallet.transform;
        // Each start first points the singleton's parentSequence at the running sequence, so the
        // animation can end that sequence rather than an older one.
        var starts = new Dictionary<string, Action<ActionSequence>>
        {
            ["CenterSwapAnimation"] = seq => { CenterSwapAnimation.instance.parentSequence = seq; CenterSwapAnimation.instance.StartCoroutine(CenterSwapAnimation.instance.Swap(gm.Auction.gameObject, true)); },
            ["MoveObjTo"] = seq => { MoveObjTo.instance.parentSequence = seq; MoveObjTo.instance.StartCoroutine(MoveObjTo.instance.MoveTo(p.Controller.PlayerPanel.transform, Vector3.zero, Vector3.zero, 1, 0.5f, 0.2f, iTween.EaseType.linear, iTween.EaseType.linear, iTween.EaseType.linear)); },
            ["MoneyFlowTween"] = seq => { MoneyFlowTween.instance.parentSequence = seq; MoneyFlowTween.instance.SendMoney(gm.MainBank.transform, wallet, Vector3.up, 17, false, true, true); },
            ["MoneySnap"] = seq => { MoneySnap.instance.parentSequence = seq; MoneySnap.instance.SnapCoinsTo(wallet.Find("Coin10_1").gameObject, wallet.Find("Coin5_1").gameObject, wallet.Find("Coin1_1").gameObject, wallet, 7); },
            ["Shuffle"] = seq => { Shuffle.instance.parentSequence = seq; Shuffle.instance.firstCards = true; Shuffle.instance.ShuffleCards(4); },
            ["TurnsLeftAnim"] = seq => { TurnsLeftAnim.instance.parentSequence = seq; TurnsLeftAnim.instance.ShowTurnsLeft(); },
        };
        foreach (var start in starts)
        {
            bool reached = false;
            // The sequence is the animation step followed by a step that only sets reached, so
            // reached turns true only if the animation ends its own step within the three seconds.
            ActionSequence seq = gm.Builder.buildActionSequence();
            var run = new ITweenAction();
            run.action += () => start.Value(seq);
            var next = new SimpleAction();
            next.action += () => reached = true;
            seq.Add(run);
            seq.Add(next);
            seq.Play();
            Engine.RunSeconds(3);
            // The key is the failure message, which names the animation that never ended its step.
            Assert.True(reached, start.Key);
        }
        // Four table cards are expected after the runs, which matches the four cards passed to the
        // Shuffle start.
        Assert.Equal(4, gm.MainTable.cards.Count);
        Assert.Equal("", Game.Errors);
    }

    // The human plays the dice game on a CPU, bets two of its coins and rolls 1 + 1.
    static (int mine, int victims) DiceGame(int bet)
    {
        Play.Start();
        var gm = Play.GM;
        Game.Run("gui CARDDEBUG", "gui DiceGame", "gui Place1", "gui INSERT", "gui CARDDEBUG");   // on top of the next deal
        // The first tap and drag finish turn one with a ship taken, so the inserted dice game
        // shows up in the next deal, bid on by the second tap.
        Game.Run("tap AuctionController0");
        Assert.True(Game.Until(() => Play.MyPick));
        Game.Run("drag " + gm.MainTable.cards.First(c => c is Ship).name + " Fleet0");
        Assert.True(Game.Until(() => Play.MyBid));
        Game.Run("tap AuctionController0");
        Assert.True(Game.Until(() => Play.MyPick));
        var card = gm.MainTable.cards.OfType<DiceGame>().Single();
        // The victim is the owner of the fleet behind the first handler that accepts the card for
        // the human.
        Player victim = card.playableHandlers(Play.Me)[0].gameObject.GetComponent<Fleet>().owner;
        int mine = Play.Me.Money, victims = victim.Money;
        Game.Run("drag " + card.name + " Fleet" + victim.id);
        Assert.True(Game.Until(() => gm.Center.diceGameController.isActive && victim.isWalletVisible));
        for (int i = 0; i < bet; i++)
            Game.Run("drag Coin1_" + victim.id + " DiceGameBoard");
        Assert.Equal(bet.ToString(), gm.Center.diceGameController.Label.text);
        Play.Roll(1, 1);
        Assert.True(Game.Until(() => gm.SpecialCards.specialCardActive == null));
        Assert.Equal("", Game.Errors);
        // The result is how much each balance changed, so starting money does not matter.
        return (Play.Me.Money - mine, victim.Money - victims);
    }

    [Fact]
    public void DiceGameBetIsWonByARollAtOrAboveItAndLostBelowIt()
    {
        // A roll of 1 + 1 sums to 2: with a bet of 2 the human gains 2 and the victim loses 2;
        // with a bet of 3 the roll falls short and neither balance changes.
        Assert.Equal((2, -2), DiceGame(2));
        Assert.Equal((0, 0), DiceGame(3));
    }
}
