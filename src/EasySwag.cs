/*
 * A card that plays a sound, destroys itself, has the main bank pay its owner 10 coins and then
 * runs a center swap linked to this sequence.
 */
using UnityEngine;
using System.Collections.Generic;
using PiratesNamespace;

public class EasySwag : SpecialCard
{
  public override CardType Type { get { return CardType.EasySwag; } }

  void Awake()
  {
    isInstant = true;
    requiresChoice = false;
  }
  public override ActionSequence playSequence(Player owner, DropHandler d)
  {
    ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		SimpleAction easySwag = new SimpleAction();
		easySwag.action += () =>
        {
            SoundsManager.Instance.PlaySound(SoundsManager.SoundName.EASY_SWAG, 1);
        };
		seq.Add(easySwag);
		seq.Add(new Destruction(this));
		seq.Add(GameManager.getInstance().MainBank.paySequence(owner, 10, true));
		// Unlike CrewRiot, the swap is added directly here, not inserted from inside another
		// action.
		ITweenAction delayedSwapAction = new ITweenAction();
            delayedSwapAction.action += () =>
            {
                CenterSwapAnimation swapAnimation = CenterSwapAnimation.instance;
                swapAnimation.parentSequence = seq;
                swapAnimation.StartCoroutine(swapAnimation.Swap(null, true, false, false));
            };
        seq.Add(delayedSwapAction);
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
		return "EASY_SWAG_HINT";
	}
}
