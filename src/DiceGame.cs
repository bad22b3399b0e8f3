/*
 * A card that starts a dice game against another player who has money. Playing it marks this card
 * as the active special card, destroys the card, shows the victim's wallet and, through a delayed
 * center swap, starts the dice game controller with that victim before prompting for a coin.
 * processRollSequence then uses the bet shown on the controller's label and the roll to choose who
 * receives the money, clears the roll and the active card, and completes the special play.
 */
using UnityEngine;
using System.Collections.Generic;
using PiratesNamespace;

public class DiceGame : SpecialCard
{
  public static string playerHasNoMoney = "PLAYER_HAS_NO_MONEY";
  public override CardType Type { get { return CardType.DiceGame; } }

  void Awake()
  {
    isInstant = true;
    requiresChoice = true;
  }

  /// <summary>
  /// The victim, taken from the fleet the card was dropped on.
  /// </summary>
  public Player player;

  public override ActionSequence playSequence(Player owner, DropHandler d)
  {  
    Fleet target = (Fleet)d;
    this.player = target.owner;
    // The owner is replaced by the turning player, whatever owner was passed in.
    this.owner = GameManager.getInstance().CurrentTurn.phase.TurningPlayer;
    ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
    SimpleAction hideHighlight = new SimpleAction();
    hideHighlight.action += () =>
    {
      // Stays set until finalizeRoll clears it.
      GameManager.getInstance().SpecialCards.specialCardActive = this;
      CardPlacesPulse.instance.CardsPulse(false);

    };
    seq.Add(hideHighlight);
    SimpleAction simpleShake = new SimpleAction();
    simpleShake.action += () =>
    {
		SoundsManager.Instance.PlaySound(SoundsManager.SoundName.DICE_GAME, 1);
        GameManager.instance.debug("Before DESTRUCTION: [" + transform.rotation + "]");
    };
    seq.Add(simpleShake);
    seq.Add(new Destruction(this, true));
    seq.Add(player.showWalletAction());
    SimpleAction showDiceGame = new SimpleAction();
    showDiceGame.action += () =>
    {
      ITweenAction delayedSwapAction = new ITweenAction();
      delayedSwapAction.action += () =>
      {
        // The victim is set before init runs, and the controller is marked active only after the
        // swap has started.
        GameManager.getInstance().Center.diceGameController.victim = player;
        GameManager.getInstance().Center.diceGameController.init();
        CenterSwapAnimation swapAnimation = CenterSwapAnimation.instance;
        swapAnimation.parentSequence = seq;
        swapAnimation.StartCoroutine(swapAnimation.Swap(GameManager.getInstance().Center.diceGameController.gameObject, true, false, false));
        GameManager.instance.Center.diceGameController.isActive = true;
      };
      seq.AddAsNext(delayedSwapAction);
      };
    seq.Add(showDiceGame);
    SimpleAction sayGiveCoin = new SimpleAction();
    sayGiveCoin.action += () =>
    {
      GameManager.instance.CurrentTurn.phase.TurningPlayer.say("DRAG_COIN", 5);
    };

    seq.Add(sayGiveCoin);

    return seq;
  }

  public override List<DropHandler> playableHandlers(Player owner)
  {
    List<DropHandler> targets = new List<DropHandler>();
      // Only other players with a positive balance can be targets.
      foreach (Player p in GameManager.getInstance().Players)
          if (p != owner && p.Money > 0)
              targets.Add(p.Fleet);
    return targets;
  }

  /// <summary>
  /// The bet comes from the label text; int.Parse throws if that text is not a whole number. A bet
  /// of 0 or less returns an empty sequence. Example: bet 5 and roll sum 7 takes the turning
  /// player's branch, and a roll of 4 takes the victim's.
  /// </summary>
  public ActionSequence processRollSequence(Roll roll)
    {
        int betValue = int.Parse(GameManager.instance.Center.diceGameController.Label.text);
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
        if (betValue > 0)
        {
            seq.Add(player.hideWalletAction());
            if (roll.sum() >= betValue)
            {
                seq.Add(GameManager.getInstance().CurrentTurn.phase.TurningPlayer.giveMoneySequence(GameManager.getInstance().Center.diceGameController.gameObject, betValue));
            }
            else
            {
                seq.Add(GameManager.getInstance().Center.diceGameController.victim.giveMoneySequence(GameManager.getInstance().Center.diceGameController.gameObject, betValue));
            }
            SimpleAction finalizeRoll = new SimpleAction();
			finalizeRoll.action += () =>
            {
                roll.finalize();
                GameManager.getInstance().CurrentRoll = null;
                GameManager.getInstance().SpecialCards.specialCardActive = null;
            };
            finalizeRoll.action += () =>
            {
				// The swap back, the destruction of this card and its shadow and the return of the
				// highlight only happen when these two objects differ.
				if (GameManager.getInstance().Auction.gameObject != GameManager.getInstance().MainDeck)
                {
                    ITweenAction delayedSwapAction = new ITweenAction();
                    delayedSwapAction.action += () =>
                    {
                        CenterSwapAnimation swapAnimation = CenterSwapAnimation.instance;
                        swapAnimation.parentSequence = seq;
                        swapAnimation.StartCoroutine(swapAnimation.Swap(null, true, false, false));
                    };
                    seq.AddAsNext(delayedSwapAction);
                    // Unity's overloaded null check is false once the card has been destroyed,
                    // which skips the second destruction.
                    if (this != null)
                    {
                        Destroy(this.gameObject);
                        Destroy(Shadow);
                    }
                    CardPlacesPulse.instance.CardsPulse(true);
                }
            };
            seq.Add(finalizeRoll);
            // The cast expects a CardChoicePhase.
            seq.Add(((CardChoicePhase)GameManager.getInstance().CurrentTurn.phase).SpecialPlayedSequence());
        }
        return seq;
    }

  public override string getDragHint()
  {
    return "DICE_GAME_HINT";
  }
}
