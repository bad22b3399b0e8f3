/*
 * Lets cards and coins be dragged with a finger and dropped onto targets that implement
 * DropHandler, and defines Captain, one such target. While enabled, every DragNDrop receives every
 * finger event. Finger down starts a drag only when the ray hits this object, or a one-card
 * FleetStack holding it, and records the local pose. Drag move sends enter/exit notices to the
 * handlers under the finger. Finger up raycasts past the dragged object and asks each handler to
 * take it; if none accepts, the object tweens back to its recorded pose. The static canDragDrop
 * flag is shared by all instances and gates new drags. Captain forwards most drops to its owner's
 * fleet and builds the animation that attaches a BlackBeard card to itself.
 */
using System.Collections.Generic;
using UnityEngine;

using PiratesNamespace;

public class DragNDrop : MonoBehaviour
{

    /// <summary>
    /// Backing field shared by every instance; the shown code only sets it to true (after each
    /// finger up), and FingerGestures_OnFingerDown reads it before starting a drag.
    /// </summary>
    public static bool canDragDrop2 = true;

    public static bool canDragDrop
    {
        get { return canDragDrop2; }
        set { canDragDrop2 = value; }
    }

    /// <summary>
    /// Used as the z argument of ScreenToWorldPoint when a non-card object is moved to follow the
    /// finger in FingerGestures_OnDragMove.
    /// </summary>
    public static float Dragged_Objects_Plane = -0.5f;


    private void Start()
    {
        // isCoin is cached once here; later code relies on it instead of looking up the Coin
        // component again.
        if (GetComponent<Coin>())
        {
            isCoin = true;
        }

        cardAura = CardParticles.instance;
    }

    /// <summary>
    /// Read only after a successful drop; when true, that drop ends the rotation-while-dragging
    /// and, for coins, plays the puff and re-snaps the wallet coins.
    /// </summary>
    public bool returnAfterwards;
    /// <summary>
    /// Set in FingerGestures_OnFingerDown. wasMoved is set on the first drag move. Both are reset
    /// on every finger up that follows a drag.
    /// </summary>
    public bool isDragged = false;
    public bool wasMoved = false;


    public bool soundPlayed = false;
    public bool isCoin = false;

    /// <summary>
    /// Parent the card had before it was moved under the main table on its first drag move;
    /// restored when a drop fails.
    /// </summary>
    private Transform previousParent;

    /// <summary>
    /// Local pose taken at finger down and used as the target of the return tween, so it is
    /// relative to whatever parent the object has when it returns.
    /// </summary>
    private Vector3 startPosition;
    private Quaternion startRotation;

    public CardParticles cardAura;


    /// <summary>
    /// Subscribing on enable and unsubscribing on disable keeps a disabled object from reacting.
    /// Because all instances get all events, each handler checks isDragged or its own ray hit.
    /// </summary>
    void OnEnable()
    {
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
        FingerGestures.OnDragMove += FingerGestures_OnDragMove;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
        FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
    }

