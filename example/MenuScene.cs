// The menu half of the scene "MenuPrototype", built right after GameScene: MainMenuManager with its 3D menus (a mast with
// boards hanging on chains, tapped through the menu camera) and its NGUI menus (clicked), debug tools, analytics, DICE+
// pieces and ambience, named as the code's Find/FindChild/switch(name) expect. Art is blank placeholders.
// The 3D stage lies around x = -100 (menu camera looking along +z); the NGUI menus lie around x = 5000 in pixels.
using System.Collections.Generic;
using UnityEngine;
using PiratesNamespace;
using static GameScene;

public static class MenuScene
{
    /// <summary>
    /// Sprite assigns this atlas, so it must be set before the first Sprite call. Build sets it
    /// right after the menu camera.
    /// </summary>
    static UIAtlas Atlas;
    /// <summary>
    /// One checked and one unchecked material are shared by every MainMenuButtons on the 3D boards.
    /// Build creates them before any Menu3DPrefab call.
    /// </summary>
    static Material Checked, Unchecked;

    /// <summary>
    /// Reads UICamera, SceneCamera, Font, Shuffle, Manager, Players and Deck from GameScene, all of
    /// which GameScene.Build sets first.
    /// </summary>
    public static void Build()
    {
        var mm = Obj("MainMenuManager", null, -100, 0, 0).AddComponent<MainMenuManager>();
        mm.MainSceneCamera = UICamera;
        mm.SceneCamera3D = SceneCamera;
        // With identity rotation the menu camera looks along +z from 10 units in front of the
        // stage.
        mm.Camera3d = Obj("MenuCamera3D", mm.transform, 0, 0, -10).AddComponent<Camera>();
        mm.Camera3d.orthographicSize = 3;
        Checked = new Material(); Unchecked = new Material();

        // The 3D menus: the stage (shown by SwitchMenu, hidden by GameInit) and the menus spawned at MenuSpawn.
        var stage = Obj("Menu3D", mm.transform, 0, 0, 0);
        stage.AddComponent<MainMenu>();
        mm.Menu3D = stage;
        mm.MenuSpawn = Obj("MenuSpawn", stage.transform, 0, 0, 0);
        // Item order sets chain height. The first item hangs from y = 1.6, then 0.8, 0 and -0.8.
        mm.Main3dPrefab = Menu3DPrefab("Main3d", "NewGame", "Options", "HowToPlay");
        mm.Main3dPrefabResume = Menu3DPrefab("Main3dResume", "Resume", "NewGame", "Options", "HowToPlay");
        mm.Options3dPrefab = Menu3DPrefab("Options3d", "Music", "Sounds", "Back");
        mm.Pause3dPrefab = Menu3DPrefab("Pause3d", "Resume", "Options", "NewGame");
        var pirate = Obj("MainMenuPirate", stage.transform, -2.2f, -1, 1);
        Look(pirate);
        Clips(pirate, "MainMenuPirateIdle", 2f, "MainMenuPirateShoot1", 2f, "MainMenuPirateBored1", 3f, "MainMenuPirateWeaponSwingle", 2f);
        var events = pirate.AddComponent<MainScenePirateEvents>();
        events.particlesLeft = Obj("ParticlesLeft", pirate.transform, -0.3f, 0.5f, 0).AddComponent<ParticleSystem>();
        events.particlesRight = Obj("ParticlesRight", pirate.transform, 0.3f, 0.5f, 0).AddComponent<ParticleSystem>();
        pirate.AddComponent<AudioSource>();
        pirate.AddComponent<AudioSourceManager>();
        // Cloud 0 sits at y = 2.5 and takes 20 seconds. Cloud 1 sits at y = 2.0 and takes 30. Both
        // move 8 units, from x = -4 to 4, and on finishing call ResetCloud on the cloud.
        // CloudsAnimation holds the start point.
        for (int i = 0; i < 2; i++)
        {
            var cloud = Obj("Cloud" + i, stage.transform, -4, 2.5f - i * 0.5f, 3);
            Look(cloud);
            var tp = cloud.AddComponent<TweenPosition>();
            tp.from = cloud.transform.localPosition;
            tp.to = tp.from + new Vector3(8, 0, 0);
            tp.duration = 20 + 10 * i;
            tp.eventReceiver = cloud;
            tp.callWhenFinished = "ResetCloud";
            cloud.AddComponent<CloudsAnimation>().afterResetPosition = tp.from;
        }
        var ships = Obj("ShipsBackground", mm.transform, 0, 0, 4);
        mm.ShipsBackground = ships;

        // The NGUI menus, under "Menu" (DicePlusWidgetPopupEnabler turns their colliders off), in pixels.
        var menu = Obj("Menu", null, 5000, 0, 0);
        var menuCam = Obj("MenuCamera", menu.transform, 0, 0, -100).AddComponent<Camera>();
        menuCam.orthographicSize = 384;
        Atlas = Obj("Atlas", menu.transform, 0, 0, 0).AddComponent<UIAtlas>();
        var logos = Obj("LogoManager", menu.transform, 0, 0, 0).AddComponent<LogoManager>();
        logos.EnglishLogo = new Texture2D(512, 256) { name = "LogoEN" };
        logos.PolishLogo = new Texture2D(512, 256) { name = "LogoPL" };
        var init = Obj("GameInit", menu.transform, 0, 0, 0).AddComponent<GameInit>();   // before HowToPlay: Start order
        init.MainMenu = stage;

        // Player setup: seats "0".."3" with a "portrait" and a "type" button each.
        var chr = Obj("CharacterSelectionMenu", menu.transform, 0, 0, 0);
        var select = chr.AddComponent<PortraitSelect>();
        select.PortraitNames = new List<string> { "pirate1", "pirate2", "pirate3", "pirate4", "pirate5", "pirate6" };
        select.TypeNames = new List<string> { "player", "ai_easy", "ai_hard", "none" };
        select.Shuffle = GameScene.Shuffle;
        for (int i = 0; i < 4; i++)
        {
            var seat = Obj(i.ToString(), chr.transform, -360 + 240 * i, 50, 0);
            var portrait = Button("portrait", seat.transform, 0, 60, null);
            // Seat i starts with the i-th portrait name, so the first four of the six are shown.
            portrait.GetComponent<UISprite>().spriteName = select.PortraitNames[i];
            portrait.AddComponent<PlayerPortrait>();
            var type = Button("type", seat.transform, 0, -80, null);
            type.AddComponent<ScalePulser>();
            // The first pulses are staggered by half a second: 0, 0.5, 1 and 1.5 seconds.
            type.AddComponent<PlayerType>().firstPulseDelay = 0.5f * i;
            Localized(Label("Label", type.transform, 0, 0, -1), null);
            var glow = Sprite("Glow", seat.transform, 0, 60, "glow");
            glow.gameObject.AddComponent<PlayerGlowAnim>().glowSprite = glow;
        }
        MenuButton("PlayNow", chr.transform, 300, -300, "PLAY_NOW");
        // The arrow starts pulsing on start, sliding from x = 150 to 170 and back.
        var arrow = Sprite("PlayNowArrow", chr.transform, 150, -300, "arrow").gameObject.AddComponent<Pulse>();
        arrow.isPulseOnStart = true;
        arrow.firstPos = arrow.afterPulsePos = arrow.transform.localPosition;
        arrow.secondPos = arrow.firstPos + new Vector3(20, 0, 0);
        MenuButton("Back", chr.transform, -300, -300, "BACK");
        var viewCam = Obj("ShipsCamera", ships.transform, 0, 0, -10);
        viewCam.AddComponent<Camera>();
        // The viewport takes its corners, at (-500, 370) and (500, 150), from the character menu.
        // It renders the ships camera through the menu camera.
        var view = viewCam.AddComponent<UIViewport>();
        view.sourceCamera = menuCam;
        view.topLeft = Obj("ViewTopLeft", chr.transform, -500, 370, 0).transform;
        view.bottomRight = Obj("ViewBottomRight", chr.transform, 500, 150, 0).transform;
        view.fullSize = 3;
        mm.CharacterSelectionMenu = chr;

        // Options: check boxes are the 3D Music/Sounds boards; here credits, more games, languages and the options pirate.
        var opt = Obj("OptionsBG", menu.transform, 0, 0, 0);
        opt.AddComponent<GameSettingsManager>();
        opt.AddComponent<LanguageSwitcher>();
        MenuButton("Credits", opt.transform, 300, -200, "CREDITS");
        MenuButton("MoreGames", opt.transform, 300, -280, "MORE_GAMES");
        var table = Obj("OptionsTable", opt.transform, -300, -250, 0);
        Look(table);
        table.AddComponent<Animation>();
        var optPirate = Obj("OptionsPirate", opt.transform, -300, -150, 0);
        Look(optPirate);
        Clips(optPirate, "OptionsPirateAnimIdle", 2f, "OptionsPirateAnimPunch", 1.5f, "OptionsPirateAnimRelax", 1f, "OptionsPirateAnim", 1f);
        var optAnim = optPirate.AddComponent<OptionsPirateAnim>();
        optAnim.tableObj = table;
        optAnim.table = table.GetComponent<Animation>();
        // The table's Animation gets no clips here. The shake clip is given to OptionsPirateAnim
        // separately.
        optAnim.tableShake = new AnimationClip("TableShake", 0.5f);
        optPirate.AddComponent<AudioSource>();
        optPirate.AddComponent<AudioSourceManager>();
        var compass = Obj("Compass", opt.transform, -150, -250, 0);
        Look(compass);
        var needle = Obj("Needle", compass.transform, 0, 0, -1);
        Look(needle);
        needle.AddComponent<CompassNeedle>();
        var candle = Obj("Candle", opt.transform, -450, -250, 0);
        candle.AddComponent<Light>();
        candle.AddComponent<CandleLightAnim>();
        mm.OptionsBG = opt;

        // The main menu's NGUI layer: logo, quit board, room for Resume.
        var bg = Obj("MainMenuBG", menu.transform, 0, 0, 0);
        var logo = Obj("Logo", bg.transform, 0, 280, 0);
        logo.AddComponent<UITexture>();
        logo.AddComponent<Logo>();
        var newGameBoard = Sprite("NewGameBoard", bg.transform, 300, 60, "board").gameObject;
        var optionsBoard = Sprite("OptionsBoard", bg.transform, 300, -20, "board").gameObject;
        // MenuResume sits on the same spot as NewGameBoard, and MakeRoomForResume holds both
        // boards.
        var room = Sprite("MenuResume", bg.transform, 300, 60, "board").gameObject.AddComponent<MakeRoomForResume>();
        room.NewGame = newGameBoard;
        room.Options = optionsBoard;
        var toExit = MenuButton("ToExit", bg.transform, 420, -330, "EXIT");
        toExit.AddComponent<DestroyIOS>();
        mm.ExitButton = toExit;
        // The quit board starts hidden. It holds a localized question and Exit and Cancel buttons.
        var quit = Sprite("QuitBoard", bg.transform, 0, 0, "board").gameObject;
        Localized(Label("Question", quit.transform, 0, 60, -1), "EXIT_QUESTION");
        MenuButton("Exit", quit.transform, -120, -60, "EXIT");
        MenuButton("Hide", quit.transform, 120, -60, "CANCEL");
        quit.SetActive(false);
        mm.QuitBoard = quit;
        mm.MainMenuBG = bg;

        // In game: the pause button (the 3D pause menu), mute, speed, and the old pause popup.
        var ingame = Obj("InGameMenu", menu.transform, 0, 0, 0);
        MenuButton("Pause", ingame.transform, 440, 340, "PAUSE");
        MenuButton("SoundOnOff", ingame.transform, 440, 260, null);
        MenuButton("x1", ingame.transform, -460, 340, null);
        MenuButton("x10", ingame.transform, -360, 340, null);
        var pauseButton = Button("PauseButton", ingame.transform, 440, 180, null).AddComponent<PauseButton>();
        var popup = Obj("PauseMenu", ingame.transform, 0, 0, -5);
        popup.AddComponent<PauseMenu>().BackGroud = Sprite("Background", popup.transform, 0, 0, "black").gameObject;
        // Cancel sits at x = -120 and Restart at x = 120. Each button's label key is its name
        // upper-cased, and each gets the main menu layer and the resume board.
        foreach (string b in new[] { "Cancel", "Restart" })
        {
            var ib = Button(b, popup.transform, b == "Cancel" ? -120 : 120, 0, b.ToUpper()).AddComponent<InGameButtons>();
            ib.Menu = bg;
            ib.MenuResume = room.gameObject;
        }
        Button("RestartGame", popup.transform, 0, -100, "RESTART").AddComponent<RestartGame>();
        // The popup starts hidden. The pause button and GameInit both refer to it.
        popup.SetActive(false);
        pauseButton.mainMenu = popup;
        init.PauseMenu = popup;
        init.InGameMenu = ingame;
        mm.InGameMenu = ingame;

        // Game over: the end screen's rows, Play again, Back to main.
        var over = Obj("GameOverBG", menu.transform, 0, 0, 0);
        var end = over.AddComponent<EndScreen>();
        end.PortraitToFill = new List<GameObject>();
        end.CoinsToFill = new List<GameObject>();
        end.PointsToFill = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            // Rows at y = 200, 100, 0 and -100 each hold a portrait, coins and points, filled by
            // EndScreen.
            var row = Obj("Row" + i, over.transform, 0, 200 - 100 * i, 0);
            end.PortraitToFill.Add(Sprite("Portrait", row.transform, -200, 0, "pirate1").gameObject);
            end.CoinsToFill.Add(Label("Coins", row.transform, 0, 0, 0).gameObject);
            end.PointsToFill.Add(Label("Points", row.transform, 200, 0, 0).gameObject);
        }
        end.Particles = Prefab(new GameObject("EndParticles").AddComponent<ParticleSystem>()).gameObject;
        MenuButton("PlayAgain", over.transform, 300, -300, "PLAY_AGAIN");
        MenuButton("BackToMain", over.transform, -300, -300, "BACK");
        mm.GameOverBG = over;

