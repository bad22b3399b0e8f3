/*
 * Holds one player's fleet: ships grouped into one stack per colour, each stack with an optional
 * captain, plus one shared stack for non-ship cards. Add and Remove update the typed lists and the
 * stacks, but a new stack is only placed relative to the current count, so reorderStacksSequence
 * must run afterwards to drop empty stacks, re-space all of them and animate the cards into place.
 * Drop and drag events arrive from the stacks or directly, and handleDrop passes accepted cards to
 * the current CardChoicePhase. The drag state of the fleet combines its own flag with that of
 * every stack.
 */
using System;
using System.Collections.Generic;
using PiratesNamespace;
using UnityEngine;

public class Fleet : MonoBehaviour, DropHandler
{
	private const float StackHeight = 0.02f;

	public FleetStack FleetStackPrefab;

	public float Width;

	private float StackWidth = 0.2f;

	public FleetStack SpecialsStack;

	public GameObject FleetCenter;

	public Player owner;

	public List<Ship> Ships = new List<Ship>();

	public List<Captain> Captains = new List<Captain>();

	public List<Barge> Barges = new List<Barge>();

	public List<SpecialCard> Hand = new List<SpecialCard>();

	public List<SpecialCard> WaitingCards = new List<SpecialCard>();

	public List<FleetStack> ShipStacks = new List<FleetStack>();

	public List<FleetStack> AllStacks = new List<FleetStack>();

	/// <summary>
	/// Builds a new list on each read, in the order ships, barges, waiting cards, hand; captains
	/// are not included.
	/// </summary>
	public List<Card> AllCards
	{
		get
		{
			List<Card> list = new List<Card>();
			list.AddRange(Ships.ToArray());
			list.AddRange(Barges.ToArray());
			list.AddRange(WaitingCards.ToArray());
			list.AddRange(Hand.ToArray());
			return list;
		}
	}

	private void Awake()
	{
		// Spaces stacks for seven columns across Width; for example, a Width of 1.4 gives a
		// StackWidth of 0.2.
		StackWidth = Width / 7f;
	}

	/// <summary>
	/// Attaches the captain only if a ship stack of its colour already exists; otherwise the
	/// captain is neither stored nor parented.
	/// </summary>
	public void Add(Captain c)
	{
		foreach (FleetStack shipStack in ShipStacks)
		{
			if (shipStack.Color == c.color)
			{
				shipStack.Captain = c;
				c.transform.parent = shipStack.transform;
				Captains.Add(c);
				break;
			}
		}
	}

	/// <summary>
	/// Cards that are not ships must be SpecialCards, because the else branch casts to SpecialCard.
	/// </summary>
	public void Add(Card c)
	{
		if (c is Ship)
		{
			Ship ship = (Ship)c;
			Ships.Add(ship);
			foreach (FleetStack shipStack in ShipStacks)
			{
				if (shipStack.Color == ship.color)
				{
					shipStack.Add(c);
					return;
				}
			}
			// No stack exists for this colour yet, so a new one is made from the prefab and
			// appended, making it the rightmost ship stack.
			FleetStack fleetStack = UnityEngine.Object.Instantiate(FleetStackPrefab) as FleetStack;
			fleetStack.fleet = this;
			fleetStack.Color = ship.color;
			fleetStack.transform.parent = base.transform;
			fleetStack.Add(c);
			ShipStacks.Add(fleetStack);
			AllStacks.Add(fleetStack);
			fleetStack.transform.position = base.transform.position;
			fleetStack.transform.rotation = base.transform.rotation;
			// Centres stack i of n on the fleet: offset = -StackWidth * (i - (n - 1) / 2). With
			// StackWidth 0.2 and n = 3, the new stack (i = 2) lands at -0.2. Stacks that already
			// exist are not moved here.
			fleetStack.transform.Translate(-StackWidth * (ShipStacks.IndexOf(fleetStack) - (ShipStacks.Count - 1) / 2f), 0f, 0f);
			if (SpecialsStack != null)
			{
				// When a specials stack exists, every ship stack shifts half a column so that the
				// ship stacks and the specials stack are centred together.
				fleetStack.transform.Translate(StackWidth / 2f, 0f, 0f);
			}
		}
		else
		{
			// A non-instant card goes to Hand. An instant barge goes to Barges. An instant card
			// with no playable handler waits. Other instant cards are stored in no list, but every
			// branch puts the card on the specials stack.
			if (!((SpecialCard)c).isInstant)
			{
				Hand.Add((SpecialCard)c);
			}
			else if (c is Barge)
			{
				Barges.Add((Barge)c);
			}
			else if (((SpecialCard)c).playableHandlers(owner).Count == 0)
			{
				WaitingCards.Add((SpecialCard)c);
				((SpecialCard)c).isWaiting = true;
			}
			if (SpecialsStack == null)
			{
				SpecialsStack = UnityEngine.Object.Instantiate(FleetStackPrefab) as FleetStack;
				AllStacks.Add(SpecialsStack);
				SpecialsStack.fleet = this;
				SpecialsStack.Color = CardColor.None;
				SpecialsStack.transform.parent = base.transform;
				SpecialsStack.transform.position = base.transform.position;
				SpecialsStack.transform.rotation = base.transform.rotation;
				// Places the specials stack one column past the last ship stack; with 3 ship
				// stacks and StackWidth 0.2 it sits at -0.3.
				SpecialsStack.transform.Translate(-StackWidth * (ShipStacks.Count * 0.5f), 0f, 0f);
			}
			SpecialsStack.Add(c);
		}
	}

