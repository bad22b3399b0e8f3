/*
 * Fans out a fleet's stacked cards into a row when the stack is tapped, and slides them back when
 * the player presses anywhere else. SlideOpen shrinks card size and spacing until the row fits the
 * panel (CalculateCardsValues), lays out target slots around the fleet centre
 * (CalculateCardsPlaces), snapshots the current transforms and sets isAnimation, so Update drives
 * MoveToPosition each frame until the cards land. SlideClose runs the same animation back to the
 * saved start slots. The static fields are shared by every stack, so one stack's taps can see
 * whether any other stack is open or still moving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PiratesNamespace;

public class FleetStackInteractions : MonoBehaviour
{
    public static bool isFleetPreviewEnabled = true;
    /// <summary>
    /// isAnyFleetStackOpen is set by SlideOpen and cleared by SlideClose on any stack; a
    /// single-card tap toggles its card preview only while it is false.
    /// </summary>
    public static bool isAnyFleetStackOpen = false;
    /// <summary>
    /// canTap is checked first by both the tap and finger-down handlers of every stack, and either
    /// handler returns at once when it is false.
    /// </summary>
    public static bool canTap = true;
    /// <summary>
    /// Counts stacks whose cards are mid-animation: setCurrentPositions raises it once when a stack
    /// leaves position and MoveToPosition lowers it when that animation ends; single-card previews
    /// wait for zero.
    /// </summary>
    public static int stacksNotInPositionNumber = 0;
	public bool canPreview = true;
	public FleetStack Stack;
    public bool isCalculatedPosition;
    public bool isFleetPreviewActivated;
    public bool isInPosition = true;
    public bool isAnimation;
    /// <summary>
    /// additionalHeight and stackOffset become the local z and y of every opened slot;
    /// CalculateCardsPlaces overwrites stackOffset with 0.3 or 0.4 depending on the layout axis,
    /// and xOffset is added to each slot's world x.
    /// </summary>
    public float additionalHeight = -0.8f;
    public float stackOffset=0.5f;
    public float CardSpace = 0.02f;
    public float xOffset = -0.5f;
    /// <summary>
    /// Each pass of CalculateCardsValues multiplies the gap by 1 − sizePenalty² × zmienna.
    /// </summary>
    public float zmienna = 150f;
    public Transform CoverPlane;
    public bool wasCardPreview;
    int fleetOwner;
    float cardSizeX;
    /// <summary>
    /// Set by SlideOpen before CalculateCardsValues reads it.
    /// </summary>
    float stackCount;
    float animDuration = 0.5f;
    float sizePenalty; //Zmniejszenie rozmiaru karty
    float suggestedCardSpace; //Zmniejszenie odległości między kartami
    /// <summary>
    /// Per-card snapshots, index-aligned with StartingCards: StartPositions and EndPositions come
    /// from CalculateCardsPlaces, CurrentPositions from setCurrentPositions, and TargetPositions
    /// holds whichever end the running animation heads to.
    /// </summary>
    List<myTransform> StartPositions = new List<myTransform>();
    List<myTransform> EndPositions = new List<myTransform>();
    List<myTransform> TargetPositions = new List<myTransform>();
    List<myTransform> CurrentPositions = new List<myTransform>();
    List<Card> StartingCards = new List<Card>();
    float PanelSize;
    /// <summary>
    /// Animation progress, rising from 0 by Time.deltaTime / animDuration each frame.
    /// </summary>
    float step;
    Vector3 startScale;
    Vector3 endScale;
    Vector3 targetScale;
    Vector3 currentScale;
    Vector3 panelCentralPoint;
    ChangeColour coverColor;
    Card currentCard;

	void Start ()
	{
	    isFleetPreviewActivated = false;
		// fleetOwner must be read before CalculatePanelSize, which picks the panel length from it.
		fleetOwner = gameObject.GetComponent<FleetStack>().fleet.owner.id;
		CalculatePanelSize();
        Stack = gameObject.GetComponent<FleetStack>();
		// CoverPlane is found as a direct child named "CoverPlane" of the fleet object; SlideOpen
		// and SlideClose call ChangeAlpha on its ChangeColour component.
		CoverPlane = Stack.fleet.gameObject.transform.FindChild("CoverPlane");
	    coverColor = CoverPlane.GetComponent<ChangeColour>();
	}
	void Update ()
	{
		if (isAnimation)
		{
			MoveToPosition();
		}
	}

	/// <summary>
	/// s = Lerp(step, 1, step) equals step + (1 − step) × step while step is within 0..1: at step
	/// 0.5 positions are 75% of the way while scale, driven by step directly, is at 50%. Mathf.Lerp
	/// and Vector3.Lerp clamp their parameter, so a step past 1 on the last frame lands exactly on
	/// the target.
	/// </summary>
	void MoveToPosition()
	{
		step += Time.deltaTime/animDuration;
        float s = Mathf.Lerp(step, 1, step);
		int i = 0;
		foreach (Card c in StartingCards)
		{
			if (c != null && c.gameObject != null)
			{
				// World position is set first, then local y and z are overwritten with
				// interpolated local values, so only the local x that results from the world
				// assignment is kept.
				c.gameObject.transform.position = Vector3.Lerp(CurrentPositions[i].position, TargetPositions[i].position, s);
				var localPos = c.gameObject.transform.localPosition;
                localPos = new Vector3(localPos.x, Mathf.Lerp(CurrentPositions[i].localPosition.y, TargetPositions[i].localPosition.y, s),
                    Mathf.Lerp(CurrentPositions[i].localPosition.z, TargetPositions[i].localPosition.z, s));
				c.gameObject.transform.localPosition = localPos;
				c.gameObject.transform.localScale = Vector3.Lerp(currentScale, targetScale, step);
			}
			// i advances even for destroyed cards so it stays aligned with CurrentPositions, which
			// holds a placeholder entry for each of them.
			i++;
		}
	    // Once step passes 1 the cards are snapped onto their targets, and the colliders that
	    // setCurrentPositions turned off for the move are turned back on.
	    if (step > 1)
		{
            isAnimation = false;
			step = 0;
            // isInPosition ensures each stack is subtracted from the shared counter only once.
            if (!isInPosition)
            {
                isInPosition = true;
                stacksNotInPositionNumber--;
            }
            i = 0;
            foreach (Card c in StartingCards)
            {
                if (c != null && c.gameObject != null)
                {
                    c.gameObject.transform.localScale = targetScale;
                    c.GetComponent<BoxCollider>().enabled = true;
                    c.gameObject.transform.position = TargetPositions[i].position;
                    var localPos = c.gameObject.transform.localPosition;
                    c.gameObject.transform.localPosition = new Vector3(localPos.x, TargetPositions[i].localPosition.y, TargetPositions[i].localPosition.z);
                }
                i++;
            }
		}
	}
    /// <summary>
    /// The panel length is a fixed distance along one axis: 1.8 for owners 0 and 2, whose cards are
    /// laid along x, and 1.4 for other owners, whose cards are laid along z. h is only logged.
    /// </summary>
    void CalculatePanelSize()
	{
        Vector3 one;
        Vector3 two;
        float h;
	    if (fleetOwner == 0 || fleetOwner == 2)
		{
			//panel size - gora / dol
			one = new Vector3(-1.1f, 0, 0);
			two = new Vector3(0.7f, 0, 0);
			PanelSize = Vector2.Distance(one, two);
			
			//Space between panels
			h = Screen.height/10f;
		}
		else
		{
			//panel size - prawa / lewa
			one = new Vector3(1.65f, 0, 0);
			two = new Vector3(0.25f, 0, 0);
			PanelSize = Vector3.Distance(one, two);
		
			//Space between panels
			h = Screen.width/10f;
		}
		Debug.Log("P1: "+PanelSize);
		Debug.Log("P2: "+h);
	}

    /// <summary>
    /// Repeatedly shrinks cards and gaps until the row fits PanelSize. Each pass sums every card's
    /// rendered width reduced by sizePenalty, adds stackCount + 1 gaps, then raises sizePenalty by
    /// 0.01, also after the pass that fits. Example: three cards 0.7 wide, gaps 0.02, panel 1.8:
    /// 2.18 at penalty 0; the first fit is at 0.19 (1.701 + 0.08 = 1.781), leaving sizePenalty at
    /// about 0.20 for CalculateCardsPlaces.
    /// </summary>
    public void CalculateCardsValues()
	{
		float combineLength=0f, cardLength = 0f, cardSpaceLength=0f, CombineLengthWithSpace = 0;
		sizePenalty = 0f;
        CombineLengthWithSpace = float.PositiveInfinity;
        suggestedCardSpace = CardSpace;
		while (CombineLengthWithSpace > PanelSize) {
			cardSpaceLength = 0f;
			combineLength = 0f;
			// On the first pass sizePenalty is 0, so the gap starts at CardSpace unchanged.
			suggestedCardSpace = suggestedCardSpace - (suggestedCardSpace*sizePenalty*sizePenalty*zmienna); //Zmniejszanie progresywne przestrzeni
			if(suggestedCardSpace < 0.02f){ //Tak aby nie była mniejsza niż 0.02
				suggestedCardSpace = 0.02f;
			}
			foreach (Card card in StartingCards)
			{
				// Width is measured along the same axis the cards are laid along: x for owners 0
				// and 2, z otherwise.
				if (!isOwnerIdOdd()) {
					cardLength = card.gameObject.renderer.bounds.size.x;
				} else {
					cardLength = card.gameObject.renderer.bounds.size.z;
				}
				combineLength = combineLength + cardLength - (cardLength*sizePenalty);
			}
			// stackCount + 1 gaps are counted: three cards give 4 × suggestedCardSpace.
			for (int i = 0; i < stackCount+1; i++) {
				cardSpaceLength = cardSpaceLength + suggestedCardSpace;
			}
            CombineLengthWithSpace = combineLength + cardSpaceLength;
			sizePenalty = sizePenalty + 0.01f;
		}
	}

	/// <summary>
	/// Saves each live card's current transform as its start slot and computes an evenly spaced end
	/// slot centred on FleetCenter. It needs CalculateCardsValues first for sizePenalty and
	/// suggestedCardSpace, and at least one card, because StartingCards[0] supplies the width.
	/// </summary>
	public void CalculateCardsPlaces()
	{
		panelCentralPoint = Stack.fleet.FleetCenter.transform.position;
		StartPositions.Clear(); //Pozycje wejściowe
		EndPositions.Clear(); //Pozycje docelowe

		// myTransform is a struct, so each Add stores a separate copy even though start and curr
		// are reused for every card.
		myTransform curr= new myTransform();
		myTransform start= new myTransform();

		foreach (Card card in StartingCards)
		{
			if (card != null && card.gameObject != null)
			{
				start.SetParameters(card.gameObject.transform);
				StartPositions.Add(start);

				curr.SetParameters(card.gameObject.transform);
				EndPositions.Add (curr);
			}
		}

		int startCount = EndPositions.Count;
        float startingPoint;

		if (!isOwnerIdOdd()) {
			cardSizeX = StartingCards[0].gameObject.renderer.bounds.size.x;
			startingPoint = panelCentralPoint.x;
			stackOffset = 0.3f;
		}
		else {
			cardSizeX = StartingCards[0].gameObject.renderer.bounds.size.z;
			startingPoint = panelCentralPoint.z;
			stackOffset = 0.4f;
		}
		cardSizeX = cardSizeX - (cardSizeX*sizePenalty);

		// The closed scale comes from the first card; the open scale shrinks it by sizePenalty,
		// e.g. 0.2 gives 80% of startScale.
		startScale = Stack.Cards[0].gameObject.transform.localScale;
		endScale = startScale - (startScale * sizePenalty);

        // Centres the row. Four cards 0.5 wide with 0.02 gaps: the even case starts at centre −
        // (0.01 + 0.25 + 1 × 0.52) = centre − 0.78, giving −0.78, −0.26, 0.26, 0.78. Three cards:
        // the odd case starts at centre − 0.52, giving −0.52, 0, 0.52.
        if (EndPositions.Count % 2 ==0)
        {
			startingPoint = startingPoint - (0.5f * suggestedCardSpace + 0.5f * cardSizeX + (startCount/2 - 1)*(cardSizeX + suggestedCardSpace));
		} else 
		{
			startingPoint = startingPoint - (startCount/2)*(cardSizeX + suggestedCardSpace);
		}

        for (int i = 0; i < EndPositions.Count; i++)
        {
            // end is a copy of the list entry, so the changes only take effect once it is written
            // back into EndPositions[i].
            myTransform end = EndPositions[i];
			if (!isOwnerIdOdd()) {
				end.position = new Vector3(startingPoint + (suggestedCardSpace + cardSizeX) * i, end.position.y, end.position.z);
			} else {
				end.position = new Vector3(end.position.x, end.position.y, startingPoint + (suggestedCardSpace + cardSizeX) * i);
			}
            end.localPosition.y = stackOffset;
            end.localPosition.z = additionalHeight;
            end.position.x += xOffset;
            EndPositions[i] = end;
        }
    }

    /// <summary>
    /// Opens only when the stack has more than one card and is not already open. At rest, the card
    /// list and slots are recomputed; if a close is still animating, the previous EndPositions are
    /// reused, and setCurrentPositions starts the new move from wherever the cards are now and
    /// flips isFleetPreviewActivated to true.
    /// </summary>
    public void SlideOpen()
    {
		stackCount = Stack.Cards.Count;
		if (!isCalculatedPosition && stackCount > 1 && !isFleetPreviewActivated)
        {
			if (isInPosition)
			{
				StartingCards.Clear();
                foreach (Card card in Stack.Cards)
                {
                    StartingCards.Add(card);
                    card.liftShadowUp = true;
                }
				CalculateCardsValues();
				CalculateCardsPlaces();
			}

            CopyList(EndPositions, TargetPositions);
			setCurrentPositions();
            targetScale = endScale;
            SetCardsPreviewEnabled(true);
            coverColor.ChangeAlpha(0.6f, 0.3f);
            isAnyFleetStackOpen = true;
        }	
    }
    /// <summary>
    /// Rebuilds StartingCards from the stack's current cards, snapshots where they are and sends
    /// each back to its saved StartPositions entry at startScale. setCurrentPositions must run
    /// before the padding loop below, which reads CurrentPositions.
    /// </summary>
    public void SlideClose()
    {
        if (isFleetPreviewActivated)
        {
            Debug.Log("SLIDE CLOSE");
            coverColor.ChangeAlpha(0, 0);
            SetCardsPreviewEnabled(false);
            targetScale = startScale;
            StartingCards.Clear();
            foreach (Card card in Stack.Cards)
            {
                StartingCards.Add(card);
                card.liftShadowUp = false;
            }
            setCurrentPositions();
            CopyList(StartPositions, TargetPositions);
            // A card added while the preview was open stays in the slot the stack gave it.
            for (int i = TargetPositions.Count; i < CurrentPositions.Count; i++)
                TargetPositions.Add(CurrentPositions[i]);
            isAnyFleetStackOpen = false;
        }
    }
    /// <summary>
    /// The isFleetPreviewActivated check runs when the sequence plays, not when it is built; only
    /// then are a wait of animDuration and the SlideClose call added through AddAsNext.
    /// </summary>
    public ActionSequence SlideCloseSequence()
    {
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
        var action = new SimpleAction();
        action.action += () =>
        {
            if (isFleetPreviewActivated)
            {
                    seq.AddAsNext(new WaitAction(animDuration));
                    SimpleAction slideClose = new SimpleAction();
                    slideClose.action += () =>
                    {
                        Debug.Log("SlideCloseSequence");
                        SlideClose();
                    };
                    seq.AddAsNext(slideClose);
            }            
        };
        seq.Add(action);
        return seq;
    }
    /// <summary>
    /// Same deferred pattern as SlideCloseSequence, but it adds SlideOpen when the stack is closed
    /// at play time.
    /// </summary>
    public ActionSequence SlideOpenSequence()
    {
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
        var action = new SimpleAction();
        action.action += () =>
        {
            if (!isFleetPreviewActivated)
            {
                seq.AddAsNext(new WaitAction(animDuration));
                SimpleAction slideOpen = new SimpleAction();
                slideOpen.action += () =>
                {
                    SlideOpen();
                };
                seq.AddAsNext(slideOpen);
            }
        };
        seq.Add(action);
        return seq;
    }

    /// <summary>
    /// Checks against StartingCards, the cards captured at the last open or close, not against
    /// Stack.Cards.
    /// </summary>
    public bool isStackCard(Transform trans)
    {
        foreach (Card card in StartingCards)
        {
            if (card != null && card.gameObject.transform.Equals(trans))
            {
                return true;
            }
        }
        return false;
    }

    public ActionSequence ExposePlayableCardSequence(Card c)
    {
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
        var action = new SimpleAction();
        action.action += () =>
        {
            ExposePlayableCard(c);
        };
        seq.Add(action);
        seq.Add(new WaitAction(animDuration));
        return seq;
    }
    /// <summary>
    /// Returns false and does nothing unless c is in Stack.Cards. Otherwise it stores c in
    /// currentCard for HideExposedCard and plays its own sequence: SlideOpenSequence, then
    /// ActivateHint on the card. The return value reports membership only and does not wait for
    /// that sequence.
    /// </summary>
    public bool ExposePlayableCard(Card c)
    {
        bool isInStack = false;

        foreach(Card cc in Stack.Cards)
        {
            if (c == cc) 
            { 
                isInStack = true; 
                break; 
            }
        }

        if (isInStack)
        {
            Debug.Log("ExposePlayableCard");
            currentCard = c;

			ActionSequence aShowHint = GameManager.getInstance().Builder.buildActionSequence();
		    aShowHint.Add(SlideOpenSequence());
		    SimpleAction activateHint = new SimpleAction();
            activateHint.action += () =>
            {
                c.GetComponent<CardInteractions>().ActivateHint();
            };
            aShowHint.Add(activateHint);
            aShowHint.Play();
        }

        return isInStack;
    }
    public ActionSequence HideExposedCardSequence()
    {
        // currentCard is checked when the sequence is built; with none, an empty sequence is
        // returned.
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
        if (currentCard != null)
        {
            var action = new SimpleAction();
            action.action += () =>
            {
                HideExposedCard();
            };
            seq.Add(action);
            seq.Add(new WaitAction(animDuration));
        }
        return seq;
    }
    /// <summary>
    /// Needs currentCard set by ExposePlayableCard; it is not cleared here, so later calls act on
    /// the same card.
    /// </summary>
    public void HideExposedCard()
    {
        CardInteractions cardInt = currentCard.GetComponent<CardInteractions>();
        cardInt.DeactivateHint();
        SlideClose();
    }
    /// <summary>
    /// Starts an animation from the cards' present transforms. Destroyed cards get a default
    /// placeholder so indexes keep matching StartingCards, the start scale comes from the first
    /// live card, colliders stay off until MoveToPosition finishes, and isFleetPreviewActivated is
    /// flipped, so each call toggles the open/closed state.
    /// </summary>
    void setCurrentPositions()
    {
        CurrentPositions.Clear();
        foreach (Card card in StartingCards)
		{
			if (card != null && card.gameObject != null)
			{
    			myTransform curr = new myTransform();
                curr.SetParameters(card.gameObject.transform);
    			CurrentPositions.Add(curr);
			}
			else
			{
				Debug.Log("REMOVE FIX");
				CurrentPositions.Add(new myTransform());
			}
		}
        foreach (Card card in StartingCards)
		{
			if (card != null && card.gameObject != null)
			{
                currentScale = card.gameObject.transform.localScale;
    			break;
			}
		}
        step = 0;
        if (isInPosition)
        {
            isInPosition = false;
            stacksNotInPositionNumber++;
        }
        isAnimation = true;
        isFleetPreviewActivated = !isFleetPreviewActivated;
        foreach (Card card in StartingCards)
        {
            if (card != null && card.gameObject != null)
            {
                card.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Replaces the contents of toL; the entries are structs, so editing one list leaves the other
    /// unchanged.
    /// </summary>
    void CopyList(List<myTransform> fromL, List<myTransform> toL)
    {
        toL.Clear();
        foreach (myTransform trans in fromL)
        {
            toL.Add(trans);
        }
    }
    void SetCardsPreviewEnabled(bool isEnabled)
    {
        foreach (Card card in StartingCards)
        {
            if (card != null)
            {
                CardInteractions cardInt = card.GetComponent<CardInteractions>();
                // The Unity object bool conversion skips cards that have no CardInteractions
                // component.
                if (cardInt)
                {
                    cardInt.canPreview = isEnabled;
                }
            }
        }
    }

    /// <summary>
    /// Returns false only for owner ids 0 and 2, which selects the x axis for layout; every other
    /// id gives true and the z axis.
    /// </summary>
    bool isOwnerIdOdd()
    {
        int id = Stack.fleet.owner.id;
        if (id == 0 || id == 2) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// FingerGestures.OnTap fires for taps anywhere, so this handler acts only when the ray hits
    /// this stack's own object. A stack of several cards opens unless wasCardPreview is set; a
    /// single card toggles its own preview only while no stack is open and none is still moving.
    /// </summary>
    void FingerGestures_OnTap(Vector2 fingerPos)
    {
        if (!canTap)
        {
            return;
        }

        if (GameManager.instance.CurrentTurn.phase.TurningPlayer.isCpu)
        {
            return;
        }

        Ray ray = GameManager.getInstance().CurrentCamera.ScreenPointToRay(fingerPos);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            GameObject go = hit.collider.gameObject;
            // A lone SpecialCard whose hint animation has started but not ended ignores taps on
            // the stack.
            if (this.transform.Equals(go.transform) && Stack.Cards.Count == 1 && Stack.Cards[0] is SpecialCard)
            {
                if(Stack.Cards[0].GetComponent<CardInteractions>().isHintAnimation
                    && !Stack.Cards[0].GetComponent<CardInteractions>().isHintAnimationEnd)
                {
                    return;
                }
            }
		    if (isFleetPreviewEnabled && canPreview && !GameManager.instance.isPause && go.transform == transform)
            {
                if (CardInteractions.TapStartedWithResume) { return; }
                if (Stack.Count > 1)
                {
                    if (!wasCardPreview)
					{
                        SlideOpen();
					}
                }
                else
                {
					if (Stack.Cards.Count == 0)
					{
						return;
					}
					// Taps are ignored while any card in the stack already has its preview active.
					foreach(Card card in Stack.Cards)
					{
						if (card.GetComponent<CardInteractions>().isPreviewActivated)
						{
							return;
						}
					}
                    var cardInteractions = Stack.Cards[0].GetComponent<CardInteractions>();
                    if (!isAnyFleetStackOpen && stacksNotInPositionNumber == 0)
                    {
                        if (cardInteractions.isPreviewActivated)
                        {
                            cardInteractions.DeactivatePreview();
                        }
                        else
                        {
                            cardInteractions.ActivatePreview();
                        }
                    }
                }
            }
        }
    }
    void FingerGestures_OnFingerMove(int fingerIndex, Vector2 fingerPos)
    {
    }
    void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
    }
    /// <summary>
    /// Pressing anything other than an opened card closes the stack, unless the popup is showing or
    /// a SpecialCard in the stack is playing its hint or has more than one playable handler.
    /// Pressing a card clears wasCardPreview; a ray that hits nothing changes nothing.
    /// </summary>
    void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        if (!canTap)
        {  
            return;
        }

        if (GameManager.instance.CurrentTurn.phase.TurningPlayer.isCpu)
        {
            return;
        }

        Ray ray = GameManager.getInstance().CurrentCamera.ScreenPointToRay(fingerPos);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            GameObject go = hit.collider.gameObject;
            if (isFleetPreviewEnabled && canPreview && !GameManager.instance.isPause)
            {
                if (!isStackCard(go.transform) && !GameManager.instance.PopUp.activeSelf)
                {
                    foreach (Card c in GetComponent<FleetStack>().Cards)
                    {
                        if (c is SpecialCard)
                        {
                            if (c.GetComponent<CardInteractions>().isHintAnimation || (c as SpecialCard).playableHandlers(c.owner).Count > 1)
                            {
                                return;
                            }
                        }
                    }
                    SlideClose();
                }
                else
                {
                    wasCardPreview = false;
                }
            }
        }
    }
    void FingerGestures_OnDragBegin(Vector2 fingerPos, Vector2 startPos)
    {
    }
    void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
    }
    void FingerGestures_OnDragEnd(Vector2 fingerPos)
    {
    }

    /// <summary>
    /// The FingerGestures events are static, so the handlers are removed again in OnDisable;
    /// otherwise a disabled or destroyed stack would still receive input.
    /// </summary>
    private void OnEnable()
    {
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
        FingerGestures.OnDragBegin += FingerGestures_OnDragBegin;
        FingerGestures.OnDragMove += FingerGestures_OnDragMove;
        FingerGestures.OnDragEnd += FingerGestures_OnDragEnd;
        FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
        FingerGestures.OnTap += FingerGestures_OnTap;
    }
    private void OnDisable()
    {
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
        FingerGestures.OnDragBegin -= FingerGestures_OnDragBegin;
        FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
        FingerGestures.OnDragEnd -= FingerGestures_OnDragEnd;
        FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
        FingerGestures.OnTap -= FingerGestures_OnTap;
    }

    /// <summary>
    /// Value-type snapshot of a card's transform, filled by SetParameters.
    /// </summary>
    struct myTransform
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
        public Vector3 localPosition;
        public void SetParameters(Transform trans)
        {
            position = trans.position;
            rotation = trans.rotation;
            scale = trans.localScale;
            localPosition = trans.localPosition;
        }
    }
}