    protected virtual void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {

        bool isAttackCard = false;

        Captain hitCaptain = null;

        bool mistake = false;


        soundPlayed = false;

        if (isDragged)
        {

            // The object's own collider is turned off so the drop rays hit what lies beneath it.
            // Both exit paths turn it back on.
            gameObject.GetComponent<Collider>().enabled = false;

            if (!isCoin && GetComponent<Card>() != null)
            {
                Card draggedCard = GetComponent<Card>();

                if (draggedCard is KrakenAttack || draggedCard is Boarding || draggedCard is AdditionalWeapon)
                {
                    isAttackCard = true;
                }

                // An unowned card makes the card places pulse before the drop is resolved.
                if (draggedCard.owner == null)
                {
                    CardPlacesPulse.instance.CardsPulse(true);
                }
            }



            Ray ray = GameManager.getInstance().CurrentCamera.ScreenPointToRay(fingerPos);
            RaycastHit hit;

            // If the ray hits nothing, control falls through to the return path below.
            if (Physics.Raycast(ray, out hit))
            {


                GameObject thisObject = hit.collider.gameObject;

                // An attack card released over a captain targets what is behind the captain. The
                // captain's collider is disabled briefly and the ray is cast again. If that second
                // ray hits nothing, thisObject stays the captain.
                if (thisObject.GetComponent<Captain>() != null && isAttackCard)
                {

                    hitCaptain = thisObject.GetComponent<Captain>();

                    hitCaptain.collider.enabled = false;

                    Ray rayPastCaptain = GameManager.getInstance().CurrentCamera.ScreenPointToRay(fingerPos);
                    RaycastHit hitPastCaptain;

                    if (Physics.Raycast(rayPastCaptain, out hitPastCaptain))
                    {
                        thisObject = hitPastCaptain.collider.gameObject;
                    }

                    hitCaptain.collider.enabled = true;

                    hitCaptain = null;
                }

                // A speech balloon, or a direct child of one, is skipped the same way, so balloons
                // do not block drops on what they cover.
                if (thisObject.GetComponent<SpeechBalloon>() != null 
                    || thisObject.transform.parent != null && thisObject.transform.parent.gameObject.GetComponent<SpeechBalloon>() != null)
                { 
                    {
                        GameObject go = thisObject;

                        go.collider.enabled = false;

                        Ray raySB = GameManager.getInstance().CurrentCamera.ScreenPointToRay(fingerPos);
                        RaycastHit hitSB;

                        if (Physics.Raycast(raySB, out hitSB))
                        {
                            thisObject = hitSB.collider.gameObject;
                        }

                        go.collider.enabled = true;
                    }
                }

                // Each DropHandler on the hit object is offered the drop in component order. The
                // first one that returns true ends the method; handlers that refuse let the loop
                // go on.
                foreach (MonoBehaviour script in thisObject.GetComponents<MonoBehaviour>())
                {
                  
                    if (script is DropHandler)
                    {
                        // mistake is set for every handler except the table and unowned cards. It
                        // matters only if no handler accepts: for example, an owned card refused
                        // by another card plays the MISTAKE sound on return, while one refused by
                        // the table does not.
                        if (!(script is TableDropHandler))
                        {
                            if (script is Card && ((Card)script).owner == null)
                            {
                                //nothing do here
                            }
                            else
                            {
                                mistake = true;
                            }
                        }

                        if (((DropHandler)script).handleDrop(gameObject))
                        {
                            // Unity's null comparison is true for a destroyed object, so this
                            // skips the clean-up if the dragged object no longer exists after
                            // handleDrop.
                            if (gameObject != null)
                            {
                                if (returnAfterwards)
                                {
                                    if (GetComponent<CardInteractions>() != null)
                                        GetComponent<CardInteractions>().EndRotationWhileDragging();

                                    //move coin particle to related wallet
                                    if (isCoin)
                                    {
                                        GameObject auctionPuff = GameManager.instance.AuctionPuff;

                                        if (auctionPuff != null)
                                        {
                                            // The puff takes the drop target's x and z but keeps
                                            // the coin's own height.
                                            auctionPuff.transform.position = new Vector3(script.gameObject.transform.position.x, transform.position.y, script.gameObject.transform.position.z);
                                            auctionPuff.GetComponent<ParticleSystem>().Play();
                                        }
                                    }

                                    if (isCoin)
                                    {
                                        SoundsManager.Instance.PlaySound(SoundsManager.SoundName.COINS_N_EXPLOSION, 1f);

                                        int id;
                                        int money;
                                        int value = GetComponent<Coin>().value;
                                        // During the dice game the coins belong to the dice game's
                                        // victim; otherwise they belong to the turning player.
                                        // That player's id chooses the wallet, and their Money is
                                        // the amount the wallet coins are re-snapped to.
                                        if (GameManager.instance.SpecialCards.specialCardActive is DiceGame)
                                        {
                                            Player victim = GameManager.instance.Center.diceGameController.victim;
                                            id = victim.id;
                                            money = victim.Money;
                                        }
                                        else
                                        {
                                            id = GameManager.instance.CurrentTurn.phase.TurningPlayer.id;
                                            money = GameManager.instance.CurrentTurn.phase.TurningPlayer.Money;
                                        }

                                        Debug.Log("Actual amount " + money);

                                        MoneySnap ms = MoneySnap.instance;

                                        // The dragged coin is reset before the wallet's coin piles
                                        // are rebuilt.
                                        ms.ResetCoinPosition(gameObject);

                                        ms.SnapCoinsTo(ms.coins[id].GoldCoin, ms.coins[id].SilverCoin, ms.coins[id].CopperCoin, ms.coins[id].WalletObj.transform, money);
                                    }
                                }

                                CardInteractions interact = GetComponent<CardInteractions>();
                                // An open preview is refreshed for the object's new place.
                                if (interact && interact.isPreviewActivated)
                                {
                                    interact.DnDPreview();
                                }
                                gameObject.GetComponent<Collider>().enabled = true;
                            }

                            if(cardAura){
                                cardAura.SetCardAura(false);
                            }
                            

                            // DragOver is emptied without calling handleDragExit on its entries.
                            DragOver.Clear();
                            isDragged = false;
                            canDragDrop = true;
                            wasMoved = false;
                            return;

                        }
                    }
                }
            }
            



            // Return path: no handler accepted the drop, or nothing was hit.
            if (GetComponent<CardInteractions>() != null)
            {
                GetComponent<CardInteractions>().EndRotationWhileDragging();

                if (wasMoved)
                {
                    if (mistake)
                        SoundsManager.Instance.PlaySound(SoundsManager.SoundName.MISTAKE, 1f);

                    // The old parent is restored before the tween, because startPosition is local
                    // to that parent. Coins are skipped because drag move only reparents objects
                    // that have a Card.
                    if (!isCoin && transform.parent == GameManager.instance.MainTable.transform && previousParent != null)
                    {
                        transform.parent = previousParent;
                        previousParent = null;
                    }

                    // isReturning stays true for 0.5 s. setHasReturned is invoked by name, and the
                    // delay outlasts the 0.4 s return tween.
                    GetComponent<CardInteractions>().isReturning = true;
                    Invoke("setHasReturned", 0.5f);
                    GetComponent<Card>().Shadow.GetComponent<Shadow>().Drop();

                    // A Boarding card triggers the boarding hint. Any other card says its drag
                    // hint, unless the balloon already holds the dice game's no-money text, which
                    // is then left in place.
                    if (GetComponent<Card>() is Boarding)
                        GameManager.instance.CurrentTurn.phase.TurningPlayer.sayBoardingHint();
                    else if (GameManager.instance.CurrentTurn.phase.TurningPlayer.speechBalloon.pendingText != DiceGame.playerHasNoMoney)
                        GameManager.instance.CurrentTurn.phase.TurningPlayer.say(GetComponent<Card>().getDragHint(), 0.5f);
                }
            }
            else
            {
                // Objects without CardInteractions, such as coins, only lower their child shadow.
                if (GetComponentInChildren<Shadow>() != null)
                    GetComponentInChildren<Shadow>().Drop();
            }

            iTween.EaseType easeType = iTween.EaseType.easeInOutExpo;
            // Eases back to the recorded local position and rotation over 0.4 s with no delay,
            // keeping the current scale.
            Tweener.TweenObjectToLocal(gameObject, startPosition, startRotation.eulerAngles, transform.localScale, easeType, easeType, easeType, 0.4f, 0f);

            if (isCoin)
            {
                // A returning coin is expected to be parented under a Wallet, which pulses to show
                // where it went back to.
                transform.parent.GetComponent<Wallet>().WalletPulse(true);
                SoundsManager.Instance.PlaySound(SoundsManager.SoundName.COIN_WALLET_OUT, 1f);
            }
            else
            {
                if (wasMoved)
                    SoundsManager.Instance.PlaySound(SoundsManager.SoundName.CARD_DOWN, 1f);
            }

            gameObject.GetComponent<Collider>().enabled = true;

            if (cardAura)
            {
                cardAura.GetComponent<CardParticles>().SetCardAura(false);
            }



            isDragged = false;
            canDragDrop = true;
            wasMoved = false;
        }
    }