        var more = Obj("MoreGamesBG", menu.transform, 0, 0, 0);
        MenuButton("Back", more.transform, -300, -300, "BACK");
        mm.MoreGamesBG = more;

        // Credits: the list scrolls in its clipped panel; CreditsManage keeps its entries numbered.
        var credits = Obj("CreditsBG", menu.transform, 0, 0, 0);
        MenuButton("Back", credits.transform, -300, -300, "BACK");
        var clip = Obj("CreditsPanel", credits.transform, 0, 0, 0).AddComponent<UIPanel>();
        // The clip range is 800 by 500 centred on the panel. The list starts 200 up and its cells
        // are 40 apart.
        clip.clipRange = new Vector4(0, 0, 800, 500);
        var list = Obj("CreditsList", clip.transform, 0, 200, 0);
        Box(list, 800, 500, 0);
        list.AddComponent<Credits>();
        var grid = list.AddComponent<UIGrid>();
        grid.arrangement = UIGrid.Arrangement.Vertical;
        grid.cellHeight = 40;
        grid.sorted = true;
        var manage = list.AddComponent<CreditsManage>();
        manage.normalFont = manage.semiboldFont = Font;
        string[] names = { "1000.SEMIBOLD(Game design)", "1001.NORMAL(Pirate crew)", "1002.EMPTY", "1003.SEMIBOLD(Programming)", "1004.NORMAL(Deck hands)" };
        // The label text is whatever sits inside the parentheses, so "1000.SEMIBOLD(Game design)"
        // shows "Game design". "1002.EMPTY" has no parenthesis and gets "". The four-digit
        // prefixes keep name order the same as numeric order.
        foreach (string n in names)
            Label(n, list.transform, 0, 0, 0).text = n.Contains("(") ? n.Substring(n.IndexOf('(') + 1).TrimEnd(')') : "";
        mm.CreditsBG = credits;

