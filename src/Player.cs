/*
 * Holds one player's seat: score, money and card lists are forwarded to Controller and Fleet, and
 * most methods return an ActionSequence that animates and applies money transfers, card gains and
 * losses, wallet show/hide and speech balloons. Almost all state changes sit inside SimpleAction
 * delegates, so they run and read values such as Money when the sequence plays, not when it is
 * built. Card transfers add the previous owner's loose*Sequence and a reorder of every player's
 * fleet stacks. Once InitAI attaches an AI component, the ICPUPlayer callbacks forward game events
 * to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PiratesNamespace;
using PiratesNamespace.AI;

public class Player : MonoBehaviour, ICPUPlayer, IComparable, MoneyHolder
{
	//dummy var to handle apply of momentos before all players initialized
	public int id = 0;
	
	//Player's sequnetial id
	public int sequentialId;
	
	//Player base controller holds lables of his points and score on dice shake 
	//as well as pivot for coins, chips of ship/barges describing his points
	public Controller Controller;
	
	//Real wallet, with coins he has, in it
	public Wallet Wallet;
	/// <summary>
	/// Mirror of Money, rewritten after every money change in this class; showWalletAction passes
	/// it to MoneySnap as the amount to snap coins for.
	/// </summary>
	public int ActualAmount;
	
	//Player's fleet of Cards
	public Fleet Fleet;

	//Tell if player is a cpu bot
	public bool isCpu;
	 
	//wallet lable that is showed under his portrait describing his amount of player money (points are shows on all players in ship/barge chips)
	public int CurrentBid;
	
	//Enlighter handler
	public ChangeColour Enlighter;
	
	//On dice shake pad the label to show amount of player
	public UILabel DiceShakeScore;

	//Dice shake pad button to roll
	public UIButton DiceShakeButton;
	
	//Player's porttrait obj holds; portrait, name on pps
	public GameObject Portrait;
	
	//ChatBubble obj holds balloon sprite, label
	public SpeechBalloon speechBalloon;
	
	/// <summary>
	/// Guards showWalletAction and hideWalletAction so each builds its steps only when the wallet
	/// is in the other state; it is set inside those sequences, so it flips when they play, not
	/// when they are built.
	/// </summary>
	public bool isWalletVisible = false;
	
	/// <summary>
	/// Created only by InitAI for a CPU level; OnPlayerChanged, OnPhaseChanged, OnBid(Player) and
	/// OnMomentoEnlightened call it directly, so they need InitAI to have run with a CPU level
	/// first.
	/// </summary>
	private AI ai = null;
	
	/// <summary>
	/// Points and Money both live on Controller; money transfers change both by the same amount,
	/// while card gains and losses change only Points.
	/// </summary>
	public int Points
	{
		get {
			return Controller.Points;
		}
		set {
			Controller.Points = value;
		}
	}
	
	public int Money
	{
		get {
			return Controller.Money;
		}
		set {
			Controller.Money = value;
		}
	}
	
	public GameObject MoneyPivot
	{
		get {
			return Controller.MoneyPivot;
		}
		set {
			Controller.MoneyPivot = value;
		}
	}
	
	/// <summary>
	/// The setter replaces the Fleet's list reference rather than copying items into it.
	/// </summary>
	public List<Ship> Ships
	{
		get {
			return Fleet.Ships;
		}
		set {
			Fleet.Ships = value;
		}
	}
	
	public List<Captain> Captains
	{
		get {
			return Fleet.Captains;
		}
		set {
			Fleet.Captains = value;
		}
	}
	
	public List<Barge> Barges
	{
		get {
			return Fleet.Barges;
		}
		set {
			Fleet.Barges = value;
		}
	}
	
	//SpecialCardsHand
	public List<SpecialCard> Hand
	{
		get {
			return Fleet.Hand;
		}
		set {
			Fleet.Hand = value;
		}
	}
	
	//Waiting cards hand
	public List<SpecialCard> WaitingCards
	{
		get {
			return Fleet.WaitingCards;
		}
		set {
			Fleet.WaitingCards = value;
		}
	}
	
	/// <summary>
	/// Besides storing the id, which later indexes MoneySnap.instance.coins and is sent to other
	/// players' AI, this turns on every UISprite and UILabel under the Controller so the player's
	/// labels and chips appear.
	/// </summary>
	public void initialize(int id)
	{
		this.id = id;
		
		foreach (UISprite sprite in Controller.GetComponentsInChildren<UISprite>()) {
			sprite.enabled = true;
		}
		foreach (UILabel lbl in Controller.GetComponentsInChildren<UILabel>()) {
			lbl.enabled = true;
		}
	}
	
	/// <summary>
	/// Builds the same one-step sequence as saySequence and plays it at once.
	/// </summary>
	public void say(string text, float delay = 5f)
	{
		saySequence(text, delay).Play();
	}
	
	//once a Balloon messege shown, for each hint seq calls and it never will show (hint seq generates 10-15 times)
	//we need to show hint, ones (belonging hints, not in the pending stage )
	public void sayCurrentHint()
	{
		// if there are no text to ber displayed - return prevelent speech baloon
		if (string.Empty.Equals( speechBalloon.pendingText)){
			// With no pending text nothing is shown and no flags change.
			return;
		}
		
		//show hint only ones,
		if (speechBalloon.needToShowHint){ // <---- if there is scheduled hint
			//if hint was shown already and user hovers over missed platform - kill balloon
			if(speechBalloon.hintShown){ // first call will never reach this condition FALSE
				speechBalloon.FadeOut(); //it will die, but by second it will become pendingText and show on hover
			}
			else{
				// CancelInvoke stops every pending Invoke on the balloon, including a delayed
				// FadeInIfNeeded from saySequence, so it cannot fade in again after this explicit
				// show.
				speechBalloon.CancelInvoke();
			}
		}
		else{speechBalloon.needToShowHint = true;}
		
		// Shows the existing pendingText right away with hint mode true; sayBoardingHint passes
		// false.
		speechBalloon.FadeIn( true ); // speech baloon - HINT MODE
		
	}	
	
	//once a Balloon messege shown, for each hint seq calls and it never will show (hint seq generates 10-15 times)
	//we need to show hint, ones (belonging hints, not in the pending stage )	
	public void sayBoardingHint()
	{
		// Update pending text to have new cards' color.
		speechBalloon.setPendingTextForBoarding( Fleet.getColors() );

		//show hint only ones,
		if (speechBalloon.needToShowHint){ // <---- if there is scheduled hint
			//if hint was shown already and user hovers over missed platform - kill balloon
			if(speechBalloon.hintShown){ // first call will never reach this condition FALSE
				speechBalloon.FadeOut(); //it will die, but by second it will become pendingText and show on hover
			}
			else{
				speechBalloon.CancelInvoke();
			}
		}
		else{
			speechBalloon.needToShowHint = true;
		}
		
		// Unlike sayCurrentHint there is no empty-text check; pendingText is first rebuilt from
		// Fleet.getColors() and then shown with FadeIn(false).
		speechBalloon.FadeIn( false ); // speech baloon - HINT MODE
	}

	/// <summary>
	/// Returns a one-step sequence; when it plays it stores text as pendingText, clears an earlier
	/// balloon the same way the hint methods do, and schedules FadeInIfNeeded after delay seconds,
	/// 5 by default. Building it without playing changes nothing.
	/// </summary>
	public ActionSequence saySequence(string text, float delay = 5f)
	{
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		SimpleAction action = new SimpleAction();
		action.action += delegate {
			speechBalloon.pendingText = text;
			if (speechBalloon.needToShowHint)
			{
				if (speechBalloon.hintShown) {
					speechBalloon.FadeOut();
				} else {
					speechBalloon.CancelInvoke();
				}
			} else {
				speechBalloon.needToShowHint = true;
			}
			// Unity's Invoke finds the method by its name string, so renaming FadeInIfNeeded on
			// SpeechBalloon stops this call without a compile error.
			speechBalloon.Invoke("FadeInIfNeeded", delay);
		};
		seq.Add(action);
		return seq;
	}

	/// <summary>
	/// Only clears the flag; an Invoke already scheduled on the balloon is left running.
	/// </summary>
	public void dontSay()
	{
		speechBalloon.needToShowHint = false;
	}
	
	/// <summary>
	/// Empty body, so calling it has no effect.
	/// </summary>
	public void dontSayAndSayNext()
	{
		
		// nothing to do dude
	}

	/// <summary>
	/// Two steps: a tween that flies coins from the source's MoneyPivot to this Controller, then a
	/// step that adds amount to both Points and Money and refreshes ActualAmount and the Wallet.
	/// The source's balance is not changed here; payPlayerSequence deducts from the payer before
	/// queueing this.
	/// </summary>
	public ActionSequence giveMoneySequence(MoneyHolder from, int amount)
	{
		//adding flow money action to sequence
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		ITweenAction action = new ITweenAction();
		
		action.action += delegate() {
			MoneyFlowTween flow = MoneyFlowTween.instance;
			flow.parentSequence = seq;
			// Midpoint of the two positions raised 0.3 on y; a source at (0,0,0) and a controller
			// at (2,0,0) give (1,0.3,0), passed to SendMoney as the centre point.
			Vector3 center = (from.MoneyPivot.transform.position + this.Controller.gameObject.transform.position) / 2 + new Vector3(0, 0.3f, 0);
			Transform from_transform = from.MoneyPivot.transform;
			from_transform.position -= new Vector3(0, 0, 0);
			flow.SendMoney(from_transform, this.Controller.gameObject.transform, center, amount, false, true, true);
		};
		seq.Add(action);
		
		SimpleAction addMoneyA = new SimpleAction();
		addMoneyA.action += delegate() {
			Points += amount;
			Money += amount;
			ActualAmount = Money;
			Wallet.refresh(Money);
		};
		seq.Add(addMoneyA);
		return seq;
	}
	
	/// <summary>
	/// Same two steps as the MoneyHolder overload, but the coins start from any GameObject;
	/// payPlayerSequence passes the payer's Controller object.
	/// </summary>
	public ActionSequence giveMoneySequence(GameObject from, int amount)
	{
		//adding flow money action to sequence
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		ITweenAction action = new ITweenAction();
		
		action.action += delegate() {
			MoneyFlowTween flow = MoneyFlowTween.instance;
			flow.parentSequence = seq;
			Vector3 center = (from.transform.position + this.Controller.gameObject.transform.position) / 2 + new Vector3(0, 0.3f, 0);
			Transform from_transform = from.transform;
			from_transform.position -= new Vector3(0, 0, 0);
			flow.SendMoney(from_transform, this.Controller.gameObject.transform, center, amount, false, true, true);
		};
		seq.Add(action);
		
		SimpleAction addMoneyA = new SimpleAction();
		addMoneyA.action += delegate() {
			Points += amount;
			Money += amount;
			ActualAmount = Money;
			Wallet.refresh(Money);
		};
		seq.Add(addMoneyA);
		return seq;
	}

	/// <summary>
	/// Only the flight tween is added, so balances stay unchanged; the last SendMoney flag is false
	/// where the balance-changing versions pass true.
	/// </summary>
	public ActionSequence giveMoneySequenceAnimationOnly(GameObject from, int amount)
	{
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		ITweenAction action = new ITweenAction();
		
		action.action += delegate() {
			MoneyFlowTween flow = MoneyFlowTween.instance;
			flow.parentSequence = seq;
			Vector3 center = (from.transform.position + this.Controller.gameObject.transform.position) / 2 + new Vector3(0, 0.3f, 0);
			Transform from_transform = from.transform;
			from_transform.position += new Vector3(0, 0, 0);
			flow.SendMoney(from_transform, this.Controller.gameObject.transform, center, amount, false, true, false);
		};
		seq.Add(action);
		
		return seq;
	}

	/// <summary>
	/// Starts the flight at once, outside any sequence, so no parentSequence is set and the sixth
	/// SendMoney flag is false.
	/// </summary>
	public void giveMoneyAnimationOnly(GameObject from, int amount)
	{
		MoneyFlowTween flow = MoneyFlowTween.instance;
		Vector3 center = (from.transform.position + this.Controller.gameObject.transform.position) / 2 + new Vector3(0, 0.3f, 0);
		Transform from_transform = from.transform;
		from_transform.position += new Vector3(0, 0, 0);
		flow.SendMoney(from_transform, this.Controller.gameObject.transform, center, amount, false, false, true);
	}
	
	/// <summary>
	/// When played, caps the payment at current Money, deducts it from Points and Money, and queues
	/// p's giveMoneySequence as the next step only if something was paid. Example: amount 7 with
	/// Money 4 pays 4 and leaves 0; with Money 0 nothing is queued.
	/// </summary>
	public ActionSequence payPlayerSequence(int amount, Player p)
	{
		//adding flow money action to sequence
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();

		// Captured by the delegate, so the cap uses Money as it is when the step plays, not when
		// the sequence is built.
		int actualAmount = amount; 

		SimpleAction payA = new SimpleAction();
		payA.action += delegate() {
			if (actualAmount > Money) {
				actualAmount = Money;
			}
			Points -= actualAmount;
			Money -= actualAmount;
			ActualAmount = Money;
			Wallet.refresh(Money);
			if (actualAmount > 0) {
				seq.AddAsNext(new List<GameAction>(){p.giveMoneySequence(this.Controller.gameObject, actualAmount)});
			}
		};
		seq.Add(payA);
		
		return seq;
	}
	
	public void payBank(int amount)
	{
		// Played at once with lastPlayer false.
		ActionSequence seq = payBankSequence(amount);
		seq.Play();
	}
	
	/// <summary>
	/// Same capping and deduction as payPlayerSequence; the coin flight and the bank's side come
	/// from MainBank.giveMoneySequence, which also receives lastPlayer.
	/// </summary>
	public ActionSequence payBankSequence(int amount, bool lastPlayer = false)
	{
		//adding flow money action to sequence
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		int actualAmount = amount; 
		SimpleAction payA = new SimpleAction();
		payA.action += delegate() {
			if (actualAmount > Money) {
				actualAmount = Money;
			}
			Points -= actualAmount;
			Money -= actualAmount;
			ActualAmount = Money;
			Wallet.refresh(Money);
			if (actualAmount > 0) {
				seq.AddAsNext(new List<GameAction>(){GameManager.getInstance().MainBank.giveMoneySequence(this, actualAmount, lastPlayer)});
			}
		};
		seq.Add(payA);
		return seq;
	}
	
	/// <summary>
	/// Steps in order: optional preview with a wait, set owner and add to Fleet, the old owner's
	/// looseShipSequence, reorder every fleet, a points animation, then add the ship's Money to
	/// Points and queue follow-ups.
	/// </summary>
	public ActionSequence giveShipSequence(Ship s, bool fromBoarding = false)
	{
		// Read at build time, before takeCardA overwrites s.owner, so the loss step targets the
		// old owner.
		Player prevOwner = s.owner;
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		
		// Preview: Animate Card movement from deck to fleet before repositioning.
		if( s.GetComponent<CardInteractions>().isPreviewActivated )
		{
			SimpleAction dealPreviewAnimA = new SimpleAction();
			dealPreviewAnimA.action += delegate()
			{
				s.GetComponent<CardInteractions>().DnDPreview();
				// AddAsNext puts the wait right after this step, so the following steps start only
				// after animDuration.
				seq.AddAsNext( new List<GameAction>(){ new WaitAction( s.GetComponent<CardInteractions>().animDuration) } );
			};
			seq.Add(dealPreviewAnimA);
		}
		
		SimpleAction takeCardA = new SimpleAction();
		takeCardA.action += delegate() {
			s.owner = this;
			Fleet.Add(s);
		};
		seq.Add(takeCardA);

		if (prevOwner != null) {
			seq.Add(new List<GameAction>(){prevOwner.looseShipSequence(s)});
		}
		seq.Add(reorderAllPlayers());
		SimpleAction addUpPointsForCardA = new SimpleAction();
		addUpPointsForCardA.action += delegate() {
			MoneyFlowTween.PointsFlow(Controller.gameObject, 0, s.Money, true);
		};
		seq.Add(addUpPointsForCardA);
		SimpleAction givePointsA = new SimpleAction();
		givePointsA.action += delegate() {
			// The ship's Money value is counted as points only; the player's Money is not changed.
			Points += s.Money;
			if (GameManager.instance.CurrentTurn.phase is CardChoicePhase)
				seq.AddAsNext(new List<GameAction>{GameManager.getInstance().SpecialCards.tryToPlayWaitingCardsSequence()});
			// Queued in every phase and given fromBoarding and the old owner; waiting special
			// cards are only tried during CardChoicePhase, checked when this step plays.
			seq.AddAsNext(new List<GameAction>(){GameManager.getInstance().Captains.processNewShipObtainedSeq(s, this, fromBoarding, prevOwner)});
		};
		seq.Add(givePointsA);
		return seq;
	}
	
	/// <summary>
	/// removePointsForCardA is added before removeShipA, so the minus-points animation plays before
	/// the ship's Money is subtracted, the card leaves the Fleet and a reorder is queued.
	/// </summary>
	public ActionSequence looseShipSequence(Ship s)
	{
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		SimpleAction hideStacksA = new SimpleAction();
		hideStacksA.action += delegate() {
			foreach (FleetStack stack in Fleet.AllStacks)
			{
				// Stacks are read when the step plays, so one SlideCloseSequence is queued for
				// each stack present then.
				seq.AddAsNext(new List<GameAction>(){stack.gameObject.GetComponent<FleetStackInteractions>().SlideCloseSequence()});
			}
		};
		seq.Add(hideStacksA);
		SimpleAction removeShipA = new SimpleAction();
		removeShipA.action += delegate() {
			Points -= s.Money;
			Fleet.Remove(s);
			s.transform.parent = GameManager.instance.MainTable.transform;
			seq.AddAsNext(reorderAllPlayers());
		};
		SimpleAction removePointsForCardA = new SimpleAction();
		removePointsForCardA.action += delegate() {
			MoneyFlowTween.PointsFlow(Controller.gameObject, 0, -s.Money, true);
		};
		seq.Add(removePointsForCardA);
		seq.Add(removeShipA);
		return seq;
	}
	
	public int countShipsInColor(CardColor c)
	{
		return Fleet.CountColor(c);
	}
	
	/// <summary>
	/// Like giveShipSequence but plays the barge sound, gives no points and registers the barge
	/// with GameManager.Barges after the reorder.
	/// </summary>
	public ActionSequence giveBargeSequence(Barge b)
	{
		Player prevOwner = b.owner;
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		// Preview: Animate Card movement from deck to fleet before repositioning.
		if( b.GetComponent<CardInteractions>().isPreviewActivated )
		{
			SimpleAction dealPreviewAnimA = new SimpleAction();
			dealPreviewAnimA.action += delegate()
			{
				b.GetComponent<CardInteractions>().DnDPreview();
				seq.AddAsNext( new List<GameAction>(){ new WaitAction( b.GetComponent<CardInteractions>().animDuration) } );
			};
			seq.Add(dealPreviewAnimA);
		}
		
		SimpleAction bargeSoundA = new SimpleAction();
		bargeSoundA.action += delegate() {
			SoundsManager.Instance.PlaySound(SoundsManager.SoundName.BARGE, 1); 
		};
		seq.Add(bargeSoundA);
		SimpleAction takeCardA = new SimpleAction();
		takeCardA.action += delegate() {
			b.owner = this;
			Fleet.Add(b);
		};
		seq.Add(takeCardA);

		if (prevOwner != null) {
			seq.Add(new List<GameAction>(){prevOwner.looseBargeSequence(b)});
		}
		seq.Add(reorderAllPlayers());
		SimpleAction addTopBargeQueue = new SimpleAction();
		addTopBargeQueue.action += delegate() {
			GameManager.getInstance().Barges.addBarge(b);
		};
		seq.Add(addTopBargeQueue);
	
		// Outside any delegate, so the phase is checked when the sequence is built, not when it
		// plays.
		if (GameManager.instance.CurrentTurn.phase is CardChoicePhase)
		{
			seq.Add(new List<GameAction>{GameManager.getInstance().SpecialCards.tryToPlayWaitingCardsSequence()});
		}
		
		return seq;
	}
	
	/// <summary>
	/// Removes the barge from the Fleet and from the shared barge list; in giveBargeSequence this
	/// runs before addBarge, so the barge ends up registered for its new owner.
	/// </summary>
	public ActionSequence looseBargeSequence(Barge b)
	{
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		SimpleAction removeBargeA = new SimpleAction();
		removeBargeA.action += delegate() {
			Fleet.Remove(b);
			GameManager.instance.Barges.removeBarge(b);
			b.transform.parent = GameManager.instance.MainTable.transform;
		
		};
		seq.Add(removeBargeA);
		seq.Add(reorderAllPlayers());
		return seq;
	}
		
	/// <summary>
	/// Sound, ownership and Fleet.Add happen in one step; the old owner's loss and the reorder are
	/// added together as one list, then 5 points are granted whatever the captain's colour.
	/// </summary>
	public ActionSequence giveCaptainSequence(Captain c)
	{
		Player prevOwner = c.owner;
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		SimpleAction captainSoundA = new SimpleAction();
		captainSoundA.action += delegate() {
			SoundsManager.Instance.PlaySound(SoundsManager.SoundName.CAPTAIN, 1);
			c.owner = this;
			Fleet.Add(c);
		};
		seq.Add(captainSoundA);
		List<GameAction> actions = new List<GameAction>();
		if (prevOwner != null) {
			actions.Add(prevOwner.looseCaptainSequence(c));
		}
		actions.AddRange(reorderAllPlayers());
		seq.Add(actions);
		SimpleAction specialThingsA = new SimpleAction();
		specialThingsA.action += delegate() {
			c.GetComponent<CaptainInteractions>().canPreview = true;
			// looseCaptainSequence subtracts the same 5, so a transfer moves exactly 5 points from
			// one player to the other.
			Points += 5;
			MoneyFlowTween.PointsFlow(Controller.gameObject, 0, 5, true);
			if (GameManager.instance.CurrentTurn.phase is CardChoicePhase)
				seq.AddAsNext(new List<GameAction>{GameManager.getInstance().SpecialCards.tryToPlayWaitingCardsSequence()});
		};
		seq.Add(specialThingsA);
		return seq;
	}
	
	public ActionSequence looseCaptainSequence(Captain c)
	{
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		SimpleAction removeCaptainA = new SimpleAction();
		removeCaptainA.action += delegate() {
			Fleet.Remove(c);
			c.transform.parent = GameManager.instance.MainTable.transform;
			// Points drop in the same step as the removal, before the -5 animation plays.
			Points -= 5;
		};
		seq.Add(removeCaptainA);
		SimpleAction removePointsForCardA = new SimpleAction();
		removePointsForCardA.action += delegate() {
			MoneyFlowTween.PointsFlow(Controller.gameObject, 0, -5, true);
		};
		seq.Add(removePointsForCardA);
		seq.Add(reorderAllPlayers());
		return seq;
	}

	/// <summary>
	/// Returns the first captain of that colour, or null when there is none.
	/// </summary>
	public Captain getCaptain(CardColor col)
	{
		foreach (Captain c in Captains)
		{
			if (c.color == col)
			{
				return c;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns an empty sequence when the wallet is already visible. Otherwise WalletPulse starts
	/// at once, at build time, and the played steps pause an active auction, snap coins to the
	/// wallet for ActualAmount, then restore the auction.
	/// </summary>
	public ActionSequence showWalletAction()
	{
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		if (!isWalletVisible)
		{
			Wallet.WalletPulse(true);
			bool shouldActivateAuction = GameManager.getInstance().Auction.isActive;
			SimpleAction stopAuctionA = new SimpleAction();
			stopAuctionA.action += delegate{
				// Re-read at play time so resumeAuctionA restores the auction state found when the
				// sequence actually ran.
				shouldActivateAuction = GameManager.getInstance().Auction.isActive;
				if (shouldActivateAuction)
					GameManager.getInstance().Auction.isActive = false;
				isWalletVisible = true;
			};
			seq.Add(stopAuctionA);

			SimpleAction showMoneyA = new SimpleAction();
			showMoneyA.action += delegate{
				// Coins are animated only when the player whose turn it is is not a CPU, even if
				// this player is human.
				if (!GameManager.instance.CurrentTurn.phase.TurningPlayer.isCpu)
				{
					ITweenAction moveActionA = new ITweenAction();
					moveActionA.action += delegate() {
						MoneySnap.instance.parentSequence = seq;
						// The coins entry is chosen by id, the value set in initialize.
						MoneySnap.instance.SnapCoinsTo(MoneySnap.instance.coins[id].GoldCoin, MoneySnap.instance.coins[id].SilverCoin, MoneySnap.instance.coins[id].CopperCoin, MoneySnap.instance.coins[id].WalletObj.transform, ActualAmount);
					};
					seq.AddAsNext(new List<GameAction>{moveActionA});
				}
			};
			seq.Add(showMoneyA);
			SimpleAction resumeAuctionA = new SimpleAction();
			resumeAuctionA.action += delegate{
				if (shouldActivateAuction)
					GameManager.getInstance().Auction.isActive = true;
				isWalletVisible = true;
			};
			seq.Add(resumeAuctionA);
		}
		return seq;
	}
	
	/// <summary>
	/// Mirrors showWalletAction; coins snap back from the wallet when there is no current turn, or
	/// when the turn has a phase with a non-CPU turning player.
	/// </summary>
	public ActionSequence hideWalletAction()
	{
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		
		if (isWalletVisible)
		{
			Wallet.WalletPulse(false);
			bool shouldActivateAuction = GameManager.getInstance().Auction.isActive;
			SimpleAction stopAuctionA = new SimpleAction();
			stopAuctionA.action += delegate{
				shouldActivateAuction = GameManager.getInstance().Auction.isActive;
				if (shouldActivateAuction)
					GameManager.getInstance().Auction.isActive = false;
				isWalletVisible = false;
			};
			seq.Add(stopAuctionA);

			SimpleAction returnMoneyA = new SimpleAction();
			returnMoneyA.action += delegate{
				if ((GameManager.instance.CurrentTurn == null || (GameManager.instance.CurrentTurn.phase != null && GameManager.instance.CurrentTurn.phase.TurningPlayer != null && !GameManager.instance.CurrentTurn.phase.TurningPlayer.isCpu)))
				{
					ITweenAction moveActionA = new ITweenAction();
					moveActionA.action += delegate() {
						MoneySnap.instance.parentSequence = seq;
						MoneySnap.instance.SnapCoinsFrom(MoneySnap.instance.coins[id].GoldCoin, MoneySnap.instance.coins[id].SilverCoin, MoneySnap.instance.coins[id].CopperCoin, MoneySnap.instance.coins[id].WalletObj.transform);
					};
					seq.AddAsNext(new List<GameAction>{moveActionA});
				}
			};
			seq.Add(returnMoneyA);
			SimpleAction resumeAuctionA = new SimpleAction();
			resumeAuctionA.action += delegate{
				if (shouldActivateAuction)
					GameManager.getInstance().Auction.isActive = true;
				isWalletVisible = false;
			};
			seq.Add(resumeAuctionA);
		}
		
		// Ensure all coins move back to their "normal" position.
		SimpleAction coinResetA = new SimpleAction();
		coinResetA.action += delegate() {
			foreach( Coin curCoin in Wallet.GetComponentsInChildren<Coin>() )
			{
				MoneySnap.instance.ResetCoinPosition( curCoin.gameObject );
			}		
		};
		seq.Add(coinResetA);
		return seq;
	}
	
	/// <summary>
	/// Each call creates a new helper GameObject as a sibling of mover, moved 0.8 units up or down
	/// along mover's own up axis, and returns an ObjectFlow to it with easeInOutExpo over 0.5
	/// seconds.
	/// </summary>
	private GameAction showHideAction(bool show, MonoBehaviour mover)
	{
		GameObject destination = new GameObject();
		destination.transform.parent = mover.transform.parent;
		destination.transform.position = mover.transform.position;
		destination.transform.rotation = mover.transform.rotation;

		if (show)
			destination.transform.Translate(Vector3.up * 0.8f);
		else
			destination.transform.Translate(Vector3.up * -0.8f);
		return new ObjectFlow(mover.gameObject, destination,iTween.EaseType.easeInOutExpo, 0.5f, 0f);
	}
	
	/// <summary>
	/// Neither this nor giveCardToWaitingSequence picks Hand or WaitingCards; both pass the card to
	/// Fleet.Add. No points change and no previous owner is handled.
	/// </summary>
	public ActionSequence giveCardToHandSequence(SpecialCard sc)
	{
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		
		// Preview: Animate Card movement from deck to player's card area.
		if( sc.GetComponent<CardInteractions>().isPreviewActivated )
		{
			SimpleAction dealPreviewAnimA = new SimpleAction();
			dealPreviewAnimA.action += delegate()
			{
				sc.GetComponent<CardInteractions>().DnDPreview();
				seq.AddAsNext( new List<GameAction>(){ new WaitAction( sc.GetComponent<CardInteractions>().animDuration) } );
			};
			seq.Add(dealPreviewAnimA);
		}
		
		// Give card to player
		SimpleAction takeCardA = new SimpleAction();
		takeCardA.action += delegate() {
			sc.owner = this;
			Fleet.Add(sc);
		};
		seq.Add(takeCardA);
		
		// Position new card correctly.
		seq.Add(reorderAllPlayers());
		
		return seq;
	}
	
	/// <summary>
	/// Same steps as giveCardToHandSequence: optional preview with wait, take the card, reorder.
	/// </summary>
	public ActionSequence giveCardToWaitingSequence(SpecialCard sc)
	{
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
		
		// Preview: Animate Card movement from deck to player's card area.
		if( sc.GetComponent<CardInteractions>().isPreviewActivated )
		{
			SimpleAction dealPreviewAnimA = new SimpleAction();
			dealPreviewAnimA.action += delegate()
			{
				sc.GetComponent<CardInteractions>().DnDPreview();
				seq.AddAsNext( new List<GameAction>(){ new WaitAction( sc.GetComponent<CardInteractions>().animDuration) } );
			};
			seq.Add(dealPreviewAnimA);
		}
		
		// Give card to player
		SimpleAction takeCardA = new SimpleAction();
		takeCardA.action += delegate() {
			sc.owner = this;
			Fleet.Add(sc);
		};
		seq.Add(takeCardA);
		
		// Position new card correctly.
		seq.Add(reorderAllPlayers());
			
		return seq;
	}
	
	/// <summary>
	/// One reorderStacksSequence per player in GameManager.Players, since a transfer changes two
	/// fleets; returned as a list so callers add it as one group.
	/// </summary>
	private List<GameAction> reorderAllPlayers()
	{
		List<GameAction> l = new List<GameAction>();
		foreach (Player p in GameManager.instance.Players)
		{
			l.Add(p.Fleet.reorderStacksSequence());
		}
		return l;
	}
	
	/// <summary>
	/// Orders by Points ascending and treats non-Player objects as equal; this at 12 against
	/// another at 8 returns 1, so this sorts after.
	/// </summary>
	public int CompareTo(object o) {
		if (!(o is Player))
			return 0;
		Player p = (Player) o;
		if (p.Points > this.Points)
			return -1;
		if (p.Points < this.Points)
			return 1;
		return 0;
	}

	/// <summary>
	/// A previous AI component is destroyed first, so calling again replaces it; Easy shows the
	/// ai_easy sprite, every other CPU level ai_hard, and level None hides the coin.
	/// </summary>
	public void InitAI(AI.AILevel aiLevel)
	{
		isCpu = aiLevel != AI.AILevel.None;
		if (ai != null) 
		{
			DestroyImmediate(ai);
		}
		if (isCpu)
		{
			ai = gameObject.AddComponent<AI>();
			ai.Init(sequentialId, aiLevel);
			Controller.aiCoin.enabled = true;
			if(aiLevel == AI.AILevel.Easy)
			{
				Controller.aiCoin.spriteName = "ai_easy";
			}
			else
			{
				Controller.aiCoin.spriteName = "ai_hard";
			}
		} else {
			Controller.aiCoin.enabled = false;
		}
	}
	
	#region ICPUPlayer implementation
	
	public void OnPlayerChanged(Player currentPlayer)
	{
		// The AI receives the player's id, not the Player object.
		ai.OnPlayerChanged(currentPlayer.id);
	}
	
	public void OnPhaseChanged(Turn turn)
	{
		ai.OnPhaseChanged(turn.phase);
	}
	
	public void OnBid(Player player, int sum)
	{
		ai.OnBid(player.id, sum);
	}

	public void OnRoll (int sum)
	{	
		// Nothing to do
	}

	public void OnMomentoApplied (int newSum)
	{
		// Nothing to do
	}

	public void OnAbleToPlay()
	{
		if (GameManager.instance.CurrentTurn != null)
		{
			if (GameManager.instance.CurrentTurn.phase.TurningPlayer == this)
			{
				// Reached only when a turn exists and this player is the turning player.
				ai.MyTurn();
			}
		}
	}

	/// <summary>
	/// The PlayerData overload is empty; only the Player overload reaches the AI.
	/// </summary>
	public void OnBid(PlayerData player, int sum)
	{
		// Nothing to do
	}

	public bool OnMomentoEnlightened ()
	{
		return ai.OnMomentoEnlightened();
	}
	
	public void OnStrongAnklesEnlightened()
	{
		// Nothing to do
	}

	#endregion
}