    /// <summary>
    /// Called through Invoke by its string name, so renaming it would stop the isReturning flag
    /// from clearing.
    /// </summary>
    public void setHasReturned() {



        if (GetComponent<CardInteractions>() != null)

            GetComponent<CardInteractions>().isReturning = false;
    }

    protected virtual void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {


        // An iTween component on the object means an animation is still running, so no drag
        // starts.
        if (GetComponent<iTween>())
        {
            Debug.Log("iTween");
            return;
        }



        // While the dice game is active, only coins can be picked up.
        bool isDiceGameActive = GameManager.instance.SpecialCards.specialCardActive != null && GameManager.instance.SpecialCards.specialCardActive is DiceGame;
        bool thisIsCoin = GetComponent<Coin>() != null;

        //Specialcard is acitve..
        if (isDiceGameActive && !thisIsCoin)
        {
            return;
        }

        // While the phase waits for a special card, unowned cards cannot be picked up.
        if (GameManager.instance.CurrentTurn != null && GameManager.instance.CurrentTurn.phase != null && GameManager.instance.CurrentTurn.phase.waitingForSpecial && GetComponent<Card>() != null && GetComponent<Card>().owner == null)
        {
            return;
        }

        // While a special card is active, other unowned cards are locked, but the special card
        // itself can still be dragged.
        if (GameManager.instance.SpecialCards.specialCardActive != null && GetComponent<Card>() != null && GetComponent<Card>() != GameManager.instance.SpecialCards.specialCardActive && GetComponent<Card>().owner == null)
        {
            return;
        }


        Ray ray = GameManager.getInstance().CurrentCamera.ScreenPointToRay(fingerPos);
        RaycastHit hit;


        if (Physics.Raycast(ray, out hit))
        {
            GameObject go = hit.collider.gameObject;


            // A drag starts only when canDragDrop is true, and the hit must be either the object
            // itself or a FleetStack whose single card is this object.
            if (go.transform.Equals(gameObject.transform) // needs to touch the object itself 
                || (go.GetComponent<FleetStack>() != null  // or it needs to be a fleetstack
                    && go.GetComponent<FleetStack>().Cards.Count == 1 // with exactly one card (no "open" fleetstack)
                    && go.GetComponent<FleetStack>().Cards[0].transform == this.transform)) // and that card needs to be us
            {
                if (canDragDrop)
                {
                    // The hit object's rigidbody is made kinematic so physics does not move it
                    // while dragged.
                    if (go.rigidbody != null)
                        go.rigidbody.isKinematic = true;
                    isDragged = true;
                    startPosition = gameObject.transform.localPosition;
                    startRotation = gameObject.transform.localRotation;
                }
            }

        }


    }


