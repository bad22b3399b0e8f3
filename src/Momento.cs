using System.Collections.Generic;
using PiratesNamespace;
using UnityEngine;

public class Momento : SpecialCard
{
    public override CardType Type { get { return CardType.Momento; } }

    // Seconds a human owner has to change a die after playing the card.
    public float changeTime = 8f;

    // The special card and owner active before this card, read back by GameManager.processRoll.
    public SpecialCard previousActiveCard;
    public Player previousActiveOwner;

    void Awake()
    {
        isInstant = false;
        requiresChoice = false;
    }

    void LateUpdate()
    {
        // A human owner can drag the card from the hand while SpecialCardsManager.waitForMomento asks
        // him: the card is exposed and pulses until endWaitingForMomento (2.8 s), also on another
        // player's roll.
        if (owner == null || owner.isCpu)
        {
            return;
        }
        CardInteractions hint = GetComponent<CardInteractions>();
        CardDragNDrop drag = GetComponent<CardDragNDrop>();
        if (drag == null)
        {
            drag = gameObject.AddComponent<CardDragNDrop>();
        }
        drag.enabled = drag.isDragged || owner.Hand.Contains(this) && hint.isHintAnimation && !hint.isHintAnimationEnd;
        if (drag.enabled)
        {
            DragNDrop.canDragDrop = true;
        }
    }

    // Played on the table during a roll: the owner changes one die, then the roll is processed.
    public override ActionSequence playSequence(Player owner, DropHandler d)
    {
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();

        SimpleAction play = new SimpleAction();
        play.action += () =>
        {
            // This card itself stands for "none active" (GameManager.processRoll then clears them).
            previousActiveCard = GameManager.instance.SpecialCards.specialCardActive ?? this;
            previousActiveOwner = GameManager.instance.SpecialCards.ownerActive;
            GameManager.instance.SpecialCards.Momento(this);
            owner.Fleet.Remove(this);
            transform.parent = GameManager.instance.MainTable.transform;
            seq.AddAsNext(owner.Fleet.reorderStacksSequence());
            if (!owner.isCpu)
            {
                GameManager.instance.DicePlusManager.LightForMomento();
                owner.say(getDragHint(), 0f);
            }
        };
        seq.Add(play);
        seq.Add(new WaitAction(owner.isCpu ? 0f : changeTime));

        SimpleAction process = new SimpleAction();
        process.action += () =>
        {
            owner.dontSay();
            GameManager.instance.processRoll();
        };
        seq.Add(process);
        seq.Add(new Destruction(this));
        return seq;
    }

    public override List<DropHandler> playableHandlers(Player owner)
    {
        return new List<DropHandler>();
    }

    public override string getDragHint()
    {
        return "MOMENTO_HINT";
    }
}
