/*
 * A special card played at once on a ship or barge of another player. playableHandlers offers
 * every such card as a target, and playSequence builds the steps in order: the card leaves its
 * owner's fleet and is destroyed, the victim's stacks slide closed, the victim loses the target,
 * which is then destroyed, and for a ship whose colour the victim captains, the captain handling
 * runs last.
 */
using System.Collections.Generic;
using PiratesNamespace;

public class KrakenAttack : SpecialCard
{
    public override CardType Type { get { return CardType.KrakenAttack; } }

    void Awake()
    {
        isInstant = true;
        requiresChoice = false;
    }

    // Sinks another player's ship or barge: its owner loses it with its points (and maybe a captain).
    public override ActionSequence playSequence(Player owner, DropHandler d)
    {
        // The drop handler is cast to Card; playableHandlers only offers ships and barges.
        Card target = (Card)d;
        Player victim = target.owner;
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();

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

        foreach (FleetStack stack in victim.Fleet.AllStacks)
        {
            seq.Add(stack.gameObject.GetComponent<FleetStackInteractions>().SlideCloseSequence());
        }
        Ship ship = target as Ship;
        seq.Add(ship != null ? victim.looseShipSequence(ship) : victim.looseBargeSequence((Barge)target));
        seq.Add(new Destruction(target));
        // The captain check reads the victim's state when the sequence is built, not when it runs.
        if (ship != null && victim.getCaptain(ship.color) != null)
        {
            seq.Add(GameManager.instance.Captains.processCaptainPasses(victim.getCaptain(ship.color)));
        }
        return seq;
    }

    public override List<DropHandler> playableHandlers(Player owner)
    {
        List<DropHandler> targets = new List<DropHandler>();
        foreach (Player player in GameManager.getInstance().Players)
        {
            if (player != owner)
            {
                targets.AddRange(player.Ships);
                targets.AddRange(player.Barges);
            }
        }
        return targets;
    }

    public override string getDragHint()
    {
        return "KRAKEN_ATTACK_HINT";
    }
}
