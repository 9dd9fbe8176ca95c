/*
 * Builds the two scenes that Game.Boot registers. Intro gets a camera, a cutscene video player and
 * a spinner. Cysavik_Testing gets three corals, the managers on one Game object, five tools, and a
 * screen-space canvas of menus, HUD, results, leaderboard, name entry, QTE dial and cursor. Small
 * helpers create each child at a local position: under a RectTransform, Picture makes a UI Image
 * placed in canvas pixels; elsewhere it makes a SpriteRenderer placed in world units. Components
 * are wired to each other by field, often through shared arrays and chained assignments, before
 * End lifts everything to the top of the scene.
 */
using System;
using FMODUnity;
using TMPro;
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The host's part of the game's two scenes, as Unity would load them: each is built under an
/// inactive root with every field wired, then its objects are activated at the top of the scene.
/// Art is missing: every sprite is a blank placeholder with a name.
/// </summary>
public static class Scenes
{
    public static void Intro()
    {
        // Components added below this inactive root get no Awake until End moves their objects out
        // of it.
        Transform scene = Begin("Intro");
        MainCamera(scene);
        GameObject cutscene = Add(scene, "Cutscene");
        StartCutscene start = cutscene.AddComponent<StartCutscene>();
        start.videoPlayer = cutscene.AddComponent<VideoPlayer>();
        start.introVideo = new VideoClip { name = "IntroVideo", length = 3 };
        // The root is not a RectTransform, so the spinner is a SpriteRenderer at world position
        // (7, -4).
        Picture(scene, "Spinner", 7, -4).AddComponent<SpinnerRotator>();
        End(scene);
    }