    protected virtual void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        if (isDragged)
        {
            // Work done once per drag, on the first move: the shadow switches to its drag state
            // and a card moves under the main table, with its old parent saved.
            if (!wasMoved)
            {
                wasMoved = true;

                if (GetComponent<Card>() != null)
                {
                    GetComponent<Card>().Shadow.GetComponent<Shadow>().Drag();
                    if (transform.parent != GameManager.instance.MainTable.transform)
                    {
                        previousParent = transform.parent;
                        transform.parent = GameManager.instance.MainTable.transform;
                    }
                }
                else
                {
                    if (GetComponentInChildren<Shadow>() != null)
                        GetComponentInChildren<Shadow>().Drag();
                }
            }
			// Non-coin objects show the card aura, placed just below the object on every move.
			if(!isCoin){
            cardAura.SetCardAura(true);
                DragAura ();
            }


            // Only objects that are not CardDragNDrop are moved to the finger here, at depth
            // Dragged_Objects_Plane.
            if (!(this is CardDragNDrop)) //if it is not a card dragndrop, we are draggin coins around
            {
                Debug.Log("Is DragAndDrop " + GameManager.getInstance().CurrentCamera.name);
                Vector3 pos = GameManager.getInstance().CurrentCamera.ScreenToWorldPoint(new Vector3(fingerPos.x, fingerPos.y, Dragged_Objects_Plane));
                gameObject.transform.position = pos;
            }




            // The own collider is disabled during the raycast so the ray reports the handlers
            // underneath.
            gameObject.GetComponent<Collider>().enabled = false;

            List<DropHandler> currentlyOver = new List<DropHandler>();

            Ray ray = GameManager.getInstance().CurrentCamera.ScreenPointToRay(fingerPos);
            RaycastHit hit;


            if (Physics.Raycast(ray, out hit))
            {
                GameObject go = hit.collider.gameObject;

                foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
                {
                    if (script is DropHandler)
                    {
                        currentlyOver.Add((DropHandler)script);
                    }
                }

                // The handler set is compared with the previous move. Example: moving from handler
                // A onto B gives currentlyOver {B}, so B gets an enter and is added, and A gets an
                // exit and is removed. Exits are collected first and removed afterwards, because a
                // List cannot change while it is being enumerated. If the ray hits nothing, this
                // whole block is skipped and DragOver keeps its entries.
                foreach (DropHandler currentSelected in currentlyOver)
                {
                    if (!DragOver.Contains(currentSelected))
                    {
                        currentSelected.handleDragEnter(gameObject);
                        DragOver.Add(currentSelected);
                    }
                }

                List<DropHandler> dragExitSet = new List<DropHandler>();
                foreach (DropHandler dragOver in DragOver)
                {
                    if (!currentlyOver.Contains(dragOver))
                    {
                        dragOver.handleDragExit(gameObject);
                        dragExitSet.Add(dragOver);
                    }
                }
                foreach (DropHandler remove in dragExitSet)
                {
                    DragOver.Remove(remove);
                }

            }

            gameObject.GetComponent<Collider>().enabled = true;
        }
    }

    /// <summary>
    /// Handlers the dragged object is currently over, kept per instance between drag moves.
    /// </summary>
    private List<DropHandler> DragOver = new List<DropHandler>();


    /// <summary>
    /// Keeps the aura under the object: 0.05 units lower in world y, with the same rotation.
    /// </summary>
    public void DragAura(){

        if(this == null) return;
        if(cardAura == null) return;
        
        if ((cardAura.transform != null) && (transform != null)){
			cardAura.transform.position = transform.position - new Vector3( 0f, 0.05f, 0f);
			cardAura.transform.rotation = transform.rotation;
        }
    }

}





