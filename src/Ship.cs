using UnityEngine;
using PiratesNamespace;

[System.Serializable]
public class Ship : Card, DropHandler
{
    /* SERIALIZABLE FIELDS */
    public UnityEngine.Mesh X2CoinMesh;
    public UnityEngine.Material X2Material;

    public ParticleSystem Particles; //plays when coin is multiplied

    /* MEMBER VARIABLES */
    public CardColor color;

    public int swagRoll;
    public int Money;
    public bool IsWreck;
    public bool hasAdditionalWeapon;

    /// <summary>
    /// A MoneyHolder that reads as int.MaxValue and throws away anything written to it. Its only
    /// real data is the pivot object.
    /// </summary>
    public class ShipMoneyHolder : MoneyHolder
    {
        public int Money { get { return int.MaxValue; } set {} }
        public GameObject MoneyPivot { get; set; }
    }

    public ShipMoneyHolder MoneyPivot = new ShipMoneyHolder();

    //==========================================================
    // Unity callbacks
    //==========================================================
    void Start()
    {
        // The pivot is set here, so MoneyPivot.MoneyPivot stays null until Unity has started this
        // object.
        MoneyPivot.MoneyPivot = gameObject;   
    }

    public override string ToString()
    {
        // For example, an object with id 7, a swag roll of 4 and 2 coins that is a wreck prints as
        // "Ship[7]: <color>, r:4, m:2, [wreck!]".
        return "Ship[" + id + "]: " + color + ", r:" + swagRoll + ", m:" + Money + (IsWreck ? ", [wreck!]" : string.Empty );
    }
    // --------------- //
    // Our domain logic //
    // --------------- //
    
    public override CardData ToStruct()
    {
        return new CardData()
        {
            Id = id,
            Type = Type,
            Coins = Money,
            Color = color,
            SwagRoll = swagRoll,
            IsWreck = IsWreck,
            HasAdditionalWeapon = hasAdditionalWeapon
        };
    }

    /// <summary>
    /// The steps run in this order: fly the weapon to its anchor, attach it and set the flag plus 3
    /// coins, swap its look to the doubled coin, then give the owner 3 points.
    /// </summary>
    public ActionSequence giveAdditionalWeaponSequence(AdditionalWeapon weapon)
    {
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
        // The weapon tweens over 0.5 seconds with no delay to a new anchor object made for this
        // call.
        seq.Add(new ObjectFlow(weapon.gameObject, getAdditionalWeaponPlace(), iTween.EaseType.easeInOutExpo, 0.5f, 0.0f));

        SimpleAction setAdditionalWeapon = new SimpleAction();
        setAdditionalWeapon.action += () =>
        {
            weapon.transform.parent = transform;
            hasAdditionalWeapon = true;
            // A ship holding 2 coins ends with 5.
            Money += 3;
        };
        seq.Add(setAdditionalWeapon);

        SimpleAction changeMeshRenderer = new SimpleAction();
        changeMeshRenderer.action += () =>
        {
            UnityEngine.GameObject shadow = weapon.Shadow;
            weapon.Shadow = null;
            // The shadow is cleared from the weapon first, so the weapon no longer holds a
            // reference to a destroyed object.
            UnityEngine.Object.Destroy(shadow);
            weapon.GetComponent<UnityEngine.MeshFilter>().mesh = X2CoinMesh;
            weapon.GetComponent<UnityEngine.MeshRenderer>().material = X2Material;           
            // Without its collider, the weapon is no longer hit by physics raycasts.
            UnityEngine.Object.Destroy(weapon.GetComponent<UnityEngine.BoxCollider>());
            if (Particles)
            {
                Particles.Play();
            }
        };

        seq.Add(changeMeshRenderer);

        SimpleAction scorePointsForAdditionalWeapon = new SimpleAction();
        scorePointsForAdditionalWeapon.action += () =>
        {
            owner.Points += 3;
            MoneyFlowTween.PointsFlow(owner.Controller.gameObject, 0, 3, true);
        };
        seq.Add(scorePointsForAdditionalWeapon);


        return seq;
    }

	/// <summary>
	/// Each call makes a new child object. The Translate calls move it in the ship's local space:
	/// 0.11 left, 0.15 back and 0.001 down. It is then turned -90 degrees about its local y axis.
	/// </summary>
	GameObject getAdditionalWeaponPlace()
    {
		GameObject newPlace = new GameObject();
	    	
	    newPlace.transform.parent = transform;
        newPlace.transform.position = transform.position;
        newPlace.transform.rotation = transform.rotation;
        
        newPlace.transform.Translate(UnityEngine.Vector3.right * 0.11f * (-1));
	    newPlace.transform.Translate(UnityEngine.Vector3.forward * 0.15f * (-1));
        newPlace.transform.Translate(UnityEngine.Vector3.up * 0.001f * (-1));

        newPlace.transform.localEulerAngles -= new UnityEngine.Vector3(0, 90, 0);

		return newPlace;
	}

    public override bool handleDrop(UnityEngine.GameObject g)
    {
        GameManager.getInstance().debug("Ship - HandleDrop");

        // The drag flag is cleared before any early return, so a rejected drop also resets it.
        hasDragOn = false;

        if (g.GetComponent<Card>() == null)
        {
            return false;
        }
        
        Card c = g.GetComponent<Card>();

        // Kraken or Boarding cards are accepted only if they belong to someone other than this
        // ship's owner, it is not this owner's turn, and the card lists this ship among the
        // turning player's targets. An AdditionalWeapon is accepted if it shares this ship's owner
        // or it is this owner's turn.
        if ( ((c is KrakenAttack || c is Boarding) && c.owner != this.owner && 
            GameManager.getInstance().CurrentTurn.phase.TurningPlayer != this.owner && ((SpecialCard)c).playableHandlers(GameManager.instance.CurrentTurn.phase.TurningPlayer).Contains(this)) 
        || (c is AdditionalWeapon && ( c.owner == this.owner || GameManager.getInstance().CurrentTurn.phase.TurningPlayer == this.owner)))
        {
            // Animation is turned off before the card and this ship go to the current phase's
            // processDrop. Returning true reports the drop as handled.
            CardInteractions.isAnimationAllowed = false;
            UnityEngine.Debug.Log("isPreviewAllowed FALSE");

            (GameManager.getInstance().CurrentTurn.phase as CardChoicePhase).processDrop(c, this);
			return true;
        }

        return false;
    }   
    public override string getDragHint()
    {
        return "SHIP_HINT";
    }
}
