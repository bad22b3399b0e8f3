// The game half of the scene "MenuPrototype": GameManager, table, centre, deck, bank, auction board, four players,
// cameras, prefabs and managers, named as the code's Find/FindChild/switch(name) expect. Art is blank placeholders.
// World: y is up, the table top lies at y = 0; the game camera is orthographic and looks straight down
// (screen right = +x, screen up = +z). Player 0 sits at the bottom, 1 on the right, 2 at the top, 3 on the left.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using PiratesNamespace;

public static class GameScene
{
    /// <summary>
    /// Build fills these shared fields. MenuScene imports GameScene statically and reads Manager,
    /// Players, SceneCamera, UICamera, Shuffle, Font and Deck, so GameScene.Build has to run before
    /// MenuScene.Build.
    /// </summary>
    public static GameManager Manager;
    public static Table Table;
    public static Center Center;
    public static Deck Deck;
    public static AuctionController Auction;
    /// <summary>
    /// Build clears this list first and then adds the players it made, so a second Build replaces
    /// the old contents instead of adding to them.
    /// </summary>
    public static List<Player> Players = new List<Player>();
    public static Camera SceneCamera;   // GameManager.CurrentCamera (clips CameraIn, CameraEnd): MainMenuManager.SceneCamera3D
    public static Camera UICamera;      // the in-game UI camera: MainMenuManager.MainSceneCamera
    /// <summary>
    /// Root is the parent of every game object. UIRoot holds the UI camera, the font and the flow
    /// label. Shuffle is kept here so MenuScene can add CardShuffle to it and hand it to
    /// PortraitSelect.
    /// </summary>
    public static GameObject Root, UIRoot, Shuffle;
    /// <summary>
    /// Label assigns Font to every label it creates, so Font must be set before the first Label
    /// call; Build sets it on its fourth step.
    /// </summary>
    public static UIFont Font;

    /// <summary>
    /// Seat centres indexed by player id: bottom at z = -2.2, right at x = 3.2, top at z = 2.2 and
    /// left at x = -3.2.
    /// </summary>
    static readonly Vector3[] Seats = { new Vector3(0, 0, -2.2f), new Vector3(3.2f, 0, 0), new Vector3(0, 0, 2.2f), new Vector3(-3.2f, 0, 0) };
    /// <summary>
    /// Y turns in degrees, paired by index with Seats. Each angle turns the player's local +z
    /// towards the table centre. For player 1 at +x, -90 maps (0,0,1) to (-1,0,0).
    /// </summary>
    static readonly float[] SeatTurn = { 0, -90, 180, 90 };
    /// <summary>
    /// The order matters. BuildCards keeps one barge coin per entry at the same index, and the
    /// Barge fields are assigned from indices 0 to 4 as Blue, Red, Yellow, Green, Violet.
    /// </summary>
    static readonly CardColor[] Colors = { CardColor.Blue, CardColor.Red, CardColor.Yellow, CardColor.Green, CardColor.Violet };