    public static void Reef()
    {
        Transform scene = Begin("Cysavik_Testing");
        MainCamera(scene);
        Transform cams = Add(scene, "Cameras").transform;
        Transform prefabs = Add(scene, "Prefabs").transform;
        // Prefabs is made inactive before End lifts it to the top, so it stays inactive there. Its
        // templates (fish, ranks, leaderboard row) never wake or update.
        prefabs.gameObject.SetActive(false);

        GameObject game = Add(scene, "Game");
        // In this host, components on one object wake, start and update in the order they are
        // added here.
        GameManager gameManager = game.AddComponent<GameManager>();
        RoundManager round = game.AddComponent<RoundManager>();
        ScoreManager score = game.AddComponent<ScoreManager>();
        CameraController cameras = game.AddComponent<CameraController>();
        game.AddComponent<ToolButtonManager>();
        MusicManager music = game.AddComponent<MusicManager>();
        game.AddComponent<Mouseclick>().clickSFX = Sound("UI/Click");
        game.AddComponent<LeaderboardManager>();
        FishMinigame fishGame = game.AddComponent<FishMinigame>();
        IceQTE qte = game.AddComponent<IceQTE>();
        music.hubMusic = Sound("Music/Hub");
        music.gameplayMusic = Sound("Music/Gameplay");

        GameObject toolObject = Add(scene, "ToolManager");
        ToolManager tools = toolObject.AddComponent<ToolManager>();
        tools.needle = toolObject.AddComponent<NeedleTool>();
        tools.sponge = toolObject.AddComponent<SpongeTool>();
        tools.seaweed = toolObject.AddComponent<SeaweedTool>();
        tools.ice = toolObject.AddComponent<IceTool>();
        tools.fish = toolObject.AddComponent<FishTool>();
        // The chained assignment gives needle, sponge and seaweed the same select sound; ice and
        // fish get their own sounds below.
        tools.needle.selectToolSFX = tools.sponge.selectToolSFX = tools.seaweed.selectToolSFX = Sound("SFX/SelectTool");
        tools.sponge.holdLoopSFX = Sound("SFX/SpongeLoop");
        tools.seaweed.useToolSuccessSFX = Sound("SFX/Seal");
        tools.ice.selectIceSFX = Sound("SFX/SelectIce");
        tools.fish.selectFishSFX = Sound("SFX/SelectFish");
        tools.ice.qte = qte;
        tools.fish.minigame = fishGame;

        cameras.mainMenuCam = Add(cams, "MainMenu").AddComponent<CinemachineCamera>();
        cameras.overviewCam = Add(cams, "Overview").AddComponent<CinemachineCamera>();
        cameras.endGameCam = Add(cams, "End").AddComponent<CinemachineCamera>();
        cameras.cameraMoveSFX = Sound("SFX/CameraMove");
        Coral[] corals = new Coral[3];
        for (int i = 0; i < corals.Length; i++)
            corals[i] = MakeCoral(scene, cams, "Coral" + (i + 1), -6 + 6 * i, score);
        // All three managers hold the same array instance, not copies.
        cameras.corals = score.corals = round.corals = corals;
        // Camera i belongs to coral i, since ConvertAll keeps the order.
        cameras.coralCameras = Array.ConvertAll(corals, c => c.coralCam);

        // The fish template lies under the inactive Prefabs object, so it is a SpriteRenderer with
        // a 0.5-unit trigger box.
        GameObject fish = Picture(prefabs, "Fish", 0, 0);
        fish.AddComponent<FishController>();
        Box(fish, 0.5f, 0.5f, true, "Untagged");
        fishGame.fishPrefabs = new[] { fish };
        fishGame.fishTool = tools.fish;
        fishGame.reachAlgaeSFX = Sound("SFX/ReachAlgae");

        // The canvas is a RectTransform, so every Picture below it is a UI Image. Its positions
        // are the pixel coordinates that Game.Point sends straight to the mouse.
        Transform canvas = UI(scene, "Canvas", 0, 0).transform;
        canvas.gameObject.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;

        GameObject menu = round.mainMenuPanel = UI(canvas, "MainMenu", 0, 0);
        MainMenuController menuController = menu.AddComponent<MainMenuController>();
        // The menu buttons stack at x 960, y 700 down to 400 in steps of 100. Each one swaps to a
        // sprite named after it plus "Hover".
        MenuButton(menu.transform, "Start", 700, round.StartGame);
        MenuButton(menu.transform, "Tutorial", 600, menuController.OpenTutorial);
        MenuButton(menu.transform, "Credits", 500, menuController.OpenCredits);
        MenuButton(menu.transform, "Quit", 400, menuController.QuitGame);
        menuController.tutorialPanel = UI(menu.transform, "TutorialPanel", 0, 0);
        Transform tutorial = menuController.tutorialPanel.transform;
        menuController.tutorialPages = new[] { Picture(tutorial, "Page1", 960, 540), Picture(tutorial, "Page2", 960, 540), Picture(tutorial, "Page3", 960, 540) };
        menuController.forwardButton = Button(tutorial, "Forward", 1160, 200, menuController.NextPage);
        // Forward and Close are placed at the same point, (1160, 200).
        menuController.closeButton = Button(tutorial, "Close", 1160, 200, menuController.CloseTutorial);
        Button(tutorial, "Back", 760, 200, menuController.PreviousPage);
        menuController.creditsPanel = UI(menu.transform, "CreditsPanel", 0, 0);
        Button(menuController.creditsPanel.transform, "Close", 960, 200, menuController.CloseCredits);

        round.countdownPanel = UI(canvas, "Countdown", 0, 0);
        round.countdownText = Text(round.countdownPanel.transform, "Text", 960, 540);
        round.timerText = Text(canvas, "Timer", 960, 1040);
        gameManager.healthText = Text(canvas, "Health", 960, 980);
        // The round manager gets the GameObject of the same text that the game manager writes to.
        round.healthText = gameManager.healthText.gameObject;

        GameObject toolsPanel = UI(canvas, "Tools", 0, 0);
        round.toolsPanel = gameManager.toolsPanel = toolsPanel;
        // Tool buttons run along y 100 at x 160 to 800, 160 apart. Each lit sprite is named after
        // the tool plus "Lit".
        tools.needle.buttonVisual = ToolButton(toolsPanel.transform, "Needle", 160, tools.needle.SelectNeedle);
        tools.sponge.buttonVisual = ToolButton(toolsPanel.transform, "Sponge", 320, tools.sponge.SelectSponge);
        tools.seaweed.buttonVisual = ToolButton(toolsPanel.transform, "Seaweed", 480, tools.seaweed.SelectSeaweed);
        tools.ice.buttonVisual = ToolButton(toolsPanel.transform, "Ice", 640, tools.ice.SelectIce);
        tools.fish.buttonVisual = ToolButton(toolsPanel.transform, "Fish", 800, tools.fish.SelectFish);
        Button(toolsPanel.transform, "Previous", 1500, 100, cameras.PreviousCoral);
        Button(toolsPanel.transform, "Next", 1700, 100, cameras.NextCoral);
        Button(toolsPanel.transform, "Back", 1850, 1000, gameManager.BackToOverview);

        round.roundEndPanel = UI(canvas, "RoundEnd", 0, 0);
        Transform end = round.roundEndPanel.transform;
        score.issuesFixedText = Text(end, "Fixes", 800, 700);
        score.scoreText = Text(end, "Score", 1120, 700);
        score.rankSpawnParent = UI(end, "Rank", 960, 540).transform;
        score.coralIndicators = new CoralStatusIndicator[corals.Length];
        for (int i = 0; i < corals.Length; i++)
        {
            // The three status icons sit at x 760, 960 and 1160, and indicator i watches coral i.
            CoralStatusIndicator indicator = Picture(end, "Status" + (i + 1), 760 + 200 * i, 350).AddComponent<CoralStatusIndicator>();
            indicator.coral = corals[i];
            indicator.image = indicator.GetComponent<Image>();
            indicator.aliveSprite = Art("StatusAlive");
            indicator.deadSprite = Art("StatusDead");
            score.coralIndicators[i] = indicator;
        }
        Button(end, "Continue", 960, 150, round.OpenNameInputPanel);
        GameObject[] ranks = new GameObject[6];
        for (int i = 0; i < ranks.Length; i++)
            (ranks[i] = Image(prefabs, "Rank" + "SABCDF"[i], 0, 0)).AddComponent<RankAnimation>();
        // The array order S, A, B, C, D, F maps onto the six grade fields.
        score.rankS = ranks[0];
        score.rankA = ranks[1];
        score.rankB = ranks[2];
        score.rankC = ranks[3];
        score.rankD = ranks[4];
        score.rankF = ranks[5];
        score.failFGradeEvent = Sound("SFX/GradeF");
        score.lowGradeEvent = Sound("SFX/GradeLow");
        score.highGradeEvent = Sound("SFX/GradeHigh");

        round.leaderboardPanel = UI(canvas, "Leaderboard", 0, 0);
        // Set inactive before End, so the panel starts hidden and its LeaderboardUI does not wake
        // until shown.
        round.leaderboardPanel.SetActive(false);
        LeaderboardUI board = round.leaderboardPanel.AddComponent<LeaderboardUI>();
        board.contentParent = UI(round.leaderboardPanel.transform, "Content", 960, 800).transform;
        board.emptyMessage = Text(round.leaderboardPanel.transform, "Empty", 960, 540);
        board.emptyMessage.text = "No scores yet";
        Button(round.leaderboardPanel.transform, "PlayAgain", 760, 150, round.PlayAgain);
        Button(round.leaderboardPanel.transform, "MainMenu", 1160, 150, round.ReturnToMainMenu);
        // The row template's four text columns sit at x -300, -100, 100 and 300 relative to the
        // row.
        GameObject row = UI(prefabs, "Row", 0, 0);
        board.rowPrefab = row.AddComponent<LeaderboardRow>();
        board.rowPrefab.placementText = Text(row.transform, "Place", -300, 0);
        board.rowPrefab.nameText = Text(row.transform, "Name", -100, 0);
        board.rowPrefab.scoreText = Text(row.transform, "Score", 100, 0);
        board.rowPrefab.gradeText = Text(row.transform, "Grade", 300, 0);

        round.nameInputPanel = UI(canvas, "NameInput", 0, 0);
        round.nameInputPanel.SetActive(false);
        NameInputPanel nameInput = round.nameInputPanel.AddComponent<NameInputPanel>();
        // The field lives at Canvas/NameInput/Name, the path Game's type command needs.
        nameInput.nameInput = UI(round.nameInputPanel.transform, "Name", 960, 540).AddComponent<TMP_InputField>();
        nameInput.thisPanel = round.nameInputPanel;
        nameInput.leaderboardPanel = round.leaderboardPanel;
        nameInput.leaderboardUI = board;
        nameInput.scoreManager = score;
        Button(round.nameInputPanel.transform, "Submit", 960, 400, nameInput.SubmitName);

        // The round manager and the QTE share one panel object.
        round.qtePanel = qte.qtePanel = UI(canvas, "QTE", 0, 0);
        round.qtePanel.AddComponent<DebugSetActive>();
        round.iceQTE = qte;
        qte.iceTool = tools.ice;
        Picture(round.qtePanel.transform, "Dial", 960, 540);
        GameObject hand = Picture(round.qtePanel.transform, "Hand", 960, 540);
        hand.AddComponent<QTEHand>();
        // The hand's 30-pixel trigger is shifted 150 pixels up, the same radius as the ring of hit
        // points built below.
        Box(hand, 30, 30, true, "Untagged").offset = new Vector2(0, 150);
        qte.hand = (RectTransform)hand.transform;
        qte.hitPoints = new GameObject[8];
        for (int i = 0; i < qte.hitPoints.Length; i++)
        {
            // The eight points go clockwise from the top, 45 degrees apart. i=0 gives (960, 690),
            // and i=2 gives a = pi/2, so (1110, 540).
            float a = i * Mathf.PI / 4f;
            qte.hitPoints[i] = Picture(round.qtePanel.transform, "Point" + i, 960 + 150 * (float)Math.Sin(a), 540 + 150 * (float)Math.Cos(a));
            // Each hit point is a solid 40-pixel box tagged QTE_Success.
            Box(qte.hitPoints[i], 40, 40, false, "QTE_Success");
        }

        // The cursor is added after every other canvas child.
        GameObject cursor = Picture(canvas, "Cursor", 960, 540);
        UICursor uiCursor = cursor.AddComponent<UICursor>();
        uiCursor.cursorImage = cursor.GetComponent<Image>();
        uiCursor.cursorRect = (RectTransform)cursor.transform;
        uiCursor.canvas = canvas.GetComponent<Canvas>();
        uiCursor.baseSprite = Art("CursorBase");
        uiCursor.needleSprite = Art("CursorNeedle");
        uiCursor.spongeSprite = Art("CursorSponge");
        uiCursor.seaweedSprite = Art("CursorSeaweed");
        uiCursor.iceSprite = Art("CursorIce");
        uiCursor.fishSprite = Art("CursorFish");
        uiCursor.pressedSprite = Art("CursorPressed");

        round.fishMinigame = fishGame;
        round.cameraController = gameManager.cameraController = cameras;
        round.scoreManager = score;
        round.spongeTool = tools.sponge;
        End(scene);
    }

