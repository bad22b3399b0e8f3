/*
 * A barge card that a player drops on their own fleet. Playing it moves the card to the owner's
 * paying place and opens a color picker that holds a reference to the barge; chooseColor then
 * attaches a coin of the chosen color, hands the barge to the turning player and finishes the
 * special play. Players listed through addClient are billed by processIncome, 2 coins each or 4
 * once giveVirtuosoSequence has attached a virtuoso, paid to the owner, and the list is cleared
 * afterwards. handleDrop decides which kraken or virtuoso cards may land on the barge.
 */
using UnityEngine;
using System.Collections.Generic;
using PiratesNamespace;

public class Barge : SpecialCard
{
	/// <summary>
	/// Filled in Awake from the five prefab fields, so chooseColor with any color missing from the
	/// map throws KeyNotFoundException.
	/// </summary>
	public Dictionary<CardColor, GameObject> coinsPrefabs;
	public GameObject BlueCoinPrefab;
	public GameObject GreenCoinPrefab;
	public GameObject RedCoinPrefab;
	public GameObject YellowCoinPrefab;
	public GameObject VioletCoinPrefab;
	public ColorChoice ColorChoicePrefab;
	/// <summary>
	/// The picker instance created by showColorChoiceSequence.
	/// </summary>
	public ColorChoice ColorChoice;

	public CardColor color;
	/// <summary>
	/// Set by giveVirtuosoSequence; in processIncome it raises the charge per client from 2 to 4.
	/// </summary>
	public bool hasVirtuoso;
	public Mesh X2CoinMesh;
	public Material X2Material;
	public ParticleSystem Particles;

	/// <summary>
	/// Players to bill at the next processIncome; addClient keeps out duplicates and the owner, and
	/// processIncome empties it.
	/// </summary>
	private List<Player> clients;

	public override CardType Type { get { return CardType.Barge; } }

	public BargeData ToStruct()
	{
		return new BargeData()
		{
			Id = id,
			Type = Type,
			Color = color,
			HasVirtuoso = hasVirtuoso,
		};
	}

	/// <summary>
	/// requiresChoice is true because play stops at the color picker and only continues when
	/// chooseColor runs.
	/// </summary>
	void Awake()
	{
		coinsPrefabs = new Dictionary<CardColor, GameObject>();
		coinsPrefabs.Add(CardColor.Blue, BlueCoinPrefab);
		coinsPrefabs.Add(CardColor.Red, RedCoinPrefab);
		coinsPrefabs.Add(CardColor.Yellow, YellowCoinPrefab);
		coinsPrefabs.Add(CardColor.Green, GreenCoinPrefab);
		coinsPrefabs.Add(CardColor.Violet, VioletCoinPrefab);
		isInstant = true;
		requiresChoice = true;
		clients = new List<Player>();
	}

	public override ActionSequence playSequence(Player owner, DropHandler d)
	{
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		SimpleAction hideHighlight = new SimpleAction();
		hideHighlight.action += delegate ()
		{
			//hideHighlight
			CardPlacesPulse.instance.CardsPulse(false);
			// Removing the drag component keeps the card from being dragged again once it has been
			// played.
			Destroy(GetComponent<CardDragNDrop>());
		};
		seq.Add(hideHighlight);
		// An empty object used only as the move target; it copies the owner's paying place when
		// the sequence is built, not when it plays.
		GameObject paymentPlace = new GameObject();
		paymentPlace.transform.position = GameManager.getInstance().MainTable.payingPlaces[owner.id].transform.position;
		paymentPlace.transform.rotation = GameManager.getInstance().MainTable.payingPlaces[owner.id].transform.rotation;
		seq.Add(new ObjectFlow(gameObject, paymentPlace, iTween.EaseType.easeInOutExpo));
		// The picker opens only after the card has arrived, and this sequence ends with the
		// prompt; the rest of the play runs in chooseColor.
		seq.Add(showColorChoiceSequence(d));

		SimpleAction sayChoose = new SimpleAction();
		sayChoose.action += () =>
		{
			owner.say("CHOOSE_COLOR", 5);
		};

		seq.Add(sayChoose);

		return seq;
	}