    /// <summary>
    /// Several steps depend on earlier ones. Font must exist before any Label, Swap before the
    /// parked boards, the FleetStack prefab before BuildPlayer, and the players before MoneySnap,
    /// which finds their wallet coins by name.
    /// </summary>
    public static void Build()
    {
        Players.Clear();
        Root = new GameObject("Game");
        UIRoot = Obj("UI Root", Root.transform, 0, 0, 0);
        Font = Obj("Font", UIRoot.transform, 0, 0, 0).AddComponent<UIFont>();

        var gmo = Obj("GameManager", Root.transform, 0, 0, 0);
        Manager = gmo.AddComponent<GameManager>();

        // Cameras.
        var cam = Obj("SceneCamera3D", Root.transform, 0, 10, 0);
        // Turning 90 degrees about x points the camera's forward along -y, straight down from y =
        // 10. An orthographic size of 3 shows z from -3 to 3, which is the 6-unit depth of the
        // table top.
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        SceneCamera = cam.AddComponent<Camera>();
        SceneCamera.orthographicSize = 3;
        // This adds an Animation holding two 1-second clips. The next line makes CameraIn its
        // default clip.
        Clips(cam, "CameraIn", 1f, "CameraEnd", 1f);
        cam.GetComponent<Animation>().clip = cam.GetComponent<Animation>().GetClip("CameraIn");
        // The UI camera gets the same downward pose and size as the scene camera, but it hangs
        // under UIRoot.
        var uiCam = Obj("MainSceneCamera", UIRoot.transform, 0, 10, 0);
        uiCam.transform.rotation = Quaternion.Euler(90, 0, 0);
        UICamera = uiCam.AddComponent<Camera>();
        UICamera.orthographicSize = 3;
        Manager.CurrentCamera = SceneCamera;

        // Table: surface (GameSpace, a drop target), floor, card places, paying places.
        var tableGo = Obj("Table", Root.transform, 0, 0, 0);
        Table = tableGo.AddComponent<Table>();
        var space = Obj("GameSpace", tableGo.transform, 0, 0, 0);
        // The surface is 8 by 6 and centred, so it covers x from -4 to 4 and z from -3 to 3. The
        // drop handler is given this Table instance.
        Box(space, 8, 0.02f, 6);
        space.AddComponent<TableDropHandler>().table = Table;
        // The floor lies 0.05 below the surface and has the same extent.
        var floor = Obj("floor", tableGo.transform, 0, -0.05f, 0);
        Box(floor, 8, 0.02f, 6);
        Table.GameSpace = space;
        Table.floor = floor;
        Table.cards = new List<Card>();
        Table.cardPlaces = new List<GameObject>();
        Table.payingPlaces = new List<GameObject>();
        var places = Obj("CardPlaces", tableGo.transform, 0, 0, 0);
        // Four places spaced 0.4 apart, at x = -0.6, -0.2, 0.2 and 0.6. They sit at y = 0.11, just
        // above the table, and at z = -0.9, towards player 0.
        for (int i = 0; i < 4; i++)
            Table.cardPlaces.Add(Obj("CardPlace" + i, places.transform, -0.6f + 0.4f * i, 0.11f, -0.9f));
        // The pulse sits at y = 0.1102, a hair above the card places at 0.11.
        Obj("CardPlacesPulse", tableGo.transform, 0, 0.1102f, 0).AddComponent<CardPlacesPulse>();
        for (int p = 0; p < 4; p++)
        {
            var pay = Obj("PayingPlace" + p, tableGo.transform, 0, 0, 0);
            // Worked values: player 0 gives (0,0,-2.2) + (1.1,0.15,1.0) = (1.1, 0.15, -1.2).
            // Player 1's -90 turn maps the offset to (-1.0, 0.15, 1.1), so its place lands at
            // (2.2, 0.15, 1.1).
            pay.transform.position = Seat(p, 1.1f, 0.15f, 1.0f);
            // The paying place takes its seat's turn, so it faces the same way as its player.
            pay.transform.rotation = Quaternion.Euler(0, SeatTurn[p], 0);
            Table.payingPlaces.Add(pay);
        }

        // Centre: shows one object at a time; the others are parked at Swap, under the table.
        var centerGo = Obj("Center", Root.transform, 0, 0.1f, 0.2f);
        Center = centerGo.AddComponent<Center>();
        // Swap lies 5 units below the table top. Any object parented here starts parked.
        var park = Obj("Swap", Root.transform, 0, -5, 0);
        Center.Swap = park;

        // The deck, the auction board and the dice board all start as children of Swap. Look gives
        // each one a renderer.
        var deckGo = Obj("Deck", park.transform, 0, 0, 0);
        Look(deckGo);
        Deck = deckGo.AddComponent<Deck>();
        // The CardManager sits on the deck's own object. Its cards array is filled later from
        // BuildCards.
        Deck.cardManager = deckGo.AddComponent<CardManager>();

        var board = Obj("AuctionBoard", park.transform, 0, 0, 0);
        Look(board);
        Box(board, 1, 0.02f, 1);
        Auction = board.AddComponent<AuctionController>();
        Auction.passed = new Material();
        Auction.Labels = new List<UILabel>();
        Auction.Controllers = new List<GameObject>();
        for (int p = 0; p < 4; p++)
        {
            // d is the seat's turn applied to (0,0,-1), so it points from the board centre towards
            // player p. side is that player's right. For player 0 this gives a controller at
            // (0.2,0,-0.35) and a label at (-0.2,0.02,-0.35).
            Vector3 d = Quaternion.Euler(0, SeatTurn[p], 0) * new Vector3(0, 0, -1), side = Quaternion.Euler(0, SeatTurn[p], 0) * Vector3.right;
            var ctl = Obj("AuctionController" + p, board.transform, 0, 0, 0);
            ctl.transform.localPosition = d * 0.35f + side * 0.2f;
            Look(ctl);
            Box(ctl, 0.16f, 0.1f, 0.16f);
            Auction.Controllers.Add(ctl);
            // Label first places the object at (0,0.02,0). The next line replaces that with the
            // seat-relative spot, lifted 0.02.
            var lbl = Label("AuctionLabel" + p, board.transform, 0, 0.02f, 0);
            lbl.transform.localPosition = d * 0.35f - side * 0.2f + Vector3.up * 0.02f;
            lbl.text = "";
            Auction.Labels.Add(lbl);
        }

        var dg = Obj("DiceGameBoard", park.transform, 0, 0, 0);
        Look(dg);
        Box(dg, 1, 0.02f, 1);
        // The dice board's controller belongs to Center, not to Manager. Its bet label sits 0.3
        // towards +z.
        Center.diceGameController = dg.AddComponent<DiceGameController>();
        Center.diceGameController.Label = Label("BetLabel", dg.transform, 0, 0.02f, 0.3f);

        // The bank goes near the top-right corner at (3.4, 0.1, 2.6), inside the 8 by 6 surface.
        var bankGo = Obj("Bank", Root.transform, 3.4f, 0.1f, 2.6f);
        Manager.MainBank = bankGo.AddComponent<Bank>();
        var puff = Obj("AuctionPuff", Root.transform, 0, 0.2f, 0.2f);
        puff.AddComponent<ParticleSystem>();
        Manager.AuctionPuff = puff;

        Manager.MainTable = Table;
        Manager.Center = Center;
        Manager.MainDeck = Deck;
        Manager.Auction = Auction;

        // Prefabs and the object builder.
        var builder = Obj("ObjectBuilder", Root.transform, 0, 0, 0).AddComponent<ObjectBuilder>();
        Manager.Builder = builder;
        builder.actionSequencePrefab = Prefab(new GameObject("ActionSequence").AddComponent<ActionSequence>());
        // The three coin prefabs are listed in value order: 1, 5, 10.
        builder.coinPrefabs = new List<Coin> { CoinPrefab(1), CoinPrefab(5), CoinPrefab(10) };
        var die = new GameObject("Die_d6");
        Look(die);
        // The scale is set before Box, so the unit collider ends up 0.12 wide in the world,
        // matching the die's size.
        Scale(die, 0.12f, 0.12f, 0.12f);
        Box(die, 1, 1, 1);
        die.AddComponent<DiceFallAnim>();
        builder.die_d6Prefab = Prefab(die.AddComponent<Die_d6>());
        var capGo = new GameObject("Captain");
        Look(capGo);
        // The captain is a flat 0.12 by 0.12 token, 0.01 thick. Its five materials below cover the
        // five colours.
        Scale(capGo, 0.12f, 0.01f, 0.12f);
        Box(capGo, 1, 1, 1);
        capGo.AddComponent<CaptainInteractions>();
        var cap = capGo.AddComponent<Captain>();
        cap.cptBluePrefab = new Material(); cap.cptRedPrefab = new Material(); cap.cptYellowPrefab = new Material();
        cap.cptGreenPrefab = new Material(); cap.cptVioletPrefab = new Material();
        cap.X2CoinMesh = new Mesh(); cap.X2Material = new Material();
        cap.Particles = Obj("Particles", capGo.transform, 0, 0, 0).AddComponent<ParticleSystem>();
        builder.captainPrefab = Prefab(cap);
        // The FleetStack prefab does not go to the builder. It is passed to BuildPlayer and stored
        // on each fleet.
        var stackGo = new GameObject("FleetStack");
        Box(stackGo, 0, 0, 0);
        stackGo.AddComponent<FleetStackInteractions>();
        var stackPrefab = Prefab(stackGo.AddComponent<FleetStack>());
        Deck.cardManager.cards = BuildCards();

        // Players.
        Manager.Players = new List<Player>();
        for (int p = 0; p < 4; p++)
            Manager.Players.Add(BuildPlayer(p, stackPrefab));
        // The static list and Manager.Players hold the same Player objects.
        Players.AddRange(Manager.Players);

        // Managers and singletons.
        var dpm = Obj("DicePlusManager", Root.transform, 0, 0, 0);
        var shower = Obj("DiceShower", Root.transform, 0, 1.5f, 0.2f).AddComponent<DiceShower>();
        // The dice places are parented to the shower's parent, Root, rather than to the shower.
        // They lie 0.4 apart at x = ±0.2 and y = 0.3, below the shower at y = 1.5.
        shower.DicePlaces = new List<GameObject> { Obj("DicePlace1", shower.transform.parent, -0.2f, 0.3f, 0.2f), Obj("DicePlace2", shower.transform.parent, 0.2f, 0.3f, 0.2f) };
        Manager.DicePlusManager = dpm.AddComponent<DicePlusManager>();
        Manager.DicePlusManager.RollerAnimation = shower;
        Manager.DicePlusManager.DicePlusAnimations = new List<MonoBehaviour> { shower };
        dpm.AddComponent<TurnGestureRecognizer>();
        Obj("FingerGestures", Root.transform, 0, 0, 0).AddComponent<FingerGestures>();
        Obj("SwapLogic", Root.transform, 0, 0, 0).AddComponent<CenterSwapAnimation>();
        var snap = Obj("MoneySnap", Root.transform, 0, 0, 0).AddComponent<MoneySnap>();
        // Each lookup uses the names "Coin1_", "Coin5_" and "Coin10_" plus the player id that
        // BuildPlayer gives the wallet coins. If a name changes, Find returns null and the
        // .gameObject access throws.
        foreach (Player p in Players)
        {
            Transform w = p.Wallet.transform;
            snap.coins.Add(new MoneySnap.PlayerCoins { CopperCoin = w.Find("Coin1_" + p.id).gameObject, SilverCoin = w.Find("Coin5_" + p.id).gameObject, GoldCoin = w.Find("Coin10_" + p.id).gameObject, WalletObj = w.gameObject });
        }
        var flow = Obj("MoneyFlowTween", Root.transform, 0, 0, 0).AddComponent<MoneyFlowTween>();
        flow.pointsLabel = Label("PointsFlow", UIRoot.transform, 0, 0, 0);
        // The flow label itself becomes a prefab. MoneyFlowTween receives that template.
        Engine.MakePrefab(flow.pointsLabel.gameObject);
        Obj("MoveObjTo", Root.transform, 0, 0, 0).AddComponent<MoveObjTo>();
        var turnsLeft = Obj("TurnsLeftAnim", Root.transform, 0, 0, 0).AddComponent<TurnsLeftAnim>();
        turnsLeft.label = Label("TurnsLeft", turnsLeft.transform, -1.4f, 0.3f, -0.9f);
        var sounds = Obj("SoundsManager", Root.transform, 0, 0, 0);
        var sm = sounds.AddComponent<SoundsManager>();
        sm.music = sounds.AddComponent<AudioSource>();
        // The array holds one AudioSource for each SoundName value. The music source and the two
        // random-sound sources sit on the same object.
        sm.sounds = new AudioSource[Enum.GetValues(typeof(SoundsManager.SoundName)).Length];
        for (int i = 0; i < sm.sounds.Length; i++)
            sm.sounds[i] = sounds.AddComponent<AudioSource>();
        sm.randomSounds = new[] { sounds.AddComponent<AudioSource>(), sounds.AddComponent<AudioSource>() };
        Obj("AIMovesManager", Root.transform, 0, 0, 0).AddComponent<AIMovesManager>();
        Obj("CardParticles", Root.transform, 0, -5, 0).AddComponent<CardParticles>();
        Shuffle = Obj("Shuffle", Root.transform, 0, 0, 0);
        var shuffle = Shuffle.AddComponent<Shuffle>();
        // The four first and second positions all start at the Shuffle origin.
        for (int p = 0; p < 4; p++)
        {
            shuffle.firstPos.Add(Obj("FirstPos" + p, Shuffle.transform, 0, 0, 0).transform);
            shuffle.secondPos.Add(Obj("SecondPos" + p, Shuffle.transform, 0, 0, 0).transform);
        }
    }

