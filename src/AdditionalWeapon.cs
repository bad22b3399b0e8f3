/*
 * Plays a card that arms one of its owner's ships. The card can target every ship in the given
 * player's fleet. Its play sequence runs in order: a sound, then removal of the card from the
 * fleet with a stack reorder, then every fleet stack sliding closed, then the ship's own weapon
 * sequence.
 */
using System.Collections.Generic;
using PiratesNamespace;

public class AdditionalWeapon : SpecialCard
{
    public override CardType Type { get { return CardType.AdditionalWeapon; } }

    public AdditionalWeapon() : base()
    {}

	void Awake()
	{
		isInstant = true;
		requiresChoice = false;
	}
   
    public override ActionSequence playSequence(Player owner, DropHandler d)
    {
        // The cast needs the handler to be a Ship, which playableHandlers guarantees by offering
        // only ships.
        Ship ship = (Ship)d;
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
        
        SimpleAction removeCardAction = new SimpleAction();
        removeCardAction.action += () =>
        {
			SoundsManager.Instance.PlaySound(SoundsManager.SoundName.ADDITIONAL_WEAPON, 1.0f);
            if (this.owner != null)
            {
                this.owner.Fleet.Remove(this);
                this.transform.parent = GameManager.instance.MainTable.transform;

                // The reorder is added from inside the action, so it is built only after the card
                // has actually left the fleet.
                seq.AddAsNext(this.owner.Fleet.reorderStacksSequence());
            }
        };
        seq.Add(removeCardAction);

        foreach(FleetStack stack in owner.Fleet.AllStacks)
		{
            seq.Add(stack.gameObject.GetComponent<FleetStackInteractions>().SlideCloseSequence());
        }

        seq.Add(ship.giveAdditionalWeaponSequence(this));

        return seq;
    }
    
    public override List<DropHandler> playableHandlers(Player owner)
    {
        List<DropHandler> playableShips = new List<DropHandler>();

        foreach (Ship ship in owner.Fleet.Ships)
        {
            playableShips.Add(ship);
        }

        return playableShips;
    }

    public override string getDragHint()
    {
        return "ADDITIONAL_WEAPON_HINT";
    }
}