	public void chooseColor(CardColor c)
	{
		GameObject coin = (GameObject)Instantiate(coinsPrefabs[c]);
		coin.transform.parent = transform;
		coin.transform.position = transform.position;
		coin.transform.rotation = transform.rotation;
		// The coin is placed in the barge's local frame, so the offset follows the card wherever
		// it lies.
		coin.transform.Translate(-0.1f, 0.01f, -0.15f);
		coin.transform.RotateAroundLocal(new Vector3(0, 1, 0), -90);
		coin.transform.localScale = new Vector3(1, 1, 1);
		color = c;




		// A separate sequence that starts at once through Play, not part of the one returned by
		// playSequence.
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();

		SimpleAction showHighlight = new SimpleAction();
		showHighlight.action += () =>
		{
			// Clears the CHOOSE_COLOR prompt shown during playSequence.
			GameManager.instance.CurrentTurn.phase.TurningPlayer.dontSay();
			CardPlacesPulse.instance.CardsPulse(true);
		};
		seq.Add(showHighlight);

		seq.Add(GameManager.getInstance().CurrentTurn.phase.TurningPlayer.giveBargeSequence(this));
		// The cast expects a CardChoicePhase; in any other phase it throws InvalidCastException.
		seq.Add(((CardChoicePhase)GameManager.getInstance().CurrentTurn.phase).SpecialPlayedSequence());
		seq.Play();
	}

	public override List<DropHandler> playableHandlers(Player owner)
	{
		List<DropHandler> targets = new List<DropHandler>();
		targets.Add(owner.Fleet);
		return targets;
	}

	public void addClient(Player client)
	{
		if (clients.Contains(client))
			return;
		if (client == owner)
			return;
		clients.Add(client);
	}

	public void removeClients()
	{
		clients.Clear();
	}

	/// <summary>
	/// The list is checked when the action runs, not when it is built, so clients added in between
	/// are still billed. Example: three clients with a virtuoso gives 3 × 4 = 12 paid to the owner.
	/// </summary>
	public ActionSequence processIncome()
	{
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		SimpleAction payClients = new SimpleAction();
		payClients.action += () =>
		{
			//Pay the bills
			if (clients.Count > 0)
			{
				ActionSequence sequenceClients = GameManager.getInstance().Builder.buildActionSequence();
				FleetStack specials = owner.Fleet.SpecialsStack;
				GameObject paymentPlace = new GameObject();
				GameObject fromPlace = new GameObject();
				sequenceClients.Add(specials.GetComponent<FleetStackInteractions>().SlideOpenSequence());
				SimpleAction setPlaces = new SimpleAction();
				// Both targets are filled in at run time, after the specials stack has slid open,
				// so the return trip goes back to where the barge is at that moment.
				setPlaces.action += () =>
				{
					paymentPlace.transform.position = GameManager.getInstance().MainTable.payingPlaces[owner.id].transform.position;
					paymentPlace.transform.rotation = GameManager.getInstance().MainTable.payingPlaces[owner.id].transform.rotation;
					fromPlace.transform.position = transform.position;
					fromPlace.transform.rotation = transform.rotation;
				};
				sequenceClients.Add(setPlaces);
				sequenceClients.Add(new ObjectFlow(gameObject, paymentPlace, iTween.EaseType.easeInOutExpo));
				foreach (Player p in clients)
				{
					int value = (hasVirtuoso) ? 4 : 2;
					sequenceClients.Add(p.payPlayerSequence(value, owner));
				}

				sequenceClients.Add(new ObjectFlow(gameObject, fromPlace, iTween.EaseType.easeInOutExpo));
				sequenceClients.Add(specials.GetComponent<FleetStackInteractions>().SlideCloseSequence());
				seq.AddAsNext(sequenceClients);
			}
		};
		seq.Add(payClients);

		SimpleAction removeClientsAction = new SimpleAction();
		removeClientsAction.action += () =>
		{
			removeClients();
		};
		// Clients are cleared on every call, even when nobody was billed.
		seq.Add(removeClientsAction);
		return seq;
	}
	public override string ToString()
	{
		// Gives strings such as "Barge[color: Red][virtuoso!]"; the second bracket is omitted
		// without a virtuoso.
		return this.GetType().ToString() + "[color: " + color.ToString() + "]" + (hasVirtuoso ? "[virtuoso!]" : string.Empty);
	}