    /// <summary>
    /// Builds player p under Root at Seats[p], turned by SeatTurn[p]. Every child uses local
    /// coordinates, so one layout is rotated onto each seat. Font and Root must already be set.
    /// </summary>
    static Player BuildPlayer(int p, FleetStack stackPrefab)
    {
        var root = Obj("Player" + p, Root.transform, 0, 0, 0);
        root.transform.position = Seats[p];
        root.transform.rotation = Quaternion.Euler(0, SeatTurn[p], 0);
        var player = root.AddComponent<Player>();
        player.id = p;
        Transform t = root.transform;

        // The board: points, money, AI coin, money pivot, portrait; the panel slides in over it at game start.
        var ctlGo = Obj("Controller" + p, t, -1.3f, 0.2f, -0.4f);
        var ctl = ctlGo.AddComponent<Controller>();
        // Points sits 0.2 nearer the centre than Money in the controller's local z.
        ctl.PointsLabel = Label("Points", ctlGo.transform, 0, 0, 0.1f);
        ctl.MoneyLabel = Label("Money", ctlGo.transform, 0, 0, -0.1f);
        ctl.MoneyPivot = Obj("MoneyPivot", ctlGo.transform, 0, 0, 0);
        ctl.aiCoin = Obj("aiCoin", ctlGo.transform, 0.2f, 0, 0).AddComponent<UISprite>();
        ctl.aiCoin.enabled = false;
        // The panel is a sibling of the controller under the player, at the same local spot, not a
        // child of it.
        ctl.PlayerPanel = Obj("PlayerPanel" + p, t, -1.3f, 0.2f, -0.4f);
        var glow = Obj("Glow", ctlGo.transform, 0, -0.01f, 0);
        Look(glow);
        // The glow starts inactive, 0.01 under the controller. ActivePlayerEffects holds a
        // reference to it.
        glow.SetActive(false);
        ctlGo.AddComponent<ActivePlayerEffects>().Glow = glow;
        player.Controller = ctl;
        player.Portrait = Obj("Portrait" + p, ctlGo.transform, -0.2f, 0, 0);
        player.Portrait.AddComponent<UISprite>();
        player.DiceShakeScore = Label("DiceShakeScore" + p, t, 0, 0.3f, 0.2f);
        player.DiceShakeButton = Obj("DiceShakeButton" + p, t, 0.5f, 0.3f, 0.2f).AddComponent<UIButton>();

        // The wallet with its 1, 5 and 10 coins and the hand hint.
        var walletGo = Obj("Wallet" + p, t, 1.6f, 0.2f, -0.4f);
        var wallet = walletGo.AddComponent<Wallet>();
        // The hand hint is 0.2 higher and 0.2 nearer the centre than the wallet. Its sprite starts
        // disabled.
        var hand = Obj("Hand" + p, t, 1.6f, 0.4f, -0.2f);
        wallet.handSprite = hand.AddComponent<UISprite>();
        wallet.handSprite.enabled = false;
        Clips(hand, "handUp", 0.5f, "handDown", 0.5f, "HandIconPulse", 1f);
        int[] values = { 1, 5, 10 };
        // The coins are 0.18 apart at x = -0.18, 0 and 0.18. For player 2 they are named Coin1_2,
        // Coin5_2 and Coin10_2, the names MoneySnap looks up.
        for (int i = 0; i < 3; i++)
        {
            var coin = Obj("Coin" + values[i] + "_" + p, walletGo.transform, -0.18f + 0.18f * i, 0, 0);
            MakeCoin(coin, values[i]);
            coin.AddComponent<DragNDrop>().returnAfterwards = true;
        }
        player.Wallet = wallet;

        // The fleet: its local x runs along the player's side, local z points down (Rx 90), as Fleet and FleetStack assume.
        var fleetGo = Obj("Fleet" + p, t, 0, 0.05f, 0.5f);
        fleetGo.transform.localRotation = Quaternion.Euler(90, 0, 0);
        var fleet = fleetGo.AddComponent<Fleet>();
        fleet.Width = 1.4f;
        fleet.FleetStackPrefab = stackPrefab;
        fleet.owner = player;
        fleet.FleetCenter = Obj("FleetCenter", fleetGo.transform, 0, 0, 0);
        // Under the x-turn, local y runs towards the centre and local z runs down. The collider is
        // therefore 1.6 along the side, 0.6 deep and 0.01 thick, shifted 0.02 down. The fleet's
        // Width of 1.4 is narrower than this collider.
        Box(fleetGo, 1.6f, 0.6f, 0.01f).center = new Vector3(0, 0, 0.02f);
        // Local z points down here, so the cover sits 0.03 under the fleet, at world y = 0.02.
        var cover = Obj("CoverPlane", fleetGo.transform, 0, 0, 0.03f);
        Look(cover);
        cover.AddComponent<ChangeColour>();
        player.Fleet = fleet;

        // The enlighter sits under the fleet's spot, 0.5 towards the centre at y = 0.02. Its
        // ChangeColour is stored on the player.
        var enl = Obj("Enlighter" + p, t, 0, 0.02f, 0.5f);
        Look(enl);
        player.Enlighter = enl.AddComponent<ChangeColour>();

        // NGUI widgets lie in their local x/y plane: the balloon faces the camera, at NGUI's pixel scale.
        var sb = Obj("SpeechBalloon" + p, t, -1.6f, 0.6f, 0.6f);
        // This sets the world rotation, not the local one, so every seat's balloon gets the same
        // 90-degree x-turn whatever the seat's turn.
        sb.transform.rotation = Quaternion.Euler(90, 0, 0);
        // At a scale of 0.002, 500 NGUI pixels span one world unit.
        Scale(sb, 0.002f, 0.002f, 0.002f);
        var balloon = sb.AddComponent<SpeechBalloon>();
        balloon.label = Label("Label", sb.transform, 0, 0.01f, 0);
        balloon.balloon = Obj("Balloon", sb.transform, 0, 0, 0).AddComponent<UISprite>();
        player.speechBalloon = balloon;
        return player;
    }

