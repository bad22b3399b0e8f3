using System.Collections.Generic;
using PiratesNamespace;

public class StrongAnkles : SpecialCard
{
    public override CardType Type { get { return CardType.StrongAnkles; } }

    void Awake()
    {
        isInstant = false;
        requiresChoice = false;
    }

    void LateUpdate()
    {
        // A human owner can drag the card from the hand onto the table.
        if (owner != null && !owner.isCpu && GetComponent<CardDragNDrop>() == null)
        {
            gameObject.AddComponent<CardDragNDrop>();
        }
    }

    // Played on the table: the owner chooses a card right after the auction winner.
    public override ActionSequence playSequence(Player owner, DropHandler d)
    {
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();

        SimpleAction play = new SimpleAction();
        play.action += () =>
        {
            owner.Fleet.Remove(this);
            transform.parent = GameManager.instance.MainTable.transform;
            seq.AddAsNext(owner.Fleet.reorderStacksSequence());
            GameManager.instance.CurrentTurn.setStrongAnklesPlayer(owner);
        };
        seq.Add(play);
        seq.Add(new Destruction(this));

        SimpleAction resume = new SimpleAction();
        resume.action += () =>
        {
            // The card choice waited for this card: the auction winner chooses now.
            Phase phase = GameManager.instance.CurrentTurn.phase;
            if (phase is CardChoicePhase)
            {
                GameManager.instance.changeActivePlayer(phase.TurningPlayer);
                if (!phase.TurningPlayer.isCpu) phase.TurningPlayer.say("DRAG_CARD", 5.0f);
            }
        };
        seq.Add(resume);
        return seq;
    }

    public override List<DropHandler> playableHandlers(Player owner)
    {
        return new List<DropHandler>();
    }

    public override string getDragHint()
    {
        return "STRONG_ANKLES_HINT";
    }
}
