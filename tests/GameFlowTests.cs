/*
 * Plays real rounds on a fresh engine per test, through typed commands. Play.Start loads the menu,
 * seats a human and three CPUs, and waits for the human's first bid. Each test then steps through
 * the auction, the card choice, the roll or the end screen, reading state between commands from
 * the GameManager singleton and its players. Game.Until advances simulated time in 0.1 s steps
 * until a phase predicate holds, so every assert after a wait depends on that call returning true.
 * Each test ends by requiring that nothing was written to the error stream.
 */
using System;
using System.Linq;
using UnityEngine;
using PiratesNamespace;
using Xunit;

public class GameFlowTests
{
    [Fact]
    public void GameStartSlidesPanelsInBankPaysTenEachAndDealsAShipOnEachPlace()
    {
        Play.Start();
        var gm = Play.GM;
        foreach (Player p in gm.Players)
        {
            Assert.Equal(10, p.Money);
            // A panel has slid in once it sits within 0.01 of its controller.
            Assert.True(Play.Gap(p.Controller.PlayerPanel, p.Controller.gameObject) < 0.01f);
        }
        Assert.Same(gm.Players[gm.firstTurnPlayer], Play.Phase.TurningPlayer);
        Assert.Equal(4, gm.MainTable.cards.Count);
        for (int i = 0; i < 4; i++)
        {
            Assert.IsType<Ship>(gm.MainTable.cards[i]);
            Assert.True(Play.Gap(gm.MainTable.cards[i].gameObject, gm.MainTable.cardPlaces[i]) < 0.01f);
        }
        Assert.Equal("15", TurnsLeftAnim.instance.label.text);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void AuctionTakesWalletCoinsAndPassesCpusBidAndTheWinnersPaymentHalvesRoundTheTable()
    {
        Play.Start();
        var gm = Play.GM;
        var auction = (AuctionPhase)Play.Phase;
        // The coin leaves the wallet as soon as it is dropped, so the human's 10 is already 5
        // before the bid is submitted.
        Game.Run("drag Coin5_0 AuctionBoard");
        Assert.Equal(5, Play.Me.Money);
        Assert.Equal("5", gm.Auction.Labels[0].text);
        Game.Run("tap AuctionController0");   // a submitted bid leaves the wallet for CurrentBid
        Assert.Equal(5, Play.Me.CurrentBid);
        Assert.Equal(5, Play.Me.Money);
        Assert.Equal(5, auction.currentPrice);
        Assert.True(Game.Until(() => Play.MyBid));
        Assert.Equal(new[] { 5, 8, 7, 6 }, gm.Players.Select(p => p.CurrentBid));   // CPU easy 3, hard 2, easy 1 raised it
        // The price is the highest bid so far, which is player 1's 8.
        Assert.Equal(8, auction.currentPrice);
        // 5 in CurrentBid plus the dropped 1 makes 6, which is below the price of 8.
        Game.Run("drag Coin1_0 AuctionBoard", "tap AuctionController0");   // 6: not above the price is refused, the coin given back
        Assert.Equal(5, Play.Me.Money);
        Assert.Equal(5, Play.Me.CurrentBid);
        Assert.Equal(8, auction.currentPrice);
        // The controller does not show the passed material yet, so the refused bid did not count
        // as a pass.
        Assert.NotSame(gm.Auction.passed, gm.Auction.Controllers[0].renderer.material);
        Assert.True(Play.MyBid);
        Game.Run("tap AuctionController0");   // no coins dropped: a pass
        Assert.Same(gm.Auction.passed, gm.Auction.Controllers[0].renderer.material);
        Assert.True(Game.Until(() => Play.Phase is CardChoicePhase));
        Player winner = gm.CurrentTurn.auctionWinner;
        Assert.Same(gm.Players[1], winner);
        Assert.True(winner.isCpu);
        foreach (Player cpu in gm.Players.Where(p => p.isCpu && p != winner))   // bid, then passed
            Assert.Same(gm.Auction.passed, gm.Auction.Controllers[cpu.id].renderer.material);
        // Bids back; 1 pays 8 to 2, who passes 4 on to 3, who passes 2 on to 0.
        Assert.Equal(new[] { 12, 2, 14, 12 }, gm.Players.Select(p => p.Money));
        // Money only moves between players, so four starting wallets of 10 still sum to 40 (12 + 2
        // + 14 + 12).
        Assert.Equal(40, gm.Players.Sum(p => p.Money));
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void CardChoiceGoesFromTheWinnerLeftwardsAndShipsJoinTheirFleets()
    {
        Play.Start();
        var gm = Play.GM;
        Game.Run("tap AuctionController0");
        var order = new System.Collections.Generic.List<Player>();
        Func<bool> until(Func<bool> done) => () =>
        {
            // Until calls this wrapper on every check. A player is recorded only when they differ
            // from the last entry, so each change of turning player appears once, however many 0.1
            // s steps it lasts.
            if (Play.Phase is CardChoicePhase c && order.LastOrDefault() != c.TurningPlayer) order.Add(c.TurningPlayer);
            return done();
        };
        Assert.True(Game.Until(until(() => Play.MyPick)));
        Card ship = gm.MainTable.cards[0];
        var rock = new GameObject("Rock");   // an object at the scene's root, no parent
        rock.transform.position = new Vector3(0, 0.5f, 0);
        // The collider gives the drag something to land on at that spot.
        rock.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.1f, 0.3f);
        foreach (string onto in new[] { "Fleet1", "Rock" })   // another player's fleet, and the root object, refuse it
        {
            Game.Run("drag " + ship.name + " " + onto, "wait 1");
            Assert.Contains(ship, gm.MainTable.cards);
            // A refused ship goes back to table place 0, and the pick stays with the human.
            Assert.True(Play.Gap(ship.gameObject, gm.MainTable.cardPlaces[0]) < 0.01f);
            Assert.True(Play.MyPick);
        }
        Game.Run("drag " + ship.name + " Fleet0");
        Assert.True(Game.Until(until(() => Play.Phase is RollPhase)));
        // Player 1, the auction winner, picks first, then players 0, 3 and 2.
        Assert.Equal(new[] { 1, 0, 3, 2 }, order.Select(p => p.id));
        // These names come from seed 1's deal.
        Assert.Equal(new[] { "Ship32(Clone)", "Ship9(Clone)", "Ship20(Clone)", "Ship36(Clone)" }, gm.Players.Select(p => p.Fleet.Ships.Single().name));
        foreach (Player p in gm.Players)
            Assert.Equal(p.Ships[0].color, p.Fleet.ShipStacks.Single().Color);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void HumanRollsTheVirtualDiceShipsWithThatSwagRollPayWrecksSinkOnTwoAndTheNextTurnStarts()
    {
        // Seed 30 gives the deal that the names asserted below depend on.
        Play.Start(30);
        var gm = Play.GM;
        Play.Bid(10);   // all the human's coins: no CPU can go above
        Assert.True(Game.Until(() => Play.MyPick));
        Assert.Equal("Ship0(Clone)", gm.MainTable.cards[0].name);   // swag roll 2
        Game.Run("drag Ship0(Clone) Fleet0");
        Assert.True(Game.Until(() => Play.MyRoll));
        Assert.Equal("Ship40(Clone)", gm.Players[2].Ships.Single().name);   // a wreck
        Play.Roll();   // 1 + 1
        Assert.True(Game.Until(() => Play.MyBid));
        Assert.Equal(5, Play.Me.Money);
        // Player 2's wreck has sunk and left the fleet.
        Assert.Empty(gm.Players[2].Ships);
        Assert.Single(Play.Me.Ships);
        // The human opens the next turn's auction.
        Assert.Same(Play.Me, Play.Phase.TurningPlayer);
        Assert.Equal(52, gm.MainDeck.CardIndexes.Count);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void EmptyDeckEndsTheGameTheEndScreenCountsCoinsAndPointsAndPlayAgainStartsAnew()
    {
        Play.Start();
        var gm = Play.GM;
        gm.MainDeck.CardIndexes.Clear();   // the last deal was on the table
        Game.Run("tap AuctionController0");
        Assert.True(Game.Until(() => Play.MyPick));
        Game.Run("drag " + gm.MainTable.cards[0].name + " Fleet0");
        // The game must end within 30 simulated seconds of the last pick.
        Assert.True(Game.Until(() => gm.isGameEnded, 30));
        // Gives the end screen time to fill.
        Game.Run("wait 8");
        // End-screen rows are compared in points order. OrderByDescending is stable, so tied
        // players keep their seat order.
        var ranking = gm.Players.OrderByDescending(p => p.Points).ToList();
        var end = gm.EndScreenToFill;
        Assert.True(end.gameObject.activeInHierarchy);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(ranking[i].Money.ToString(), end.CoinsToFill[i].GetComponent<UILabel>().text);
            Assert.Equal(ranking[i].Points.ToString(), end.PointsToFill[i].GetComponent<UILabel>().text);
        }
        // Play again leads to character selection. Play now then deals a new game with wallets of
        // 10, empty fleets and 56 deck indexes.
        Game.Run("click PlayAgain", "wait 1");
        Assert.True(MainMenuManager.instance.CharacterSelectionMenu.activeInHierarchy);
        Game.Run("click PlayNow");
        Assert.True(Game.Until(() => Play.MyBid, 20));
        Assert.All(gm.Players, p => { Assert.Equal(10, p.Money); Assert.Empty(p.Fleet.AllCards); });
        Assert.Equal(56, gm.MainDeck.CardIndexes.Count);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void HintBalloonShowsTheLocalizedHintClosesOnTapAndHintsOffIsKeptAcrossRestarts()
    {
        Play.Start();
        SpeechBalloon balloon = Play.Me.speechBalloon;
        // The first hint must appear within 6 seconds of the human's first bid.
        Assert.True(Game.Until(() => balloon.hintShown, 6));
        Assert.Equal(Language.Get("DRAG_COIN", "speechBalloons"), balloon.label.text);
        Assert.True(Game.Until(() => Play.Me.Wallet.handSprite.enabled, 1));   // the hand shows the drag
        Game.Run("tap SpeechBalloon0", "wait 1");
        Assert.False(balloon.hintShown);
        Game.Run("send GameManager SetHints false");
        // Turning hints off hides the hand at once, not after a delay.
        Assert.False(Play.Me.Wallet.handSprite.enabled);
        // No Game.Load here, so PIRATES_PREFS still names the same file and the hints-off setting
        // is read back from it.
        Engine.LoadScene("MenuPrototype");
        Game.Run("wait 1", "tap NewGame", "wait 1", "click PlayNow");
        Assert.True(Game.Until(() => Play.MyBid, 20));
        Assert.False(Play.GM.showHints);
        // Six seconds is the limit the first hint was given to show up above.
        Game.Run("wait 6");
        Assert.False(Play.Me.speechBalloon.hintShown);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void PlayablePlacesPulseTappingAFleetStackFansItOutAndClosesItAndATappedLoneCardIsPreviewed()
    {
        Play.Start();
        var gm = Play.GM;
        Game.Run("tap AuctionController0");
        Assert.True(Game.Until(() => Play.MyPick));
        // While the human may pick, the pulse must rise above 0.15 within 2 seconds.
        Assert.True(Game.Until(() => CardPlacesPulse.instance.transform.localPosition.y > 0.15f, 2));
        Game.Run("drag Ship32(Clone) Fleet0");   // yellow
        Assert.True(Game.Until(() => Play.MyBid));
        // At most six auction rounds. Each round waits for the human's bid or for the card choice,
        // and the loop stops once the card choice starts.
        for (int i = 0; i < 6 && Game.Until(() => Play.MyBid || Play.Phase is CardChoicePhase) && Play.MyBid; i++)
            Play.Bid(((AuctionPhase)Play.Phase).currentPrice + 1 - Play.Me.CurrentBid);   // wins at 8
        Assert.True(Game.Until(() => Play.MyPick));
        Game.Run("drag Ship7(Clone) Fleet0");   // yellow
        Assert.True(Game.Until(() => Play.MyRoll));
        // Both yellow ships sit in one stack.
        var stack = Play.Me.Fleet.AllStacks.Single().GetComponent<FleetStackInteractions>();
        var closed = Play.Me.Ships.Select(c => c.transform.position).ToList();
        // The tap fans the stack out: the pulse drops below 0.12 and the two ships end up more
        // than 0.1 apart.
        Game.Run("tap Fleet0/FleetStack(Clone)", "wait 1");
        Assert.True(CardPlacesPulse.instance.transform.localPosition.y < 0.12f);
        Assert.True(stack.isFleetPreviewActivated);
        Assert.True(Play.Gap(Play.Me.Ships[0].gameObject, Play.Me.Ships[1].gameObject) > 0.1f);
        Game.Run("tap GameSpace", "wait 1");
        Assert.False(stack.isFleetPreviewActivated);
        // Closing the fan puts every ship back where it stood before the tap.
        Assert.Equal(closed, Play.Me.Ships.Select(c => c.transform.position));
        // Putting index 12 on top makes the next card created a yellow ship.
        gm.MainDeck.CardIndexes.Insert(0, 12);   // yellow
        var joining = (Ship)gm.MainDeck.createCardOnTop(false);
        // The fan is reopened before the new ship joins it.
        Game.Run("tap Fleet0/FleetStack(Clone)", "wait 1");
        Play.Me.giveShipSequence(joining).Play();   // joins the open stack, as a CPU's pick or a boarding does
        Game.Run("wait 3", "tap GameSpace", "wait 1");
        Assert.False(stack.isFleetPreviewActivated);
        // Only the two original ships are compared: they are back in place after closing, whatever
        // position the third ship takes.
        Assert.Equal(closed, Play.Me.Ships.Take(2).Select(c => c.transform.position));

        var lone = GameObject.Find("Ship9(Clone)");   // player 1's only card
        Vector3 rest = lone.transform.position;
        // The first tap makes the card current and lifts it more than 1 unit. The second tap
        // clears it and puts it back within 0.01.
        Game.Run("tap Ship9(Clone)", "wait 1");
        Assert.Same(lone, CardInteractions.CurrentCard);
        Assert.True(Vector3.Distance(rest, lone.transform.position) > 1);
        Game.Run("tap Ship9(Clone)", "wait 1");
        Assert.Null(CardInteractions.CurrentCard);
        Assert.True(Vector3.Distance(rest, lone.transform.position) < 0.01f);

        var hint = lone.GetComponent<CardInteractions>();   // a hint activated again while it pulses ends at the card's size
        Vector3 size = lone.transform.localScale;
        hint.ActivateHint();
        Game.Run("wait 1");
        hint.ActivateHint();
        hint.DeactivateHint();
        Game.Run("wait 5");
        // Exact equality: no leftover scaling from the overlapping pulses.
        Assert.Equal(size, lone.transform.localScale);
        Assert.Equal("", Game.Errors);
    }

    // One human (typed moves) and CPUs easy, hard, easy play auctions, card choices and rolls to the end screen.
    [Fact]
    public void OneHumanAndThreeCpusPlayTheWholeDeckToTheEndScreen()
    {
        Play.Start();
        var gm = Play.GM;
        Player me = Play.Me;
        int rolls = 0;
        // At most 4000 steps, each adding at least 0.5 s of simulated time. Branches are checked
        // in order: the human's bid, the pick, a barge's colour choice (answered Blue), a
        // dice-game bet of one coin by the victim, then the human's roll.
        for (int i = 0; i < 4000 && !gm.isGameEnded; i++)
        {
            var dice = gm.Center.diceGameController;
            if (Play.MyBid)
            {
                int price = ((AuctionPhase)Play.Phase).currentPrice;
                // The human raises only while the price is below 7 and the new bid is affordable.
                // Example: price 6, Money 3, CurrentBid 4 gives 6 + 1 − 4 = 3 more coins, for a
                // bid of 7. Otherwise Bid(0) drags no coins and taps, which is a pass.
                Play.Bid(price < 7 && price < me.Money + me.CurrentBid ? price + 1 - me.CurrentBid : 0);
            }
            else if (Play.MyPick)
            {
                // Ships are preferred. Only a table with no ship left gives up its first card.
                Card c = gm.MainTable.cards.FirstOrDefault(x => x is Ship) ?? gm.MainTable.cards[0];
                // A special card goes onto its first playable handler for the human; any other
                // card goes onto Fleet0.
                var to = c is SpecialCard s && s.playableHandlers(me).Count > 0 ? s.playableHandlers(me)[0].gameObject.name : "Fleet0";
                Game.Run("drag " + c.name + " " + to);
            }
            else if (UnityEngine.Object.FindObjectOfType(typeof(ColorChoice)) is ColorChoice cc && cc.barge != null)
                Game.Run("tap ColorChoice(Clone)/Blue");
            else if (gm.SpecialCards.specialCardActive is DiceGame && dice.isActive && dice.bet == 0 && dice.victim.isWalletVisible)
                Game.Run("drag Coin1_" + dice.victim.id + " DiceGameBoard", "roll", "wait 2.5", "roll");
            else if (Play.MyRoll)
            {
                Play.Roll();
                rolls++;
            }
            Game.Run("wait 0.5");
        }
        Assert.True(gm.isGameEnded);
        // Proves the human reached at least one roll.
        Assert.True(rolls > 0);
        Assert.Empty(gm.MainDeck.CardIndexes);
        Assert.Empty(gm.MainTable.cards);
        Assert.Contains(gm.Players, p => p.Captains.Count > 0);
        foreach (Player p in gm.Players)   // one stack a colour
            Assert.All(p.Fleet.ShipStacks, st => Assert.All(st.Cards, c => Assert.Equal(st.Color, ((Ship)c).color)));
        // No colour appears in two stacks, so the stack count equals the number of distinct
        // colours.
        Assert.All(gm.Players, p => Assert.Equal(p.Fleet.ShipStacks.Count, p.Fleet.ShipStacks.Select(st => st.Color).Distinct().Count()));
        Game.Run("wait 8");
        // The top row shows the highest points.
        Assert.Equal(gm.Players.Max(p => p.Points).ToString(), gm.EndScreenToFill.PointsToFill[0].GetComponent<UILabel>().text);
        Game.Run("click BackToMain", "wait 1");
        Assert.True(MainMenuManager.instance.MainMenuBG.activeInHierarchy);
        Assert.Equal("", Game.Errors);
    }
}