	/// <summary>
	/// Only clears the stack's captain reference. The captain's transform stays parented to the
	/// stack.
	/// </summary>
	public void Remove(Captain c)
	{
		foreach (FleetStack shipStack in ShipStacks)
		{
			if (shipStack.Color == c.color)
			{
				shipStack.Captain = null;
				Captains.Remove(c);
				break;
			}
		}
	}

	public void Remove(Card c)
	{
		if (c is Ship)
		{
			Ship ship = (Ship)c;
			Ships.Remove(ship);
			foreach (FleetStack shipStack in ShipStacks)
			{
				if (shipStack.Color == ship.color)
				{
					Debug.Log("SHIP");
					shipStack.Remove(ship);
					break;
				}
			}
		}
		else
		{
			// Checks the lists in the order Barges, WaitingCards, Hand and removes the card from
			// the first list that holds it. It is then taken off the specials stack either way.
			if (c is Barge && Barges.Contains((Barge)c))
			{
				Debug.Log("BARGE");
				Barges.Remove((Barge)c);
			}
			else if (((SpecialCard)c).isWaiting && WaitingCards.Contains((SpecialCard)c))
			{
				Debug.Log("Waiting");
				WaitingCards.Remove((SpecialCard)c);
			}
			else if (Hand.Contains((SpecialCard)c))
			{
				Debug.Log("HAND");
				Hand.Remove((SpecialCard)c);
			}
			Debug.Log("SPECIAL");
			if (SpecialsStack != null)
			{
				SpecialsStack.Remove(c);
			}
		}
	}

	/// <summary>
	/// Destroys every stack GameObject but leaves the card objects and their data alone. The null
	/// check uses Unity's overloaded equality, so stacks that were already destroyed are skipped.
	/// </summary>
	public void Clear()
	{
		Ships.Clear();
		Captains.Clear();
		Barges.Clear();
		Hand.Clear();
		WaitingCards.Clear();
		ShipStacks.Clear();
		SpecialsStack = null;
		foreach (FleetStack stack in AllStacks)
		{
			if (stack != null && stack.gameObject != null)
			{
				UnityEngine.Object.Destroy(stack.gameObject);
			}
		}
		AllStacks.Clear();
	}

