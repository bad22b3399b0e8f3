/*
 * Holds one stack of the fleet, either a single ship colour or the specials stack (colour None),
 * as an ordered card list plus an optional captain. A card's list index decides its fanned-out
 * position, which both reorderSequence and getPositionFor compute. reorderSequence animates the
 * cards to those positions and then resizes the collider to cover them. Drag and drop is offered
 * to the stack's cards first and then passes up to the owning Fleet.
 */
using System.Collections.Generic;
using PiratesNamespace;
using UnityEngine;

public class FleetStack : MonoBehaviour, DropHandler
{
	private const float HorizShift = 0.02f;

	private const float VertShift = -0.01f;

	private const float zShift = 0.04f;

	/// <summary>
	/// The owning fleet, set by Fleet when it creates the stack; it is needed for drop fallback and
	/// drag-exit handling.
	/// </summary>
	public Fleet fleet;

	public List<Card> Cards = new List<Card>();

	public Captain Captain;

	public CardColor Color;

	/// <summary>
	/// Requires a FleetStackInteractions component on the same object; marking its position as not
	/// calculated makes it recompute after a card is added.
	/// </summary>
	public void Add(Card s)
	{
		Cards.Add(s);
		GetComponent<FleetStackInteractions>().isCalculatedPosition = false;
	}

	public void Remove(Card s)
	{
		Debug.Log("CARD: " + s);
		Cards.Remove(s);
	}

	public int Count
	{
		get
		{
			return Cards.Count;
		}
	}

	public List<Card> getClone()
	{
		List<Card> clone = new List<Card>();
		// Every card is cast to Ship as it is enumerated.
		foreach (Ship card in Cards)
		{
			clone.Add(card);
		}
		return clone;
	}

	public ActionSequence reorderSequence()
	{
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		SimpleAction moveCards = new SimpleAction();
		moveCards.action += delegate
		{
			List<GameAction> flows = new List<GameAction>();
			foreach (Card card in Cards)
			{
				GameObject slot = new GameObject();
				slot.transform.position = base.transform.position;
				slot.transform.rotation = base.transform.rotation;
				slot.transform.Rotate(90f, 180f, 0f);
				// Card i goes to a target that is turned (90, 180, 0) and then offset by (-0.01i,
				// 0.02i, 0.04i) in that rotated frame; index 2, for example, gives (-0.02, 0.04,
				// 0.08).
				slot.transform.Translate((-0.01f) * Cards.IndexOf(card), 0.02f * Cards.IndexOf(card), 0.04f * Cards.IndexOf(card));
				if (card != null && card.gameObject != null)
				{
					flows.Add(new ObjectFlow(card.gameObject, slot, iTween.EaseType.easeInOutExpo, 0.5f));
				}
			}
			if (this.Captain != null)
			{
				GameObject captainSlot = new GameObject();
				captainSlot.transform.parent = base.transform;
				captainSlot.transform.position = base.transform.position;
				captainSlot.transform.rotation = base.transform.rotation;
				captainSlot.transform.Translate(-0.075f, 0f, -0.12f);
				flows.Add(new ObjectFlow(this.Captain.gameObject, captainSlot, iTween.EaseType.easeInOutExpo, 0.5f));
			}
			// All card and captain flows are queued together as the next group, so the collider
			// update below runs after them.
			seq.AddAsNext(flows);
		};
		seq.Add(moveCards);
		SimpleAction fitCollider = new SimpleAction();
		fitCollider.action += delegate
		{
			foreach (Card card in Cards)
			{
				card.transform.parent = base.transform;
			}
			GetComponent<BoxCollider>().center = Vector3.forward * -0.01f;
			if (Cards.Count == 0)
			{
				GetComponent<BoxCollider>().size = Vector3.zero;
			}
			else
			{
				GetComponent<BoxCollider>().size = new Vector3(0.2f, 0.3f, 0f);
				// The collider grows with the pile. With 3 cards the center is (0.01, -0.04,
				// -0.052) and the size is (0.22, 0.38, 0); an empty stack gets a zero-size
				// collider.
				GetComponent<BoxCollider>().center += new Vector3((Cards.Count - 1) * 0.005f, (Cards.Count - 1) * -0.02f, (Cards.Count - 1) * -0.021f);
				GetComponent<BoxCollider>().size += new Vector3((Cards.Count - 1) * 0.01f, (Cards.Count - 1) * 0.04f, 0f);
			}
		};
		seq.Add(fitCollider);
		return seq;
	}