    /// <summary>
    /// Builds one coral at world x under the scene, with its camera under cams. It returns the
    /// Coral with its fields wired.
    /// </summary>
    static Coral MakeCoral(Transform scene, Transform cams, string name, float x, ScoreManager score)
    {
        GameObject go = Picture(scene, name, x, 0);
        Coral coral = go.AddComponent<Coral>();
        IssueController issues = go.AddComponent<IssueController>();
        coral.issueController = issues;
        // A solid 3 by 3 box tagged Coral.
        coral.focusCollider = Box(go, 3, 3, false, "Coral");
        coral.scoreManager = score;
        // The camera shares the coral's name, so Game finds it as Cameras/Coral1 and so on.
        coral.coralCam = Add(cams, name).AddComponent<CinemachineCamera>();
        coral.alertIcon = Picture(go.transform, "Alert", 0, 2);
        AlertPulse pulse = coral.alertIcon.AddComponent<AlertPulse>();
        pulse.coral = coral;
        pulse.pulseSFX = Sound("SFX/Alert");
        coral.deadState = Picture(go.transform, "Dead", 0, 0);
        coral.aliveState = Picture(go.transform, "Alive", 0, 0);
        coral.aliveState.AddComponent<AliveDance>().danceTransform = coral.aliveState.transform;
        issues.healthyState = Picture(go.transform, "Healthy", 0, 0);
        // The particle system and its auto-player sit on one Poof object inside Healthy. The coral
        // keeps the auto-player and the issue controller keeps the particles.
        GameObject poof = Add(issues.healthyState.transform, "Poof");
        issues.healthyPoof = poof.AddComponent<ParticleSystem>();
        coral.healthyPoofAutoPlay = poof.AddComponent<AutoPlayOnEnable>();

        issues.garbageIssue = Add(go.transform, "Garbage");
        // Garbage is a can and a bag, each a solid 1-unit box tagged Garbage, half a unit off
        // centre.
        issues.garbageIssue.AddComponent<GarbageVariation>().garbagePieces = new[] { Piece(issues.garbageIssue, "Can", -0.5f, 0.5f, "Garbage", false), Piece(issues.garbageIssue, "Bag", 0.5f, -0.5f, "Garbage", false) };

        issues.inkIssue = Add(go.transform, "Ink");
        Texture2D ink = new Texture2D(20, 20, TextureFormat.RGBA32, false);
        // Index i covers x = i % 20 and y = i / 20, so all 400 pixels get the same dark colour.
        for (int i = 0; i < 400; i++) ink.SetPixel(i % 20, i / 20, new Color(0.1f, 0.1f, 0.2f));
        // 20 pixels per unit make this 20-pixel sprite one world unit across, the size of the
        // Sponge box below.
        issues.inkIssue.AddComponent<SpriteRenderer>().sprite = Named(Sprite.Create(ink, new Rect(0, 0, 20, 20), new Vector2(0.5f, 0.5f), 20), "Ink");
        ErasableSprite erasable = issues.inkIssue.AddComponent<ErasableSprite>();
        erasable.cleanedSprite = Picture(issues.inkIssue.transform, "Cleaned", 0, 0);
        erasable.healthySprite = Picture(issues.inkIssue.transform, "Healthy", 0, 0);
        Box(issues.inkIssue, 1, 1, false, "Sponge");

        issues.brokenIssue = Add(go.transform, "Broken");
        // Two broken versions mirror each other. Branch1 puts its piece at (1.5, -1.2) and its
        // target at (0.3, 0.8), and Branch2 uses the negatives of the x values.
        issues.brokenIssue.AddComponent<BrokenVariation>().brokenVersions = new[] { Branch(issues.brokenIssue, "Branch1", 1.5f, 0.3f), Branch(issues.brokenIssue, "Branch2", -1.5f, -0.3f) };

        issues.hotIssue = Picture(go.transform, "Hot", 0, 0);
        // The heat issue is a solid 2 by 2 box tagged Ice.
        Box(issues.hotIssue, 2, 2, false, "Ice");

        issues.fishIssue = Add(go.transform, "Fish");
        // The algae are trigger boxes tagged Fish, at (-1, 0) and (-1, -0.5).
        issues.fishIssue.AddComponent<AlgaeVariation>().algaePieces = new[] { Piece(issues.fishIssue, "Algae1", -1, 0, "Fish", true), Piece(issues.fishIssue, "Algae2", -1, -0.5f, "Fish", true) };
        Add(go.transform, "FishSpawn", 2, 0).AddComponent<FishSpawnPoint>();
        Transform bounds = Add(go.transform, "Bounds").transform;
        // Out-of-bounds triggers close off the area below, above and to the left of the coral.
        // Each is one unit thick and six long.
        Box(Add(bounds, "Bottom", 0, -2.5f), 6, 1, true, "OutOfBounds");
        Box(Add(bounds, "Top", 0, 2.5f), 6, 1, true, "OutOfBounds");
        Box(Add(bounds, "Left", -3, 0), 1, 6, true, "OutOfBounds");
        return coral;
    }

