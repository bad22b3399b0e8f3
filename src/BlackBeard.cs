/*
 * A card that is dropped on one of its owner's captains. If the card sits in a fleet, playing it
 * removes it from there, reparents it to the table and reorders the fleet's stacks, then hands it
 * to the captain through setBlackBeardSequence.
 */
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
		// The cast relies on playableHandlers offering captains only.
		Captain c = (Captain)d;
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		SimpleAction removeFromFleet = new SimpleAction();
		removeFromFleet.action += () =>
		{
			if (this.owner != null)
			{
				this.owner.Fleet.Remove(this);
				transform.parent = GameManager.instance.MainTable.transform;
				// The reorder is built inside the running action, after the card has left the
				// fleet.
				seq.AddAsNext(this.owner.Fleet.reorderStacksSequence());
			}
		};
		seq.Add(removeFromFleet);
		seq.Add(c.setBlackBeardSequence(this));

		return seq;
	}

	public override List<DropHandler> playableHandlers(Player owner)
	{
		List<DropHandler> targets = new List<DropHandler>();
		foreach (Captain c in owner.Fleet.Captains)
		{
			targets.Add(c);
		}
		return targets;
	}

	public override string getDragHint()
	{
		return "BLACKBEARD_HINT";
	}

}