    // Card prefabs, one a line of Resources/Cards.txt: "index Type [Colour swagRoll coins [wreck]]".
    static Card[] BuildCards()
    {
        // Five colour buttons, 0.2 apart at x = -0.4 to 0.4. Each pulses between its own position
        // and a point 0.05 higher.
        var colorChoice = new GameObject("ColorChoice");
        for (int i = 0; i < Colors.Length; i++)
        {
            var c = Obj(Colors[i].ToString(), colorChoice.transform, -0.4f + 0.2f * i, 0, 0);
            Look(c);
            Box(c, 0.15f, 0.05f, 0.15f);
            var pulse = c.AddComponent<Pulse>();
            pulse.firstPos = pulse.afterPulsePos = c.transform.localPosition;
            pulse.secondPos = pulse.firstPos + new Vector3(0, 0.05f, 0);
        }
        var colorChoicePrefab = Prefab(colorChoice.AddComponent<ColorChoice>());
        var bargeCoins = new GameObject[Colors.Length];
        for (int i = 0; i < Colors.Length; i++)
        {
            // Barge coins are named after their colour, for example "BlueCoin", and each becomes a
            // prefab.
            bargeCoins[i] = new GameObject(Colors[i] + "Coin");
            Look(bargeCoins[i]);
            Engine.MakePrefab(bargeCoins[i]);
        }
        var cards = new List<Card>();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Cards.txt")))
        {
            // Lines with fewer than two fields, such as blank lines, are skipped. The object name
            // joins type and index, so "3 Ship Blue 4 2" gives "Ship3".
            string[] f = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (f.Length < 2) continue;
            var go = new GameObject(f[1] + f[0]);
            Look(go);
            Scale(go, 0.2f, 0.01f, 0.3f);
            Box(go, 1, 1, 1);
            go.AddComponent<Rigidbody>();
            go.AddComponent<CardInteractions>();
            // The second field must be a full type name found in Card's assembly. Assembly.GetType
            // returns null for an unknown name, and the cast fails if the type is not a Card.
            var card = (Card)go.AddComponent(typeof(Card).Assembly.GetType(f[1]));
            // The card's box is 1 unit in local scale, so a local y of -0.5 puts the shadow at its
            // bottom face.
            var shadow = Obj("Shadow", go.transform, 0, -0.5f, 0);
            Look(shadow);
            shadow.AddComponent<Shadow>();
            card.Shadow = shadow;
            // Every card gets a particle child, but only Ship and Barge store it.
            var particles = Obj("Particles", go.transform, 0, 0, 0).AddComponent<ParticleSystem>();
            if (card is Ship ship)
            {
                // A Ship line needs at least five fields. With "3 Ship Blue 4 2", the colour is
                // Blue, swagRoll is 4, Money is 2 and IsWreck is false. Any sixth field makes the
                // card a wreck. An unknown colour or a non-number throws.
                ship.color = (CardColor)Enum.Parse(typeof(CardColor), f[2]);
                ship.swagRoll = int.Parse(f[3]);
                ship.Money = int.Parse(f[4]);
                ship.IsWreck = f.Length > 5;
                ship.X2CoinMesh = new Mesh();
                ship.X2Material = new Material();
                ship.Particles = particles;
            }
            else if (card is Barge barge)
            {
                barge.BlueCoinPrefab = bargeCoins[0]; barge.RedCoinPrefab = bargeCoins[1]; barge.YellowCoinPrefab = bargeCoins[2];
                barge.GreenCoinPrefab = bargeCoins[3]; barge.VioletCoinPrefab = bargeCoins[4];
                barge.ColorChoicePrefab = colorChoicePrefab;
                barge.X2CoinMesh = new Mesh();
                barge.X2Material = new Material();
                barge.Particles = particles;
            }
            cards.Add(Prefab(card));
        }
        return cards.ToArray();
    }

