// The special cards: each played by a human (the start's typed drags and taps) and by a CPU (AI, AIMovesManager).
// Decks are set right after Play now (Deck.CardIndexes, top first; the first deal takes the top four ships).
// Card indexes: ships 32 yellow r12 $5, 9 violet r11 $5, 36 red r5 $3, 20 blue r11 $4, 7 yellow r9 $2, 24 violet r4 $4,
// 21 red r12 $5, 10 blue r12 $5, 11 red r2 $5, 0 blue r2 $5, 12 yellow r3 $5; 47 KrakenAttack, 48 EasySwag, 49 Boarding, 50 CrewRiot, 51/52 Barge,
// 53 BlackBeard, 54 Virtuoso, 55 AdditionalWeapon, 56 DiceGame, 58 StrongAnkles, 59 Momento.
using System.Linq;
using UnityEngine;
using PiratesNamespace;
using Xunit;

public class SpecialCardsTests
{
    static GameManager GM => GameManager.instance;
    static Player P(int i) => GM.Players[i];
    static Phase Phase => GM.CurrentTurn?.phase;
    static readonly int[] FirstDeal = { 32, 9, 36, 20 };

    // A game from the start: seat i's type button clicked clicks[i] times (0 human, 1 CPU easy, 2 CPU hard), then the deck.
    static void Start(int[] clicks, params int[] deck)
    {
        Game.Load();
        Game.NewGame(clicks);
        GM.MainDeck.CardIndexes = deck.ToList();
    }

    // Turn 1 of a human game: player 0 wins; 0, 3, 2, 1 take 32, 9, 36, 20; player 0 rolls 1 and 2 (no ship pays).
    // Then player 0 wins turn 2's auction, on the top four cards of the deck.
    static void Humans(params int[] deck)
    {
        Start(new int[4], FirstDeal.Concat(deck).ToArray());
        Auction(0);
        Pick(0, 32); Pick(3, 9); Pick(2, 36); Pick(1, 20);
        Play.Roll(1, 2);
        Auction(0);
    }

    // The auction: the human winner bids 1 (10 when it is the only human), the others pass.
    static void Auction(int winner)
    {
        while (Game.Until(() => Phase is CardChoicePhase || Phase is AuctionPhase && GM.Auction.isActive && Phase.TurningPlayer.isWalletVisible && !Phase.TurningPlayer.isCpu)
               && Phase is AuctionPhase a)
        {
            Player p = a.TurningPlayer;
            if (p.id == winner)
                Game.Run("drag Coin" + (GM.Players.Count(x => !x.isCpu) == 1 ? 10 : 1) + "_" + p.id + " AuctionBoard");
            Game.Run("tap AuctionController" + p.id);
            Game.Until(() => Phase != a || a.TurningPlayer != p || !GM.Auction.isActive);
        }
    }

    // Player id drags the card (by name, or its index) onto the target, or onto its own fleet.
    static void Pick(int id, object card, string onto = null)
    {
        Assert.True(Game.Until(() => Play.CanPick(id)));
        Game.Run("wait 0.1", "drag " + (card is int n ? "CardPlaces/" + Table(n).name : card) + " " + (onto ?? "Fleet" + id), "wait 3");
    }

    static Card Table(int index) => GM.MainTable.cards.First(c => c.id == index);

    static Ship Ship(int index) => UnityEngine.Object.FindObjectsOfType(typeof(Ship)).Cast<Ship>().First(s => s.id == index);

