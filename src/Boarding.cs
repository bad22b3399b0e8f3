/*
 * A card that takes another player's ship whose color matches one the player already owns. Playing
 * it plays a sound, removes the card from any fleet and destroys it, slides shut the target
 * owner's fleet stacks, gives the ship to the player and turns card-place highlighting back on
 * during a card choice phase.
 */
using UnityEngine;
using System.Collections.Generic;
using PiratesNamespace;

public class Boarding : SpecialCard
{
  public override CardType Type { get { return CardType.Boarding; } }

  void Awake()
  {
    isInstant = true;
    requiresChoice = false;
  }
  public override ActionSequence playSequence(Player owner, DropHandler d)
  {
		// The cast relies on playableHandlers offering ships only.
		Ship s = (Ship)d;
    ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		SimpleAction boarding = new SimpleAction();
		boarding.action += () =>
        {
            SoundsManager.Instance.PlaySound(SoundsManager.SoundName.BOARDING, 1);
        };
		seq.Add(boarding);
		SimpleAction removeFromFleet = new SimpleAction();
		removeFromFleet.action += () =>
        {
            if (this.owner != null)
            {
                this.owner.Fleet.Remove(this);
                transform.parent = GameManager.instance.MainTable.transform;
                seq.AddAsNext(this.owner.Fleet.reorderStacksSequence());
            }
        };
		seq.Add(removeFromFleet);
		seq.Add(new Destruction(this));
		// The stacks of the ship's current owner are closed before the ship changes hands.
		foreach (FleetStack stack in s.owner.Fleet.AllStacks)
        {
            seq.Add(stack.gameObject.GetComponent<FleetStackInteractions>().SlideCloseSequence());
        }
		seq.Add(owner.giveShipSequence(s, true));
		SimpleAction showHighlight = new SimpleAction();
		showHighlight.action += () =>
        {
            // The highlight returns only in a card choice phase.
            if (GameManager.instance.CurrentTurn.phase is CardChoicePhase)
            {
                CardPlacesPulse.instance.CardsPulse(true);
            }
        };
		seq.Add(showHighlight);
		return seq;

  }

	/// <summary>
	/// For each color in which the owner has at least one ship, every other player's ships of that
	/// color are offered. A ship matches only its own color, so no ship is listed twice.
	/// </summary>
	public override List<DropHandler> playableHandlers(Player owner)
	{
		List<DropHandler> targets = new List<DropHandler>();
		foreach (CardColor color in System.Enum.GetValues(typeof(CardColor)))
		{
            if (owner.countShipsInColor(color) != 0)
            {
                foreach (Player player in GameManager.getInstance().Players)
                {
                    if (!player.Equals(owner))
                    {
                        foreach (Ship ship in player.Ships)
                        {
                            if (ship.color == color)
                            {
                                targets.Add(ship);
                            }
                        }
                    }
                }
            }
		}
		return targets;
	} 

	public override string getDragHint()
	{
		return "BOARDING_HINT";
	}
}