    /// <summary>
    /// The coin prefab is left unparented and has the same shape, collider and shadow as the wallet
    /// coins, since both come from MakeCoin.
    /// </summary>
    static Coin CoinPrefab(int value)
    {
        var go = new GameObject("Coin" + value);
        MakeCoin(go, value);
        return Prefab(go.GetComponent<Coin>());
    }

    static void MakeCoin(GameObject go, int value)
    {
        Look(go);
        // A flat 0.12 by 0.12 disc, 0.02 thick. The unit box collider scales with it, and the
        // shadow again sits at the box's bottom face.
        Scale(go, 0.12f, 0.02f, 0.12f);
        Box(go, 1, 1, 1);
        go.AddComponent<Coin>().value = value;
        var shadow = Obj("Shadow", go.transform, 0, -0.5f, 0);
        Look(shadow);
        shadow.AddComponent<Shadow>();
    }

    // A point in player p's frame: x along the player's side, z towards the centre.
    static Vector3 Seat(int p, float x, float y, float z)
    {
        // The offset is turned by the seat's angle and then added to the seat centre. For player 1
        // at -90 degrees, local (x, y, z) maps to world (3.2 - z, y, x).
        return Seats[p] + Quaternion.Euler(0, SeatTurn[p], 0) * new Vector3(x, y, z);
    }

