using UnityEngine;
using System.Collections.Generic;
using PiratesNamespace;

public class BlackBeard : SpecialCard
{
	public override CardType Type { get { return CardType.BlackBeard; } }

	void Awake()
	{
		isInstant = true;
		requiresChoice = false;
	}
	public override ActionSequence playSequence(Player owner, DropHandler d)
	{
		Captain c = (Captain)d;
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		SimpleAction simpleRemoveFromFleet = new SimpleAction();
		simpleRemoveFromFleet.action += () =>
		{
			if (this.owner != null)
			{
				this.owner.Fleet.Remove(this);
				transform.parent = GameManager.instance.MainTable.transform;
				seq.AddAsNext(this.owner.Fleet.reorderStacksSequence());
			}
		};
		seq.Add(simpleRemoveFromFleet);
		seq.Add(c.setBlackBeardSequence(this));

		return seq;
	}

	public override List<DropHandler> playableHandlers(Player owner)
	{
		List<DropHandler> discard = new List<DropHandler>();
		foreach (Captain c in owner.Fleet.Captains)
		{
			discard.Add(c);
		}
		return discard;
	}

	public override string getDragHint()
	{
		return "BLACKBEARD_HINT";
	}

}