        // How to play: pages in a draggable panel, arrows, page buttons, finish (first run) and back (from the menu);
        // the sliding help screens with their dots and close button.
        var how = Obj("HowToPlayBG", menu.transform, 0, 0, 0);
        how.AddComponent<HowToPlay>().MainMenu = stage;
        var manager = how.AddComponent<HowToPlayManage>();
        manager.Slider = Obj("Slider", how.transform, 0, 0, 0);
        manager.Slider.AddComponent<UIPanel>();
        manager.Slider.AddComponent<UIDraggablePanel>();
        manager.Grid = Obj("Grid", manager.Slider.transform, 0, 0, 0);
        // Pages are 1024 pixels apart in the draggable panel. Their buttons sit at x = -90, -30,
        // 30 and 90.
        manager.Grid.AddComponent<UIGrid>().cellWidth = 1024;
        manager.Pages = new GameObject[4];
        var pageButtons = Obj("PageButtons", how.transform, 0, -300, 0);
        for (int i = 0; i < 4; i++)
        {
            manager.Pages[i] = Sprite("Page" + (i + 1), manager.Grid.transform, 0, 0, "page" + (i + 1)).gameObject;
            var pb = Button("PageButton" + i, pageButtons.transform, -90 + 60 * i, 0, null).AddComponent<HowToPlayButton>();
            pb.buttonNum = i;
            pb.sprite = pb.GetComponent<UISprite>();
        }
        manager.ArrowLeft = Button("ArrowLeft", how.transform, -460, 0, null);
        manager.ArrowLeft.AddComponent<ButtonLeft>();
        manager.ArrowRight = Button("ArrowRight", how.transform, 460, 0, null);
        manager.ArrowRight.AddComponent<ButtonRight>();
        var finish = Button("Finish", how.transform, 300, -300, null).AddComponent<ButtonFinish>();
        finish.HowToPlay = how;
        finish.MainMenu = stage;
        MenuButton("Back", how.transform, -300, -300, "BACK");
        var help = Obj("HelpScreens", how.transform, 0, 0, -2);
        var slide = help.AddComponent<Slide>();
        slide.MyCamera = menuCam.gameObject;
        // Three help screens, with dots at x = -30, 0 and 30. Only the first dot starts red.
        for (int i = 0; i < 3; i++)
        {
            slide.HelpScreens.Add(Sprite("Help" + (i + 1), help.transform, 0, 0, "help" + (i + 1)).gameObject);
            slide.Dots.Add(Sprite("Dot" + i, how.transform, -30 + 30 * i, -250, i == 0 ? "Dot_red" : "Dot_white").gameObject);
        }
        Button("Close", help.transform, 460, 340, null).AddComponent<Close>();
        init.HowToPLay = how;
        mm.HowToPlay = how;