    /// <summary>
    /// Passing a null parent makes a scene-level object, as MenuScene does. The given coordinates
    /// are always local to the parent.
    /// </summary>
    internal static GameObject Obj(string name, Transform parent, float x, float y, float z)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;   // as authored: not the inverse of a scaled parent's scale
        return go;
    }

    internal static T Prefab<T>(T c) where T : Component
    {
        Engine.MakePrefab(c.gameObject);
        return c;
    }

    internal static void Scale(GameObject go, float x, float y, float z)
    {
        go.transform.localScale = new Vector3(x, y, z);
    }

    /// <summary>
    /// The collider is returned so a caller can adjust it further, as the fleet does with its
    /// centre.
    /// </summary>
    internal static BoxCollider Box(GameObject go, float x, float y, float z)
    {
        var b = go.AddComponent<BoxCollider>();
        b.size = new Vector3(x, y, z);
        return b;
    }

    /// <summary>
    /// Gives an object a blank mesh and material so it has a renderer.
    /// </summary>
    internal static void Look(GameObject go)
    {
        go.AddComponent<MeshFilter>().mesh = new Mesh();
        go.AddComponent<MeshRenderer>().material = new Material();
    }

    internal static UILabel Label(string name, Transform parent, float x, float y, float z)
    {
        var l = Obj(name, parent, x, y, z).AddComponent<UILabel>();
        l.font = Font;
        return l;
    }

    // Animation clips as name, length pairs.
    internal static void Clips(GameObject go, params object[] clips)
    {
        var a = go.AddComponent<Animation>();
        for (int i = 0; i < clips.Length; i += 2)
            a.AddClip(new AnimationClip { name = (string)clips[i], length = (float)clips[i + 1] }, (string)clips[i]);
    }
}
