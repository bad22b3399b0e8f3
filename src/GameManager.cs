/*
 * Central controller for a 3–4 player card game. It sets up players and managers in Start,
 * rebuilds state in Restart, runs the opening animation and first turn, and chains each turn into
 * the next through endTurnSequence until the game ends. Most steps are queued as actions in an
 * ActionSequence from Builder and played in order. Deferred actions read shared fields such as
 * CurrentTurn, CurrentRoll and SpecialCards when they run, not when they are queued. A single
 * scene instance is reached through the static instance property.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PiratesNamespace;
using PiratesNamespace.AI;

public class GameManager : MonoBehaviour
{
    public int playingPlayers = 4;
    public int firstTurnPlayer;

    /// <summary>
    /// Backing value for showHints, persisted through SetHints and read back in Start.
    /// </summary>
    [SerializeField] private bool _showHints;

    public bool showHints
    {
        get
        {
            return _showHints;
        }
        set
        {
            _showHints = value;
            // The value is always stored, but a hint is only shown while
            // FleetStackInteractions.canTap is set. Setting false shows nothing; SetHints does the
            // hiding.
            if (!FleetStackInteractions.canTap)
            {
                return;
            }
            // A human owner of the active special card takes priority over the turning player, so
            // its hint is the one shown.
            if (_showHints && SpecialCards != null && SpecialCards.specialCardActive != null && SpecialCards.ownerActive != null && !SpecialCards.ownerActive.isCpu)
            {
            	SpecialCards.ownerActive.sayCurrentHint();
            }
            else if (_showHints && CurrentTurn != null && CurrentTurn.phase != null && CurrentTurn.phase.TurningPlayer != null && !CurrentTurn.phase.TurningPlayer.isCpu)
            {
				// The wallet animation is resumed here because SetHints(false) pauses it.
				CurrentTurn.phase.TurningPlayer.Wallet.unPauseAnimation();
                CurrentTurn.phase.TurningPlayer.sayCurrentHint();
            }
        }
    }

	#region components
	public Table MainTable;
	public Center Center;
	public Deck MainDeck;
	public Bank MainBank;
	public AuctionController Auction;
	public GameObject AuctionPuff;
	#endregion
	
	public List<Player> Players = new List<Player>();

	public Camera CurrentCamera;

	public Turn CurrentTurn;

	public Roll CurrentRoll;

	public CaptainsManager Captains;
	public SpecialCardsManager SpecialCards;
	public BargesManager Barges;
    public DicePlusManager DicePlusManager;

    public bool isGameEnded = true;
	
	public ObjectBuilder Builder;
	
	public List<GameObject> Portraits = new List<GameObject>(); //reference for gameover
    public GameObject MainMenu;
    public GameObject PopUp;
    public bool isPause = false;
    public bool isResumeActive = false;
    public EndScreen EndScreenToFill;
    public List<ActionSequence> pausedSequences = new List<ActionSequence>();

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; the instance getter falls back to a scene search when
    /// it is null.
    /// </summary>
    private static GameManager Instance;

	public static GameManager getInstance()
	{
		return instance;
	}

	public static GameManager instance{
		get {
			// Lazy lookup covers calls made before Awake has run or after the object was
			// destroyed.
			if(Instance == null){
				Instance = FindObjectOfType(typeof(GameManager)) as GameManager;
			}
			return Instance;
		}
	}
	
	private void OnDestroy()
	{
		Instance = null;
		
		// The analytics session exists only if LogEvent was called at least once.
		if(flurryAgent != null)
		{
			flurryAgent.onEndSession();
		}
	}
	
	private void Awake()
	{
		Instance = this;

		Application.targetFrameRate = 60;
	}

	public GameObject EventTracker;
    private FlurryAgent flurryAgent;
	
	private void Start()
	{
        try
        {
           // Logging is wrapped so that a failing analytics call cannot stop the setup below.
           LogEvent("GameStarted");
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.StackTrace);
            debug("@devuser: couldn't log it!");
        }

        // Clamps the player count to 3..4, so 5 becomes 4 and 2 becomes 3. Players must hold at
        // least that many entries.
        if (playingPlayers > 4) playingPlayers = 4;
        if (playingPlayers < 3) playingPlayers = 3;
        for (int i = 0; i < playingPlayers; i++)
        {
            Players[i].initialize(i);
        }

		Captains = new CaptainsManager();
		SpecialCards = new SpecialCardsManager();
		Barges = new BargesManager();
		AuctionPuff = GameObject.Find("AuctionPuff");

        // DicePlusManager listens for both physical dice rolls and connection events.
        DicePlusConnectionManager.Instance.registerRollerListener(DicePlusManager);
        DicePlusConnector.Instance.registerListener(DicePlusManager);
        DragNDrop.canDragDrop = false;

        // The default of 1 turns hints on for a first run. Any stored value other than 0 also
        // means on.
        switch(PlayerPrefs.GetInt("HINTS", 1))
        {
            case 0: showHints = false;
              break;
            case 1: showHints = true;
              break;
            default:
              showHints = true;
              break;
        }

	}

	public void Restart()
	{
		Debug.Log("RESTART");
        isGameEnded = false;
		CurrentTurn = null;
        // Running sequences are stopped and destroyed before resetSeq is built, so old actions
        // cannot act on the reset state.
        CancelInvoke();
        pausedSequences.Clear();
        CurrentCamera.GetComponent<Animation>().clip = CurrentCamera.GetComponent<Animation>().GetClip("CameraIn");
        DicePlusManager.setAccelerometer(false);

		foreach (ActionSequence seq in FindObjectsOfType(typeof(ActionSequence)))
		{
            seq.StopAllCoroutines();
			Destroy(seq.gameObject);
		} // Destroy sequences

		ActionSequence resetSeq = Builder.buildActionSequence();

		foreach (Player p in Players)
		{
			// Panels are moved 1000 units down, matching the offset endGame uses;
			// AnimatePlayerAtStart brings them back.
			p.Controller.PlayerPanel.transform.localPosition -= new Vector3(0, 1000, 0);
			p.Controller.GetComponent<ActivePlayerEffects>().ResetActive();
            p.dontSay();
            p.Enlighter.ChangeAlpha(0f, 0f);
            p.DiceShakeScore.text = string.Empty;
            p.DiceShakeButton.gameObject.SetActive(false);
            p.Wallet.handSprite.enabled = false;
            p.Wallet.stopAnimation();

            // Only visible wallets get a hide action queued.
            if (p.isWalletVisible)
            {
                resetSeq.Add(p.hideWalletAction());
            }
		} // p
        
		if(instance.Center.Current != null)
		{
			ITweenAction centerAction = new ITweenAction();
			// The center swap runs as a tween action so that it can report back to resetSeq as its
			// parent sequence.
			centerAction.action += () =>
			{
				CenterSwapAnimation csa = CenterSwapAnimation.instance;
				csa.parentSequence = resetSeq;
				csa.StartCoroutine(csa.Swap(null, true, false, false));
			};
            
			resetSeq.Add(centerAction);
            
		} // if

		resetSeq.Play();

		foreach (Card c in FindObjectsOfType(typeof(Card)))
		{
			Destroy(c.Shadow);
			Destroy(c.gameObject);
		} // Destroy all cards

		// After the Card objects are destroyed, the table's list is cleared so it does not keep
		// dead references.
		MainTable.cards.Clear();
		
		MainDeck.reset();

        Auction.reset();
        
		foreach (Player p in Players)
		{
			p.Fleet.Clear();
			p.Money = 0;
			p.Points = 0;
            p.ActualAmount = 0;
            p.CurrentBid = 0;
		} // p

        // sequentialId is the seat index 0..playingPlayers-1, while id indexes the portrait-select
        // arrays.
        for (int i = 0; i < instance.playingPlayers; i++)
        {
            instance.Players[i].sequentialId = i;
        }

        for (int i = 0; i < playingPlayers; i++)
        {
            // AI level comes from the portrait screen choice; any type other than the two CPU
            // levels gets AILevel.None.
            if (PortraitSelect.instance.SelectedPlayerTypes[Players[i].id] == PortraitSelect.PlayerTypes.CpuEasy)
            {
                Players[i].InitAI(AI.AILevel.Easy);
                Debug.Log("easy");
            }
            else if (PortraitSelect.instance.SelectedPlayerTypes[Players[i].id] == PortraitSelect.PlayerTypes.CpuHard)
            {
                Players[i].InitAI(AI.AILevel.Hard);
                Debug.Log("hard");
            }
            else
            {
                Players[i].InitAI(AI.AILevel.None);
            }
            
            Portraits[Players[i].id].GetComponent<UISprite>().spriteName = PortraitSelect.instance.SelectedPlayerPortrait[Players[i].id];
        } //i

		if(CurrentRoll != null)
		{
			// A pending roll is finalized before dropping it, so processRoll sees no roll until a
			// new one is set.
			CurrentRoll.finalize();
			CurrentRoll = null;
		}
        // Fresh managers drop any special-card, captain or barge state left from the previous
        // game.
        Captains = new CaptainsManager();
        SpecialCards = new SpecialCardsManager();
		Barges = new BargesManager();

        CardInteractions.isPreviewAllowed = false;
        PopUp.gameObject.SetActive(false);

        CardPlacesPulse.instance.CardsPulse(false);  //turn off addtional pulses
    }

	public void processRoll()
	{
		// Without a pending roll there is nothing to process.
		if(CurrentRoll == null) return;

        // A Momento restores the card and owner it replaced. If that card was itself a Momento,
        // both are cleared instead of chaining.
        if(SpecialCards.specialCardActive is Momento)
        {
            if((SpecialCards.specialCardActive as Momento).previousActiveCard is Momento) 
            {
                SpecialCards.specialCardActive = null;
			    SpecialCards.ownerActive = null;
            }
            else
            {
                SpecialCards.ownerActive = (SpecialCards.specialCardActive as Momento).previousActiveOwner;
                SpecialCards.specialCardActive = (SpecialCards.specialCardActive as Momento).previousActiveCard;
            }
        }

		ActionSequence seq = Builder.buildActionSequence();

        SimpleAction notifyRoll = new SimpleAction();
        // Only CPU players receive the dice sum, and only when the sequence reaches this action.
        notifyRoll.action += () =>
        {
            foreach (var player in Players)
            {
                if (player.isCpu)
                {
                    player.OnRoll(CurrentRoll.sum());
                }
            } //player
        };

        seq.Add(notifyRoll);

		// A DiceGame special card handles the roll before a RollPhase does. If neither applies,
		// only the notification plays.
		if(SpecialCards.specialCardActive is DiceGame)
		{
			seq.Add(SpecialCards.processRollSequence(CurrentRoll));
		}
		else if(CurrentTurn.phase is RollPhase)
		{
			seq.Add(((RollPhase)CurrentTurn.phase).processSwagRollSequence(CurrentRoll));
		}

		seq.Play();
	}

	/// <summary>
	/// Sets a flag that endTurnSequence checks, so the game ends after the current turn.
	/// </summary>
	public void markTurnAsLast()
	{
		info("This is the last turn!");
		CurrentTurn.last = true;
	}

	public ActionSequence endTurnSequence(){
		ActionSequence res = Builder.buildActionSequence();

        SimpleAction act = new SimpleAction();
        act.action += () =>
        {

            // Checked when the action runs, so the deck count and last flag reflect the turn's
            // final state. The game ends on an empty deck or a marked last turn.
            if (MainDeck.CardIndexes.Count == 0 || CurrentTurn.last)
            {
                endGame();
            }
            else
            {
                // The auction winner starts the next turn, and its phase setup is inserted right
                // after this action.
                changeActivePlayer(CurrentTurn.auctionWinner);
                CurrentTurn = new Turn(CurrentTurn.auctionWinner, false);
                res.AddAsNext(CurrentTurn.phase.initSequence());
            }      

        };
		
		res.Add(act);

		return res;
	}
	
	private void endGame()
	{

        // Sorted by Player's own ordering, then reversed so the list runs opposite to it for the
        // ranking log and end screen.
        List<Player> rankingList = new List<Player>(Players);
        rankingList.Sort();
        rankingList.Reverse();

		info("GAME OVER");
		string s = string.Empty;
		foreach(var player in rankingList)
		{
			s += "Player" + player.id + " ("+ player.Points + "p);\n ";
		}
		info("Ranking: " + s);
		
		ActionSequence seq = Builder.buildActionSequence();
		foreach(var player in Players) {
            
            SimpleAction sa = new SimpleAction();
            sa.action += () =>
            {
                SoundsManager.Instance.PlaySound(SoundsManager.SoundName.AVATAR_IN, 1f);
            };
      
            seq.Add(sa);
            
			var target = new GameObject();
			target.transform.parent = player.Controller.PlayerPanel.transform.parent;
			target.transform.localRotation = player.Controller.PlayerPanel.transform.localRotation;
			// Each panel is slid 1000 units below its current spot, preceded by a sound.
			target.transform.localPosition = player.Controller.PlayerPanel.transform.localPosition - new Vector3(0, 1000, 0);
			seq.Add(new ObjectFlow(player.Controller.PlayerPanel, target, iTween.EaseType.easeInOutExpo, 0.5f, 0f));
		}

		SimpleAction act = new SimpleAction();
        
		act.action += () =>
        {            
			MainMenuManager.instance.SwitchMenu(MainMenuManager.MenuType.GAMEOVER);
            StartCoroutine(EndScreenToFill.AnimateEndGame(rankingList, CurrentCamera));

            // Set only once the end screen starts, after all panel moves have played.
            isGameEnded = true;
            
		};

        seq.Add(act);

		seq.Play();
	}

    public void SetHints(bool show)
    {
        if (show)
        {
            PlayerPrefs.SetInt("HINTS", 1);
            showHints = true;
        }
        else
        {
            // 0 or 1 is stored under HINTS, the key Start reads back.
            PlayerPrefs.SetInt("HINTS", 0);
            showHints = false;
            // Hiding needs explicit cleanup, because the showHints setter does nothing visual for
            // false.
            foreach (var player in Players)
            {
                player.speechBalloon.FadeOut();
                player.Wallet.pauseAnimation();
            }
            
        }
    }

	public void endWaitingForMomento()
	{
		SpecialCards.endWaitingForMomento();
	}

	private ActionSequence AnimatePlayerAtStart(Player p)
	{
		iTween.EaseType animEase = iTween.EaseType.easeInOutSine;

		ActionSequence seq = getInstance().Builder.buildActionSequence();

        SimpleAction act = new SimpleAction();
        act.action += () =>
        {
            // Stats are reset when the action plays. The Money check means a player with zero
            // money keeps its other values.
            if (p.Money != 0)
            {
                p.Money = 0;
                p.Points = 0;
                p.ActualAmount = 0;
                p.CurrentBid = 0;
            }

            SoundsManager.Instance.PlaySound(SoundsManager.SoundName.AVATAR_IN, 1f);
            ITweenAction action = new ITweenAction();
            action.action += () =>
            {
                MoveObjTo moveAction = MoveObjTo.instance;

                // The move coroutine is linked to seq as its parent sequence.
                moveAction.parentSequence = seq;
                StartCoroutine(moveAction.MoveTo(p.Controller.PlayerPanel.transform, p.Controller.transform.position, p.Controller.PlayerPanel.transform.eulerAngles,
                    1, 0.5f, 0f, animEase, animEase, animEase));

            };

         
            // AddAsNext puts the move right after this action, so each player's panel arrives
            // before the next queued step.
            seq.AddAsNext(action);

        };
		
		seq.Add(act);

		return seq;
	}

	public void animateGameStart()
	{
		ActionSequence seq = Builder.buildActionSequence();
        
		foreach (Player p in Players)
		{
            seq.Add(AnimatePlayerAtStart(p));
        } // p

		// Every player is paid 10 from the bank. Only the last payment passes true.
		for (int i = 0; i < Players.Count; i++)
		{
		    if (i == Players.Count-1)
		    {
		        seq.Add(MainBank.paySequence(Players[i], 10, true));
		    }
		    else
		    {
		        seq.Add(MainBank.paySequence(Players[i], 10, false));
		    }
		} // i
        
		SimpleAction act = new SimpleAction();
        act.action += () =>
        {
            // The first turn starts with the player at firstTurnPlayer. The initial flag is true
            // only here, while endTurnSequence passes false.
            CurrentTurn = new Turn(Players[firstTurnPlayer], true);
            seq.AddAsNext(CurrentTurn.phase.initSequence());
        };
        
		seq.Add(act);

		seq.Play();

	}
	
	public void changeActivePlayer(Player currentPlayer)
	{
		info("Change player turn: " + currentPlayer.id);

        // Input is enabled or disabled for the new player before CPU players are notified.
        ChangePlayerInteractionStatus(currentPlayer);

		Debug.Log("HERE! " + currentPlayer.isCpu + " " + DragNDrop.canDragDrop);

        foreach (var player in Players)
        {
            if (player.isCpu)
            {
                player.OnPlayerChanged(currentPlayer);
            }
        }             
	}

    public void ChangePlayerInteractionStatus(Player currentPlayer)
    {
        // Humans get drag-and-drop and both previews, and CPU turns lock them out.
        if (currentPlayer.isCpu)
        {
            DragNDrop.canDragDrop = false;
            CardInteractions.isPreviewAllowed = false;
            FleetStackInteractions.isFleetPreviewEnabled = false;
        }
        else
        {
            DragNDrop.canDragDrop = true;
            CardInteractions.isPreviewAllowed = true;
            FleetStackInteractions.isFleetPreviewEnabled = true;
        }
        Debug.Log("isPreviewAllowed TRUE");
        // Animation permission is turned on for both kinds of player.
        CardInteractions.isAnimationAllowed = true; 
    }

	// //////////////////////////////////////////////////
	//      INTERACTION CALLS
	// //////////////////////////////////////////////////
	
	public void stopShaking()
	{
		// Forwarded only during FirstPlayerChoicePhase; at any other time the call does nothing.
		if(CurrentTurn != null && CurrentTurn.phase is FirstPlayerChoicePhase)
		{
            ((CurrentTurn.phase as FirstPlayerChoicePhase)).stopShaking();
		}
	}

    public void endPlayerChoicePhase()
    {
        if (CurrentTurn != null && CurrentTurn.phase is FirstPlayerChoicePhase)
        {
            ((CurrentTurn.phase as FirstPlayerChoicePhase)).endPlayerChoicePhase();
        }
    }

	// //////////////////////////////////////////////////
	//	Logging functions
	// //////////////////////////////////////////////////

	public void debug(string s)
	{
		// info and infoError both route here, so every message ends up in Debug.Log.
		Debug.Log(s);
	}
	
	public void info(string s)
	{
		debug(s);
	}
	
	public void infoError(string s)
	{
		debug(s);
	}
	
	public void LogEvent(string e)
	{	
		// The agent is created and its session started on the first event only; OnDestroy ends
		// that session.
		if (flurryAgent == null)
		{
			flurryAgent = new FlurryAgent();
			flurryAgent.onStartSession("INSERT_APP_ID_HERE");
		}
		
		flurryAgent.logEvent(e);

        // Each event is also registered as a view with Analytics.
        Analytics.Instance.RegisterView(e);

	}
}