    [Fact]
    public void KrakenAttackSinksAnotherPlayersShipWithItsCaptainOrBargeButNotItsPlayersOwnShip()
    {
        Humans(24, 51, 47, 21, 47, 7, 11, 10);
        Pick(0, 51);
        Game.Run("tap ColorChoice(Clone)/Blue", "wait 3");
        Pick(3, 24);
        Assert.NotNull(P(3).getCaptain(CardColor.Violet));
        int points = P(3).Points;
        Pick(2, 47, "Ship36(Clone)");
        Assert.Same(P(2), Ship(36).owner);
        Assert.Contains(Table(47), GM.MainTable.cards);
        Game.Run("drag CardPlaces/KrakenAttack47(Clone) Ship9(Clone)", "wait 3");
        Assert.True(Game.Until(() => Play.CanPick(1)));
        Assert.Null(GameObject.Find("Ship9(Clone)"));
        Assert.Same(Ship(24), P(3).Ships.Single());
        Assert.Empty(P(3).Captains);
        Assert.Equal(points - 5 - 5, P(3).Points);
        Pick(1, 21);
        Play.Roll(1, 2);
        Auction(1);
        Pick(1, 47, "Barge51(Clone)");
        Assert.Empty(P(0).Barges);
        Assert.False(GM.Barges.barges.ContainsKey(CardColor.Blue));
        Assert.Null(GameObject.Find("Barge51(Clone)"));
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void VirtuosoDoublesWhatItsOwnersBargeCollectsAndIsRefusedOnAnotherPlayersBarge()
    {
        Humans(51, 52, 7, 21, 54, 10, 11, 24);
        Pick(0, 51);
        Game.Run("tap ColorChoice(Clone)/Blue", "wait 3");
        Barge barge = P(0).Barges.Single();
        Assert.Equal(CardColor.Blue, barge.color);
        Assert.Contains(barge, GM.Barges.barges[CardColor.Blue]);
        Assert.Null(GameObject.Find("ColorChoice(Clone)"));
        Assert.Same(P(3), Phase.TurningPlayer);
        Pick(3, 52);
        Game.Run("tap ColorChoice(Clone)/Yellow", "wait 3");
        Pick(2, 7); Pick(1, 21);
        Play.Roll(1, 2);
        Auction(0);
        Pick(0, 54, "Barge52(Clone)");
        Assert.False(P(3).Barges.Single().hasVirtuoso);
        Game.Run("drag CardPlaces/Virtuoso54(Clone) Barge51(Clone)", "wait 3");
        Assert.True(P(0).Barges.Single().hasVirtuoso);
        Pick(3, 10); Pick(2, 11); Pick(1, 24);
        int[] money = GM.Players.Select(p => p.Money).ToArray();
        Play.Roll(5, 6);   // 11: player 1's blue ship pays it 4, its blue barge's client pays player 0 4 instead of 2
        Assert.True(Game.Until(() => GM.CurrentRoll == null));
        Assert.Equal(money[0] + 4, P(0).Money);
        Assert.Equal(money[1], P(1).Money);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void StrongAnklesOnATableOfMoreThanThreeCardsLetsItsOwnerChooseRightAfterTheAuctionWinner()
    {
        Humans(58, 7, 21, 24, 10, 11, 12, 23);
        Pick(0, 58);
        StrongAnkles card = (StrongAnkles)P(0).Hand.Single();
        Assert.True(Game.Until(() => Play.CanPick(3)));
        Game.Run("drag StrongAnkles58(Clone) PayingPlace0", "wait 2");   // three cards left
        Assert.Same(card, P(0).Hand.Single());
        Pick(3, 7); Pick(2, 21); Pick(1, 24);
        Play.Roll(1, 2);
        Assert.True(Game.Until(() => Phase is AuctionPhase && GM.Auction.isActive && GM.MainTable.cards.Count == 4));
        Game.Run("drag StrongAnkles58(Clone) PayingPlace0", "wait 3");
        Assert.Empty(P(0).Hand);
        Assert.Same(P(0), GM.CurrentTurn.strongAnklesPlayer);
        Auction(3);
        Pick(3, 10);
        Assert.True(Game.Until(() => Play.CanPick(0)));
        Pick(0, 11);
        Assert.True(Game.Until(() => Play.CanPick(2)));
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void MomentoPlayedOnTheTableAfterARollChangesTheTappedDieBeforeTheRollIsProcessed()
    {
        Humans(59, 7, 21, 24, 10, 11, 12, 23);
        Pick(0, 59);
        Momento card = (Momento)P(0).Hand.Single();
        Game.Run("drag Momento59(Clone) PayingPlace0", "wait 1");   // no roll on
        Pick(3, 7); Pick(2, 21); Pick(1, 24);
        Assert.Same(card, P(0).Hand.Single());
        int[] money = GM.Players.Select(p => p.Money).ToArray();
        GM.DicePlusManager.onRoll(null, 0, 0, 1, 0, null);
        Game.Run("wait 2.5");
        GM.DicePlusManager.onRoll(null, 0, 0, 3, 0, null);
        while (!card.GetComponent<CardDragNDrop>().enabled) Engine.Frame();   // offered in this frame's LateUpdate: dragged at once
        Game.Run("drag Momento59(Clone) Ship36(Clone)", "wait 0.6");
        Assert.Same(card, P(0).Hand.Single());
        Game.Run("drag Momento59(Clone) PayingPlace0", "wait 3", "tap Die_d6(Clone)", "tap Die_d6(Clone)");   // past the 2.8 s of the asking
        Assert.Empty(P(0).Hand);
        Assert.IsType<Momento>(GM.SpecialCards.specialCardActive);
        Assert.Equal(5, GM.CurrentRoll.sum());
        Assert.True(Game.Until(() => GM.CurrentRoll == null));
        Assert.Equal(money[2] + 3, P(2).Money);   // red 5 pays, violet 4 does not
        Assert.Equal(money[1], P(1).Money);
        Assert.Null(GM.SpecialCards.specialCardActive);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void EasySwagCrewRiotAndDiceGameOnAFleetPayFromTheBankToTheBankAndOnTheBet()
    {
        Humans(48, 50, 56, 7);
        int[] m = GM.Players.Select(p => p.Money).ToArray();
        Pick(0, 48);
        Pick(3, 50);
        Pick(2, 56, "Fleet1");
        Assert.True(Game.Until(() => GM.Center.diceGameController.isActive && P(1).isWalletVisible));
        Game.Run("wait 1");
        Assert.True(Host.Find("Coin10_1").transform.localPosition.z < 0.1f);   // 8 left after the riot: the 10 stays in the wallet
        Game.Run("drag Coin5_1 DiceGameBoard", "wait 1");
        Play.Roll(3, 4);   // 7, at least the bet of 5: player 2 wins it
        Assert.True(Game.Until(() => Play.CanPick(1)));
        Assert.Equal(new[] { m[0] + 10 - 4, m[1] - 4 - 5, m[2] - 4 + 5, m[3] }, GM.Players.Select(p => p.Money));
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void AdditionalWeaponArmsAnOwnShipBoardingTakesAShipOfAnOwnedColourBlackBeardJoinsACaptain()
    {
        Humans(24, 49, 55, 7, 53, 10, 11, 12);
        Pick(0, 24);
        int points = P(3).Points;
        Pick(3, 49, "Ship24(Clone)");
        Assert.True(Game.Until(() => Play.CanPick(2)));
        Assert.Same(P(3), Ship(24).owner);
        Assert.DoesNotContain(Ship(24), P(0).Ships);
        Captain captain = P(3).getCaptain(CardColor.Violet);
        Assert.Equal(points + 4 + 5, P(3).Points);
        Pick(2, 55, "Ship36(Clone)");
        Assert.True(Game.Until(() => Play.CanPick(1)));
        Assert.True(Ship(36).hasAdditionalWeapon);
        Assert.Equal(3 + 3, Ship(36).Money);
        Pick(1, 7);
        Play.Roll(1, 2);
        Auction(0);
        Pick(0, 10);
        Pick(3, 53, "Captain(Clone)");
        Assert.True(Game.Until(() => Play.CanPick(2)));
        Assert.True(captain.isBlackBeard);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void CpusPlayTheirOwnMomentoAKrakenAttackAndABargeOnTheirTargets()
    {
        Start(new[] { 0, 1, 2, 2 }, 21, 9, 0, 12, 59, 59, 59, 59, 51, 47, 55, 49);
        Auction(-1);
        Assert.True(Game.Until(() => Play.CanPick(0)));
        Pick(0, GM.MainTable.cards[0].id);   // what the CPUs left
        Auction(0);
        Pick(0, 59);
        Assert.True(Game.Until(() => Phase is RollPhase));
        Assert.Same(P(3), GM.Players.Last(p => p.Hand.Count > 0));
        Ship ship = P(3).Ships.Single();   // violet, swag 11, $5
        int money = P(3).Money;
        Play.Roll(6, 1);   // player 3, the last player holding a Momento, is asked: it turns die 2 to 5
        Game.Run("drag Momento59(Clone) PayingPlace0", "wait 1");   // player 0 was not asked
        Assert.Empty(P(3).Hand);
        Assert.IsType<Momento>(P(0).Hand.Single());
        Assert.Equal(11, GM.CurrentRoll.sum());
        Assert.True(Game.Until(() => GM.CurrentRoll == null));
        Assert.Equal(money + ship.Money, P(3).Money);

        Auction(-1);
        Assert.True(Game.Until(() => Play.CanPick(0)));
        Assert.Null(GameObject.Find("KrakenAttack47(Clone)"));
        Assert.Equal(3, GM.Players.Sum(p => p.Ships.Count));
        Pick(0, 55, "Ship0(Clone)");
        Assert.True(Game.Until(() => Phase is RollPhase));
        Barge barge = GM.Players.SelectMany(p => p.Barges).Single();
        Assert.True(barge.owner.isCpu);
        Assert.Contains(barge, GM.Barges.barges[barge.color]);
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void CpuTakingABargeWhenNoRivalHasAShipChoosesAColour()
    {
        Start(new[] { 0, 1, 2, 2 }, 4, 13, 22, 31, 51, 51, 51, 51);
        Auction(0);
        Pick(0, 4);
        Play.Roll(1, 1);   // every ship is a wreck and sinks
        Auction(-1);   // all pass: player 0 wins and takes a barge, then the CPUs, with no ship in any fleet
        Pick(0, 51);
        Game.Run("tap ColorChoice(Clone)/Blue");
        Assert.True(Game.Until(() => Phase is RollPhase));
        Assert.Empty(GM.Players.SelectMany(p => p.Ships));
        Assert.Equal(4, GM.Players.SelectMany(p => p.Barges).Count(b => GM.Barges.barges[b.color].Contains(b)));
        Assert.Equal("", Game.Errors);
    }

    [Fact]
    public void CpusKeepTheirStrongAnklesAndTheHumanAuctionWinnerStillChooses()
    {
        Start(new[] { 1, 2, 0, 2 }, 32, 9, 36, 20, 58, 58, 58, 58, 58, 58, 58, 58);
        for (int turn = 0; turn < 2; turn++)
        {
            Auction(-1);
            Assert.True(Game.Until(() => Play.CanPick(2)));
            Pick(2, GM.MainTable.cards[0].id);
        }
        Assert.True(P(0).Hand.Single() is StrongAnkles);
        Auction(2);
        Assert.True(Game.Until(() => Play.CanPick(2)));   // player 0, a CPU, was told of its Strong Ankles first
        Assert.Equal(4, GM.MainTable.cards.Count);
        Assert.Equal("", Game.Errors);
    }
}