	public ActionSequence reorderStacksSequence()
	{
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		// Captures the preview flag when the sequence is built, not when it runs; the second
		// action restores this captured value.
		bool isPreviewAllowed = CardInteractions.isPreviewAllowed;
		SimpleAction reorder = new SimpleAction();
		reorder.action += delegate
		{
			// Card previews stay disabled while stacks are removed and moved.
			CardInteractions.isPreviewAllowed = false;
			List<FleetStack> emptyStacks = new List<FleetStack>();
			foreach (FleetStack shipStack in ShipStacks)
			{
				// A ship stack is dropped only when it has neither cards nor a captain.
				if (shipStack.Cards.Count == 0 && shipStack.Captain == null)
				{
					emptyStacks.Add(shipStack);
				}
			}
			foreach (FleetStack emptyStack in emptyStacks)
			{
				foreach (Card card in emptyStack.Cards)
				{
					if (card.transform.parent == emptyStack.transform)
					{
						card.transform.parent = GameManager.getInstance().transform;
					}
				}
				UnityEngine.Object.Destroy(emptyStack.gameObject);
				ShipStacks.Remove(emptyStack);
				AllStacks.Remove(emptyStack);
			}
			if (SpecialsStack != null && SpecialsStack.Cards.Count == 0)
			{
				AllStacks.Remove(SpecialsStack);
				foreach (Card card in SpecialsStack.Cards)
				{
					card.transform.parent = GameManager.getInstance().transform;
				}
				UnityEngine.Object.Destroy(SpecialsStack.gameObject);
				SpecialsStack = null;
			}
			// Moving a stack transform would drag its children with it. So each stack's cards and
			// captain are parked under a temporary object, the stack is moved, and then only the
			// direct children of that object are returned to the stack. This leaves the cards at
			// their old world positions so that the later ObjectFlow animates them.
			foreach (FleetStack shipStack in ShipStacks)
			{
				GameObject holder = new GameObject();
				foreach (Card card in shipStack.Cards)
				{
					card.transform.parent = holder.transform;
				}
				if (shipStack.Captain != null)
				{
					shipStack.Captain.transform.parent = holder.transform;
				}
				shipStack.transform.position = base.transform.position;
				shipStack.transform.rotation = base.transform.rotation;
				shipStack.transform.Translate(-StackWidth * (ShipStacks.IndexOf(shipStack) - (ShipStacks.Count - 1) / 2f), 0f, 0f);
				if (SpecialsStack != null)
				{
					shipStack.transform.Translate(StackWidth / 2f, 0f, 0f);
				}
				foreach (Card card in holder.GetComponentsInChildren<Card>())
				{
					if (card.transform.parent == holder.transform)
					{
						card.transform.parent = shipStack.transform;
					}
				}
				foreach (Captain captain in holder.GetComponentsInChildren<Captain>())
				{
					if (captain.transform.parent == holder.transform)
					{
						captain.transform.parent = shipStack.transform;
					}
				}
				UnityEngine.Object.Destroy(holder);
			}
			if (SpecialsStack != null)
			{
				GameObject holder = new GameObject();
				foreach (Card card in SpecialsStack.Cards)
				{
					card.transform.parent = holder.transform;
				}
				SpecialsStack.transform.position = base.transform.position;
				SpecialsStack.transform.rotation = base.transform.rotation;
				SpecialsStack.transform.Translate(-StackWidth * (ShipStacks.Count * 0.5f), 0f, 0f);
				foreach (Card card in holder.GetComponentsInChildren<Card>())
				{
					if (card.transform.parent == holder.transform)
					{
						card.transform.parent = SpecialsStack.transform;
					}
				}
				UnityEngine.Object.Destroy(holder);
			}
			// Each stack's own reorder sequence is queued as one group right after this action,
			// before the preview flag is restored.
			List<GameAction> reorders = new List<GameAction>();
			foreach (FleetStack shipStack in ShipStacks)
			{
				reorders.Add(shipStack.reorderSequence());
			}
			if (SpecialsStack != null)
			{
				reorders.Add(SpecialsStack.reorderSequence());
			}
			seq.AddAsNext(reorders);
		};
		seq.Add(reorder);
		SimpleAction restorePreview = new SimpleAction();
		restorePreview.action += delegate
		{
			CardInteractions.isPreviewAllowed = isPreviewAllowed;
		};
		seq.Add(restorePreview);
		return seq;
	}

	/// <summary>
	/// Returns the card count of the first stack of that colour, or 0 when the colour has no stack.
	/// </summary>
	public int CountColor(CardColor c)
	{
		foreach (FleetStack shipStack in ShipStacks)
		{
			if (shipStack.Color == c)
			{
				return shipStack.Count;
			}
		}
		return 0;
	}

	public int CountColors()
	{
		return ShipStacks.Count;
	}

	/// <summary>
	/// Walks every CardColor value in enum order, including None, and keeps the colours with at
	/// least one card in a ship stack.
	/// </summary>
	public List<CardColor> getColors()
	{
		List<CardColor> list = new List<CardColor>();
		foreach (CardColor cardColor in Enum.GetValues(typeof(CardColor)))
		{
			if (CountColor(cardColor) > 0)
			{
				list.Add(cardColor);
			}
		}
		return list;
	}

	public int Count
	{
		get
		{
			return Ships.Count;
		}
	}

	/// <summary>
	/// When the colour has no stack it returns ShipStacks.Count, which is the index that Add would
	/// give a new stack of that colour.
	/// </summary>
	public int getColorIndex(CardColor c)
	{
		for (int i = 0; i < ShipStacks.Count; i++)
		{
			if (ShipStacks[i].Color == c)
			{
				return i;
			}
		}
		return ShipStacks.Count;
	}