	public GameObject getPositionFor(Card c)
	{
		GameObject slot = new GameObject();
		slot.transform.parent = base.transform;
		slot.transform.position = base.transform.position;
		slot.transform.rotation = base.transform.rotation;
		// A card already in the stack keeps its own slot; a new card gets the slot after the last
		// one, turned and then offset as in reorderSequence.
		int index = Cards.Count;
		if (Cards.Contains(c))
		{
			index = Cards.IndexOf(c);
		}
		slot.transform.Rotate(90f, 180f, 0f);
		slot.transform.Translate((-0.01f) * index, 0.02f * index, 0.04f * index);
		return slot;
	}

	public GameObject getPositionFor(Captain c)
	{
		GameObject slot = new GameObject();
		slot.transform.parent = base.transform;
		slot.transform.position = base.transform.position;
		slot.transform.rotation = base.transform.rotation;
		slot.transform.Translate(-0.075f, 0f, -0.12f);
		return slot;
	}

	public bool handleDrop(GameObject g)
	{
		GameManager.getInstance().debug("FleetStack - HandleDrop");
		hasDragOn = false;
		// Each card gets the drop first, and the first card that accepts it ends the search; if
		// none does, the fleet decides.
		foreach (Card card in Cards)
		{
			if (card.handleDrop(g))
			{
				return true;
			}
		}
		return fleet.handleDrop(g);
	}

	public bool hasDragOn
	{
		get
		{
			if (_hasDragOn)
			{
				return true;
			}
			foreach (Card card in Cards)
			{
				if (card.hasDragOn)
				{
					return true;
				}
			}
			if (Captain != null && Captain.hasDragOn)
			{
				return true;
			}
			return false;
		}
		private set
		{
			_hasDragOn = value;
		}
	}

	private bool _hasDragOn { get; set; }

	public void handleDragEnter(GameObject g)
	{
		hasDragOn = true;
		checkAndOpen(g);
	}

	public void handleDragExit(GameObject g)
	{
		hasDragOn = false;
		// Only when nothing in the whole fleet is still dragged over does the fleet close its
		// previews.
		if (!fleet.hasDragOn)
		{
			fleet.handleDragExit(g);
		}
	}

	public void checkAndOpen(GameObject g)
	{
		Card card = g.GetComponent<Card>();
		if (card == null)
		{
			return;
		}
		// Opens a preview in three cases. A KrakenAttack or Boarding that the fleet owner does not
		// hold, played on another player's turn. An AdditionalWeapon that the fleet owner holds or
		// plays on their turn. A Virtuoso under the same condition, but only on the specials
		// stack.
		if (((card is KrakenAttack || card is Boarding) && card.owner != fleet.owner && GameManager.getInstance().CurrentTurn.phase.TurningPlayer != fleet.owner)
			|| (card is AdditionalWeapon && (card.owner == fleet.owner || GameManager.getInstance().CurrentTurn.phase.TurningPlayer == fleet.owner))
			|| (card is Virtuoso && Color == CardColor.None && (card.owner == fleet.owner || GameManager.getInstance().CurrentTurn.phase.TurningPlayer == fleet.owner)))
		{
			// Only one stack preview may be open across the fleet, so the method does nothing if
			// any stack is already open.
			foreach (FleetStack stack in fleet.AllStacks)
			{
				if (stack.gameObject.GetComponent<FleetStackInteractions>().isFleetPreviewActivated)
				{
					return;
				}
			}
			Debug.Log("handleDragEnter");
			gameObject.GetComponent<FleetStackInteractions>().SlideOpen();
		}
	}

	GameObject DropHandler.gameObject
	{
		get
		{
			return base.gameObject;
		}
	}
}