/// <summary>
/// Drop target for a coloured captain. Drops are forwarded to the owner's fleet, except BlackBeard
/// cards, which the captain can take itself.
/// </summary>
public class Captain : MonoBehaviour, DropHandler
{

    public CardColor color;
    public bool isBlackBeard = false;

    /// <summary>
    /// One material per CardColor, applied in init.
    /// </summary>
    public Material cptBluePrefab;
    public Material cptRedPrefab;
    public Material cptYellowPrefab;
    public Material cptGreenPrefab;
    public Material cptVioletPrefab;

    public Player owner;


    /// <summary>
    /// Mesh and material swapped onto an attached BlackBeard card in setBlackBeardSequence.
    /// </summary>
    public Mesh X2CoinMesh;
    public Material X2Material;

    public ParticleSystem Particles;

    /// <summary>
    /// Copies the colour and the BlackBeard flag into a new CaptainData.
    /// </summary>
    public CaptainData ToStruct()
    {
        return new CaptainData()
        {
            Color = color,
            IsBlackBeard = isBlackBeard,
        };
    }

    public void init(CardColor c)
    {
        this.color = c;

        // A colour without a case keeps the renderer's current material.
        switch (c)
        {
            case CardColor.Blue:
                this.renderer.material = this.cptBluePrefab;
                break;
            case CardColor.Red:
                this.renderer.material = this.cptRedPrefab;
                break;
            case CardColor.Yellow:
                this.renderer.material = this.cptYellowPrefab;
                break;
            case CardColor.Green:
                this.renderer.material = this.cptGreenPrefab;
                break;
            case CardColor.Violet:
                this.renderer.material = this.cptVioletPrefab;
                break;
            default:
                break;
        }

        this.GetComponent<CaptainInteractions>().canPreview = false;
    }

    public override string ToString()
    {
        return "Captain " + this.color + (isBlackBeard ? " [blackBeard!]" : string.Empty);
    }