	public List<Ship> getShipsInColor(CardColor c)
	{
		List<Ship> list = new List<Ship>();
		for (int i = 0; i < ShipStacks.Count; i++)
		{
			if (ShipStacks[i].Color == c)
			{
				foreach (Card card in ShipStacks[i].Cards)
				{
					if (card is Ship)
					{
						list.Add((Ship)card);
					}
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Each call creates a new GameObject parented to the fleet. A ship whose colour has no stack
	/// yet, or a non-ship card with no specials stack, gets the fallback at the fleet origin,
	/// turned -90 degrees about x and then 180 degrees about y.
	/// </summary>
	public GameObject getPositionFor(Card c)
	{
		if (c is Ship)
		{
			foreach (FleetStack shipStack in ShipStacks)
			{
				if (shipStack.Color == ((Ship)c).color)
				{
					return shipStack.getPositionFor(c);
				}
			}
		}
		else if (SpecialsStack != null)
		{
			return SpecialsStack.getPositionFor(c);
		}
		GameObject slot = new GameObject();
		slot.transform.parent = base.transform;
		slot.transform.position = base.transform.position;
		slot.transform.rotation = base.transform.rotation;
		slot.transform.Rotate(-90f, 0f, 0f);
		slot.transform.Rotate(0f, 180f, 0f);
		return slot;
	}

	/// <summary>
	/// Captains whose colour has no stack get a target at the fleet origin with the fleet's own
	/// rotation.
	/// </summary>
	public GameObject getPositionFor(Captain c)
	{
		foreach (FleetStack shipStack in ShipStacks)
		{
			if (shipStack.Color == c.color)
			{
				return shipStack.getPositionFor(c);
			}
		}
		return new GameObject
		{
			transform = 
			{
				parent = base.transform,
				position = base.transform.position,
				rotation = base.transform.rotation
			}
		};
	}

	public bool handleDrop(GameObject g)
	{
		// Any drop ends the drag on this fleet, whether it is accepted or not.
		hasDragOn = false;
		if (g.GetComponent<Card>() == null)
		{
			return false;
		}
		Card card = g.GetComponent<Card>();
		// Accepts an ownerless ship only during a CardChoicePhase, and only on the fleet of the
		// player whose turn it is.
		if (card is Ship && GameManager.getInstance().CurrentTurn.phase is CardChoicePhase && ((Ship)card).owner == null && GameManager.getInstance().CurrentTurn.phase.TurningPlayer == owner)
		{
			((CardChoicePhase)GameManager.getInstance().CurrentTurn.phase).processDrop(card, this);
			return true;
		}
		// Accepts a special card when its handlers for the turning player include this fleet.
		if (card is SpecialCard && GameManager.getInstance().CurrentTurn.phase is CardChoicePhase && ((SpecialCard)card).playableHandlers(GameManager.getInstance().CurrentTurn.phase.TurningPlayer).Contains(this))
		{
			((CardChoicePhase)GameManager.getInstance().CurrentTurn.phase).processDrop(card, this);
			return true;
		}
		// A special card with no handlers at all can still be dropped, but only onto the turning
		// player's own fleet.
		if (card is SpecialCard && GameManager.getInstance().CurrentTurn.phase is CardChoicePhase && ((SpecialCard)card).playableHandlers(GameManager.getInstance().CurrentTurn.phase.TurningPlayer).Count == 0 && owner == GameManager.getInstance().CurrentTurn.phase.TurningPlayer)
		{
			((CardChoicePhase)GameManager.getInstance().CurrentTurn.phase).processDrop(card, this);
			return true;
		}
		// A DiceGame dropped on another player's fleet whose owner has no money is refused, and
		// the turning player shows a message for 0.5.
		if (card is DiceGame && owner != GameManager.instance.CurrentTurn.phase.TurningPlayer && owner.Money == 0)
		{
			GameManager.instance.CurrentTurn.phase.TurningPlayer.say(DiceGame.playerHasNoMoney, 0.5f);
		}
		return false;
	}

	/// <summary>
	/// True while the pointer is over the fleet itself or over any stack, and a stack in turn
	/// reports its cards and its captain.
	/// </summary>
	public bool hasDragOn
	{
		get
		{
			if (_hasDragOn)
			{
				return true;
			}
			foreach (FleetStack stack in AllStacks)
			{
				if (stack.hasDragOn)
				{
					return true;
				}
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
	}

	public void handleDragExit(GameObject g)
	{
		// Clears only the fleet's own flag. The getter still reports true while a stack or a card
		// below it is dragged over, so previews stay open in that case.
		hasDragOn = false;
		if (hasDragOn)
		{
			return;
		}
		foreach (FleetStack stack in AllStacks)
		{
			if (!stack.gameObject.GetComponent<FleetStackInteractions>().isFleetPreviewActivated)
			{
				continue;
			}
			foreach (Card card in stack.Cards)
			{
				// If an open stack holds a special card with more than one playable handler, the
				// method returns at once and leaves this stack and all later stacks open.
				if (card is SpecialCard && ((SpecialCard)card).playableHandlers(card.owner).Count > 1)
				{
					return;
				}
			}
			Debug.Log("handleDragExit");
			stack.gameObject.GetComponent<FleetStackInteractions>().SlideClose();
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
