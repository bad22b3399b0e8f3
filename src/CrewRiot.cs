/*
 * A card that plays a sound and destroys itself, then makes every other player pay 4 coins to the
 * bank. A final action adds a center swap animation linked to this sequence.
 */
using UnityEngine;
using System.Collections.Generic;
using PiratesNamespace;

public class CrewRiot : SpecialCard
{
  public override CardType Type { get { return CardType.CrewRiot; } }

  void Awake()
  {
    isInstant = true;
    requiresChoice = false;
  }
  public override ActionSequence playSequence(Player owner, DropHandler d)
  {
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		SimpleAction crewRiot = new SimpleAction();
		crewRiot.action += () =>
        {
            SoundsManager.Instance.PlaySound(SoundsManager.SoundName.CREW_RIOT, 1);
        };
		seq.Add(crewRiot);
		seq.Add(new Destruction(this));
        // Counts the players already charged with false; once Count - 2 of them have paid, the
        // rest pass true. With four players, owner included, the first two others pass false and
        // the third passes true.
        int paid = 0;
		foreach(Player player in GameManager.getInstance().Players)
        {
            if (!player.Equals(owner))
            {
                if (paid < (GameManager.getInstance().Players.Count - 2))
                {
                    seq.Add(player.payBankSequence(4, false));
                    paid++;
                }
                else
                {
                    seq.Add(player.payBankSequence(4, true));
                }
                
            }
        }
		// The swap is added at run time, after all payments, and gets this sequence as its parent.
		SimpleAction endTurn = new SimpleAction();
		endTurn.action += () =>
        {
            ITweenAction delayedSwapAction = new ITweenAction();
            delayedSwapAction.action += () =>
            {
                CenterSwapAnimation swapAnimation = CenterSwapAnimation.instance;
                swapAnimation.parentSequence = seq;
                swapAnimation.StartCoroutine(swapAnimation.Swap(null, true, false, false));
            };
            seq.AddAsNext(delayedSwapAction);
        };
		seq.Add(endTurn);

		return seq;
  }

  public override List<DropHandler> playableHandlers(Player owner)
  {
    List<DropHandler> targets = new List<DropHandler>();
    targets.Add(owner.Fleet);
    return targets;
  }

  public override string getDragHint()
  {
    return "CREW_RIOT_HINT";
  }
}