	public ActionSequence showColorChoiceSequence(DropHandler d)
	{
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();

		SimpleAction simpleAddColorChoice = new SimpleAction();
		simpleAddColorChoice.action += () =>
		{
			// The picker appears at a fixed world point and is turned to face the turning player.
			this.ColorChoice = Instantiate(ColorChoicePrefab, new Vector3(0, 1.5f, 0), Quaternion.Euler(GetPlayerRotation())) as ColorChoice;
			Pulse[] pulses = this.ColorChoice.gameObject.GetComponentsInChildren<Pulse>();
			// Staggers the pulses: child i starts i/5 of its period late, so with a period of 1
			// the delays are 0, 0.2, 0.4 and so on.
			for (int i = 0; i < pulses.Length; i++)
				pulses[i].StartCoroutine(pulses[i].StartPulse(i * pulses[i].pulsePeriod / 5));

			this.ColorChoice.barge = this;
		};

		seq.Add(simpleAddColorChoice);
		return seq;
	}

	/// <summary>
	/// Player ids 0 to 3 map to Y angles 0, -90, 180 and 90; any other id falls back to 0.
	/// </summary>
	private Vector3 GetPlayerRotation()
	{
		switch (GameManager.getInstance().CurrentTurn.phase.TurningPlayer.id)
		{
			case 0:
				return new Vector3(0, 0, 0);
			case 1:
				return new Vector3(0, -90, 0);
			case 2:
				return new Vector3(0, 180, 0);
			case 3:
				return new Vector3(0, 90, 0);
			default:
				return new Vector3(0, 0, 0);

		}
	}

	/// <summary>
	/// The flag is set only after the virtuoso has flown onto the barge, and the card is parented
	/// to the barge so it follows it from then on.
	/// </summary>
	public ActionSequence giveVirtuosoSequence(Virtuoso v)
	{
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		seq.Add(new ObjectFlow(v.gameObject, getVirtuosoPlace(), iTween.EaseType.easeInOutExpo));
		SimpleAction attachVirtuoso = new SimpleAction();
		attachVirtuoso.action += () =>
		{
			hasVirtuoso = true;
			v.transform.parent = transform;
		};
		seq.Add(attachVirtuoso);
		SimpleAction x2Action = new SimpleAction();
		x2Action.action += () =>
		{
			// The shadow is cleared from the virtuoso before it is destroyed, the card is
			// reskinned as a double coin, and its box collider is removed.
			GameObject shadow = v.Shadow;
			v.Shadow = null;
			Destroy(shadow);
			v.GetComponent<MeshFilter>().mesh = X2CoinMesh;
			v.GetComponent<MeshRenderer>().material = X2Material;
			Destroy(v.GetComponent<BoxCollider>());
			if (Particles)
			{
				Particles.Play();
			}
		};
		seq.Add(x2Action);
		return seq;
	}

	/// <summary>
	/// Creates a new empty object on each call, placed 0.11 to the right, 0.15 back and 0.001 down
	/// in the barge's frame and turned -90° about Y.
	/// </summary>
	private GameObject getVirtuosoPlace()
	{
		GameObject place = new GameObject();
		place.transform.position = transform.position;
		place.transform.rotation = transform.rotation;
		place.transform.Translate(Vector3.right * 0.11f);
		place.transform.Translate(Vector3.forward * -0.15f);
		place.transform.Translate(Vector3.up * -0.001f);
		place.transform.localEulerAngles = place.transform.localEulerAngles - new Vector3(0, 90, 0);
		return place;
	}



	/// <summary>
	/// hasDragOn is reset on every drop. A kraken is accepted only if it is not the barge owner's
	/// and it is not the owner's turn; a virtuoso only if the owner holds it or it is the owner's
	/// turn.
	/// </summary>
	public override bool handleDrop(GameObject g)
	{
		hasDragOn = false;
		if (g.GetComponent<Card>() == null)
		{
			return false;
		}
		Card c = g.GetComponent<Card>();
		if (((c is KrakenAttack) && c.owner != owner && GameManager.getInstance().CurrentTurn.phase.TurningPlayer != owner) ||
			   ((c is Virtuoso) && (c.owner == owner || GameManager.getInstance().CurrentTurn.phase.TurningPlayer == owner)))
		{
			(GameManager.getInstance().CurrentTurn.phase as CardChoicePhase).processDrop(c, this);
			return true;
		}
		return false;
	}

	public override string getDragHint()
	{
		return "BARGE_HINT";
	}
}

/// <summary>
/// Carries the virtuoso flag in addition to the fields inherited from CardData; ToStruct fills it.
/// </summary>
public class BargeData : CardData
{
	public bool HasVirtuoso;
}