    /// <summary>
    /// Builds, without running, the steps that attach a BlackBeard card. The rigidbody is removed
    /// so physics does not fight the tween, the card flies to the anchor, and it is then parented
    /// and flagged. Its shadow is destroyed, and it gets the X2 mesh and material and a 0.2×0.1×0.2
    /// box collider centred on it. isBlackBeard becomes true only when the parenting step runs.
    /// </summary>
    public ActionSequence setBlackBeardSequence(BlackBeard b)
    {

        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();

        SimpleAction soundPlay = new SimpleAction();
        soundPlay.action += () =>
        {
            SoundsManager.Instance.PlaySound(SoundsManager.SoundName.BLACKBEARD, 1f);
        };
        seq.Add(soundPlay);

        SimpleAction rigidbodyDestroy = new SimpleAction();
        rigidbodyDestroy.action += () =>
        {
            Destroy(b.GetComponent<Rigidbody>());
        };
        seq.Add(rigidbodyDestroy);

        seq.Add(new ObjectFlow(b.gameObject, getBlackBeardPosition(), iTween.EaseType.easeInOutExpo, 0.5f, 0));

        SimpleAction parenting = new SimpleAction();
        parenting.action += () =>
        {
            b.transform.parent = this.transform;
            this.isBlackBeard = true;
        };
        seq.Add(parenting);

        SimpleAction meshing = new SimpleAction();
        meshing.action += () =>
        {
            GameObject shadow = b.Shadow;
            b.Shadow = null;
            Destroy(shadow);

            b.GetComponent<MeshFilter>().mesh = X2CoinMesh;
            b.GetComponent<MeshRenderer>().material = X2Material;
            b.GetComponent<BoxCollider>().size = new Vector3(0.2f, 0.1f, 0.2f);
            b.GetComponent<BoxCollider>().center = Vector3.zero;

            if (Particles)
            {
                Particles.Play();
            }
        };
        seq.Add(meshing);

        return seq;
    }

    /// <summary>
    /// Creates a new anchor child placed at the captain, moved by (0.05, 0.05, -0.1) along the
    /// captain's own axes and turned 90° about y and 270° about z. The card flies to this anchor.
    /// </summary>
    private GameObject getBlackBeardPosition()
    {
        GameObject go = new GameObject();
        go.transform.parent = this.transform;
        go.transform.position = this.transform.position;
        go.transform.rotation = this.transform.rotation;
        go.transform.Translate(new Vector3(0.05f, 0.05f, -0.1f));
        go.transform.Rotate(0, 90, 270);
        return go;
    }

    /// <summary>
    /// True between handleDragEnter and handleDragExit. handleDrop also clears it.
    /// </summary>
    public bool hasDragOn { get; private set; }

    /// <summary>
    /// Non-card objects are refused. A BlackBeard card is processed by the current phase when its
    /// owner is this captain's owner, or when this captain belongs to the turning player. Every
    /// other card, including a BlackBeard that fails that check, goes to the owner's fleet.
    /// </summary>
    public bool handleDrop(GameObject g)
    {
        hasDragOn = false;
        if (g.GetComponent<Card>() == null)
        {
            return false;
        }

        Card card = g.GetComponent<Card>();

        if (card is BlackBeard)
        {
            if (card.owner == this.owner || GameManager.getInstance().CurrentTurn.phase.TurningPlayer == this.owner)
            {
                GameManager.getInstance().CurrentTurn.phase.processDrop(card, this);
                return true;
            }
        }

        return this.owner.Fleet.handleDrop(g);
    }

    /// <summary>
    /// Explicit DropHandler member that returns the component's GameObject.
    /// </summary>
    GameObject DropHandler.gameObject
    {
        get
        {
            return gameObject;
        }
    }
    /// <summary>
    /// Opens the owner's fleet stacks of this captain's colour that are not already being dragged
    /// over.
    /// </summary>
    public void handleDragEnter(GameObject g)
    {
        foreach (FleetStack fs in owner.Fleet.ShipStacks)
        {
            if (fs.Color == color && !fs.hasDragOn)
            {
                fs.checkAndOpen(g);
            }
        }
        hasDragOn = true;
    }

    /// <summary>
    /// The exit is passed on only when the fleet itself is not under the drag, so moving from the
    /// captain onto the fleet does not close the stacks the captain opened.
    /// </summary>
    public void handleDragExit(GameObject g)
    {
        hasDragOn = false;
        if (!owner.Fleet.hasDragOn)
        {
            owner.Fleet.handleDragExit(g);
        }
    }
}

/// <summary>
/// Plain snapshot of a captain's colour and BlackBeard flag, filled by Captain.ToStruct.
/// </summary>
public class CaptainData
{
    public CardColor Color;

    public bool IsBlackBeard;
}
