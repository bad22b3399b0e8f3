/*
 * Plays the card onto one of the owner's barges, where it doubles that barge's income. The
 * sequence first takes the card out of the owner's fleet, then closes every fleet stack, then
 * hands the card to the barge through giveVirtuosoSequence. Any of the owner's barges can receive
 * it.
 */
using System.Collections.Generic;
using PiratesNamespace;

public class Virtuoso : SpecialCard
{
    public override CardType Type { get { return CardType.Virtuoso; } }

    void Awake()
    {
        isInstant = true;
        requiresChoice = false;
    }

    // Joins one of the owner's barges and doubles its income.
    public override ActionSequence playSequence(Player owner, DropHandler d)
    {
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();

        SimpleAction removeCardAction = new SimpleAction();
        removeCardAction.action += () =>
        {
            if (this.owner != null)
            {
                this.owner.Fleet.Remove(this);
                this.transform.parent = GameManager.instance.MainTable.transform;
                seq.AddAsNext(this.owner.Fleet.reorderStacksSequence());
            }
        };
        seq.Add(removeCardAction);

        // This loop runs when the sequence is built, before the removal action runs, so it covers
        // the stacks the fleet holds at that moment.
        foreach (FleetStack stack in owner.Fleet.AllStacks)
        {
            seq.Add(stack.gameObject.GetComponent<FleetStackInteractions>().SlideCloseSequence());
        }

        // The cast needs d to be a Barge, which holds for the handlers that playableHandlers
        // offers.
        seq.Add(((Barge)d).giveVirtuosoSequence(this));

        return seq;
    }

    public override List<DropHandler> playableHandlers(Player owner)
    {
        return new List<DropHandler>(owner.Barges);
    }

    public override string getDragHint()
    {
        return "VIRTUOSO_HINT";
    }
}