    /// <summary>
    /// Builds one broken version with a piece and the target that BrokenPiece snaps it to.
    /// </summary>
    static GameObject Branch(GameObject broken, string name, float pieceX, float targetX)
    {
        GameObject version = Add(broken.transform, name);
        GameObject piece = Piece(version, "Piece", pieceX, -1.2f, "Seaweed", false);
        piece.AddComponent<BrokenPiece>().snapTarget = Add(version.transform, "Target", targetX, 0.8f).transform;
        return version;
    }

    static GameObject Piece(GameObject parent, string name, float x, float y, string tag, bool trigger)
    {
        GameObject piece = Picture(parent.transform, name, x, y);
        // The name "Piece", used only by Branch, picks a 0.6-unit box; garbage and algae get 1
        // unit.
        Box(piece, name == "Piece" ? 0.6f : 1f, name == "Piece" ? 0.6f : 1f, trigger, tag);
        return piece;
    }

    static Transform Begin(string name)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        return root.transform;
    }

    /// <summary>Moves each wired object to the top of the scene, which wakes it, top-down.</summary>
    static void End(Transform root)
    {
        // Each SetParent(null) takes child 0 out of the root's list, so taking index 0 again
        // drains the list. In this host, that lift is what wakes each object.
        while (root.childCount > 0)
            root.GetChild(0).SetParent(null, false);
        // Only the empty root is left to destroy.
        UnityEngine.Object.Destroy(root.gameObject);
    }

    static void MainCamera(Transform scene)
    {
        GameObject camera = Add(scene, "MainCamera", 0, 0);
        // z -10 puts the camera in front of the sprites at z 0. The MainCamera tag is what lets
        // Camera.main, used in Game.Point, find it.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
    }

    static GameObject Add(Transform parent, string name, float x = 0, float y = 0) => Place(new GameObject(name), parent, x, y);

    /// <summary>
    /// The RectTransform is what Picture and Game.Point test to tell UI from world objects.
    /// </summary>
    static GameObject UI(Transform parent, string name, float x, float y) => Place(new GameObject(name, typeof(RectTransform)), parent, x, y);

    static GameObject Place(GameObject go, Transform parent, float x, float y)
    {
        // worldPositionStays is false, so the local position set next is exact. z is always 0.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>A sprite of the object's own name: an Image under the canvas, else a SpriteRenderer.</summary>
    static GameObject Picture(Transform parent, string name, float x, float y)
    {
        if (parent is RectTransform) return Image(parent, name, x, y);
        GameObject go = Add(parent, name, x, y);
        go.AddComponent<SpriteRenderer>().sprite = Art(name);
        return go;
    }

    static GameObject Image(Transform parent, string name, float x, float y)
    {
        GameObject image = UI(parent, name, x, y);
        image.AddComponent<Image>().sprite = Art(name);
        return image;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger, string tag)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        // Box also sets the tag, replacing any tag the object had.
        go.tag = tag;
        return box;
    }

    static TextMeshProUGUI Text(Transform parent, string name, float x, float y) => UI(parent, name, x, y).AddComponent<TextMeshProUGUI>();

    static GameObject Button(Transform parent, string name, float x, float y, UnityAction onClick)
    {
        GameObject button = Picture(parent, name, x, y);
        button.AddComponent<Button>().onClick.AddListener(onClick);
        return button;
    }

    static void MenuButton(Transform menu, string name, float y, UnityAction onClick)
    {
        ButtonHoverSwap swap = Button(menu, name, 960, y, onClick).AddComponent<ButtonHoverSwap>();
        swap.buttonImage = swap.GetComponent<Image>();
        // The normal sprite is the blank one Picture gave, named like the button.
        swap.normalSprite = swap.buttonImage.sprite;
        swap.hoverSprite = Art(name + "Hover");
    }

    static ToolButtonVisual ToolButton(Transform panel, string name, float x, UnityAction onClick)
    {
        ToolButtonVisual visual = Button(panel, name, x, 100, onClick).AddComponent<ToolButtonVisual>();
        visual.buttonImage = visual.GetComponent<Image>();
        visual.normalSprite = visual.buttonImage.sprite;
        visual.highlightedSprite = Art(name + "Lit");
        return visual;
    }

    /// <summary>
    /// Every sprite is a blank 1-pixel texture at 100 pixels per unit. Only its name tells sprites
    /// apart, for example in Game's show output.
    /// </summary>
    static Sprite Art(string name) => Named(Sprite.Create(new Texture2D(1, 1, TextureFormat.RGBA32, false), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100), name);

    static Sprite Named(Sprite sprite, string name)
    {
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// "SFX/Alert" becomes the path "event:/SFX/Alert".
    /// </summary>
    static EventReference Sound(string path) => new EventReference { Path = "event:/" + path };
}