        var popUp = Obj("PopUp", menu.transform, 0, 0, -10);
        popUp.SetActive(false);
        // MainMenuBG, HowToPlayBG and the 3D stage stay active. These seven and PopUp start
        // hidden.
        foreach (var go in new[] { chr, opt, ingame, over, more, credits, ships })
            go.SetActive(false);

        // Cross references into the game half.
        Manager.MainMenu = stage;
        Manager.PopUp = popUp;
        Manager.EndScreenToFill = end;
        // Portraits follow seat order, one per player from BuildPlayer.
        Manager.Portraits = Players.ConvertAll(p => p.Portrait);
        // CardShuffle joins the Shuffle component on the same object that PortraitSelect was
        // given.
        GameScene.Shuffle.AddComponent<CardShuffle>();

        // Debug tools, analytics, DICE+ pieces.
        var dbg = Obj("Debug", null, 0, 0, 0);
        dbg.AddComponent<HUDFPS>();
        dbg.AddComponent<GameVersion>();
        dbg.AddComponent<SpecialCardsSelectionDebug>();
        // The card debug log rides on the Momento card (the debug insert's default card): its preview flags each frame.
        System.Array.Find(GameScene.Deck.cardManager.cards, c => c is Momento).gameObject.AddComponent<CardDebug>();
        var flurry = Obj("Flurry", null, 0, 0, 0);
        flurry.AddComponent<FlurryManager>();
        flurry.AddComponent<FlurryIOSUseexample>();
        Obj("DicePlusWidget", null, 0, 0, 0).AddComponent<DicePlusWidgetPopupEnabler>();
        var gestures = Obj("DiceGestures", null, 0, 0, 0);
        // Six entries, all true, one for each face of the die.
        gestures.AddComponent<DiceTapGesture>().EnabledFaces = new[] { true, true, true, true, true, true };
        gestures.AddComponent<DiceLongPressGesture>().EnabledFaces = new[] { true, true, true, true, true, true };
        gestures.AddComponent<DiceShakeGesture>();
        gestures.AddComponent<DiceTurnGesture>();
    }

    // A 3D menu: a mast (swung in by MastAnim) with a board on a chain per item; a board is tapped through Camera3d.
    static GameObject Menu3DPrefab(string name, params string[] items)
    {
        var root = new GameObject(name);
        var force = root.AddComponent<ApplyForceOnClick>();
        // The mast is turned 90 degrees about y and given a kinematic body. Only the chains and
        // boards are driven by physics.
        var mast = Obj("MasztMaster", root.transform, 0, 0, 1);
        mast.transform.localRotation = Quaternion.Euler(0, 90, 0);
        Look(mast);
        Box(mast, 0.2f, 6, 0.2f);
        mast.AddComponent<Rigidbody>().isKinematic = true;
        root.AddComponent<MastAnim>().MasterMast = mast;
        var limit = new ChainsParameters.JointLimit { Limit = 0.1f, Spring = 10, Damper = 1 };
        var chains = root.AddComponent<ChainsParameters>();
        // All five joint limits are given the same limit, spring and damper values.
        chains.LinearLimit = chains.LowAngularXLimit = chains.HighAngularXLimit = chains.AngularYLimit = chains.AngularZLimit = limit;
        for (int i = 0; i < items.Length; i++)
        {
            // Each chain hangs 1 unit in front of the mast and 0.8 lower than the one before. Its
            // board hangs 0.3 below it.
            var chain = Obj("Chain" + i, mast.transform, 0, 1.6f - 0.8f * i, -1);
            chain.AddComponent<Rigidbody>();
            chain.AddComponent<ConfigurableJoint>();
            chain.AddComponent<ChainTransformReset>();
            chain.AddComponent<SwapBodies>();
            var item = Obj(items[i], chain.transform, 0, -0.3f, 0);
            Look(item);
            Box(item, 1.4f, 0.5f, 0.1f);
            item.AddComponent<Rigidbody>();
            if (items[i] == "Resume") item.AddComponent<UIButton>();
            // Only Music and Sounds get a checkBox. It sits 0.06 in front of the 0.1-thick board,
            // just past its face.
            if (items[i] == "Music" || items[i] == "Sounds") Look(Obj("checkBox", item.transform, 0.5f, 0, -0.06f));
            var b = item.AddComponent<MainMenuButtons>();
            b.checkedMaterial = Checked;
            b.unCheckedMaterial = Unchecked;
            item.AddComponent<TableButton>();
            // Only menus that have a NewGame item give ApplyForceOnClick a board; Options3d leaves
            // it unset.
            if (items[i] == "NewGame") force.NewGame = item;
        }
        Engine.MakePrefab(root);
        return root;
    }

    /// <summary>
    /// Sprites always lie at z = 0 in their parent's pixel frame.
    /// </summary>
    static UISprite Sprite(string name, Transform parent, float x, float y, string sprite)
    {
        var s = Obj(name, parent, x, y, 0).AddComponent<UISprite>();
        s.atlas = Atlas;
        s.spriteName = sprite;
        return s;
    }

    static UILabel Localized(UILabel l, string key)
    {
        // A label is scaled 30 by 30 in the pixel frame. A null key is allowed, as on the seat
        // type labels.
        Scale(l.gameObject, 30, 30, 1);
        l.I18nId = key;
        l.gameObject.AddComponent<LocalizedAsset>();
        return l;
    }

    // An NGUI button: sprite, collider, UIButton, and a localized label fitted to the button when a key is given.
    static GameObject Button(string name, Transform parent, float x, float y, string key)
    {
        var go = Sprite(name, parent, x, y, "button").gameObject;
        // The collider is 200 by 60 pixels. ScaleLabel is added only when a key gives the button a
        // label.
        Box(go, 200, 60, 0);
        go.AddComponent<UIButton>();
        if (key != null)
            Localized(Label("Label", go.transform, 0, 0, -1), key).gameObject.AddComponent<ScaleLabel>();
        return go;
    }

    static GameObject MenuButton(string name, Transform parent, float x, float y, string key)
    {
        // Differs from Button only by MainMenuButtons, so only these buttons are handled by that
        // component.
        var go = Button(name, parent, x, y, key);
        go.AddComponent<MainMenuButtons>();
        return go;
    }
}
