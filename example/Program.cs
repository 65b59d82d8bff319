// The start: plays the host's part that Unity's player plays on a phone. It sets the screen and
// platform, builds the two levels the way their scene files would (objects, components, names,
// tags, inspector values), then reads input commands from standard input, runs the frames and
// prints the screen listing and the stand-ins' events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Events print as soon as they happen, so they come between the outputs of the commands
        // that caused them.
        EnginePlayer.OnEvent = Console.WriteLine;
        Start();
        string line;
        // ReadLine gives null only at the end of input, which ends the run.
        while ((line = Console.ReadLine()) != null)
            foreach (string output in Command(line)) Console.WriteLine(output);
    }

    /// <summary>A 1024x768 Android phone (not the editor); opens the banner level.</summary>
    public static void Start()
    {
        Screen.width = 1024;
        Screen.height = 768;
        Application.platform = RuntimePlatform.Android;
        Application.isEditor = false;
        UnityEngine.Random.seed = 1; // so that a run repeats exactly
        EnginePlayer.Reset();
        EnginePlayer.RegisterLevel("Loading", BuildLoadingLevel);
        EnginePlayer.RegisterLevel("Game", BuildGameLevel);
        EnginePlayer.LoadLevel("Loading");
    }

    /// <summary>Runs one input command; coordinates are screen pixels with y down, as the listing prints them.</summary>
    public static List<string> Command(string line)
    {
        // Spaces and tabs both separate words and empty entries are dropped, so a blank line gives
        // no output.
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return new List<string>();
        // Invariant culture makes "0.5" parse the same on any machine. A word that is not a number
        // throws here, and too few numbers throw when n is indexed below.
        float[] n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        switch (words[0])
        {
            case "wait":
                Run(n[0]);
                break;
            // Began and Ended fall on two successive frames at the same point.
            case "tap":
                EnginePlayer.Frame(At(n[0], n[1], TouchPhase.Began));
                EnginePlayer.Frame(At(n[0], n[1], TouchPhase.Ended));
                break;
            // hold x y seconds: Stationary frames fill the time between the Began frame and the
            // Ended frame.
            case "hold":
                EnginePlayer.Frame(At(n[0], n[1], TouchPhase.Began));
                Run(n[2], At(n[0], n[1], TouchPhase.Stationary));
                EnginePlayer.Frame(At(n[0], n[1], TouchPhase.Ended));
                break;
            // drag x y dx dy: ten Moved frames each cover a tenth of the way. For example, "drag
            // 800 300 -700 0" moves 70 px left per frame and ends at 100, 300.
            case "drag":
                const int steps = 10;
                EnginePlayer.Frame(At(n[0], n[1], TouchPhase.Began));
                for (int i = 1; i <= steps; i++)
                    EnginePlayer.Frame(At(n[0] + n[2] * i / steps, n[1] + n[3] * i / steps, TouchPhase.Moved, n[2] / steps, n[3] / steps));
                EnginePlayer.Frame(At(n[0] + n[2], n[1] + n[3], TouchPhase.Ended));
                break;
            case "screen":
                List<string> lines = EnginePlayer.Listing();
                lines.Insert(0, string.Format(CultureInfo.InvariantCulture, "--- screen at {0:0.00} s", Time.time));
                return lines;
            default:
                return new List<string> { "unknown command: " + line };
        }
        // Commands other than "screen" print nothing themselves; their effects show only as
        // events.
        return new List<string>();
    }

    static void Run(float seconds, params Touch[] touches)
    {
        // Frames run until their summed times reach the given seconds; zero or negative seconds
        // run no frame.
        for (float t = 0; t < seconds; t += EnginePlayer.FrameTime) EnginePlayer.Frame(touches);
    }

    static Touch At(float x, float y, TouchPhase phase, float dx = 0, float dy = 0)
    {
        // Commands give y down from the top, while touches count y up from the bottom. On a
        // 768-pixel screen, y 50 becomes 718. The delta's y is negated for the same reason.
        return new Touch { phase = phase, position = new Vector2(x, Screen.height - y), deltaPosition = new Vector2(dx, -dy) };
    }

    // Art is not shipped: every texture is a blank placeholder named after its field.
    static Texture2D Blank(string name) { return new Texture2D { name = name }; }
    /// <summary>
    /// The names run from name0 to name(count-1), e.g. t2SwipePics0 to t2SwipePics2, which is how
    /// the listing shows them.
    /// </summary>
    static Texture2D[] Blanks(string name, int count) { return Enumerable.Range(0, count).Select(i => Blank(name + i)).ToArray(); }

    /// <summary>
    /// One skin serves every menu and screen size.
    /// </summary>
    static readonly GUISkin skin = new GUISkin { name = "BoxesSkin" };

    public static void BuildLoadingLevel()
    {
        LoadingScreen loading = new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
        loading.t2dOpeningBG = Blank("t2dOpeningBG");
        loading.t2dLoadingBG = Blank("t2dLoadingBG");
        loading.t2dBannerBackground = Blank("t2dBannerBackground");
        loading.t2dBuyButton = Blank("t2dBuyButton");
        loading.t2dBuyDownButton = Blank("t2dBuyDownButton");
        loading.t2dSkipButton = Blank("t2dSkipButton");
        loading.t2dSkipDownButton = Blank("t2dSkipDownButton");
        loading.gsAdSkin = skin;
    }

    /// <summary>
    /// The parent setter keeps the world position. A new child sits at the origin, so it lands on
    /// the parent only while the parent is at the origin, as the white box still is when its
    /// children are made.
    /// </summary>
    static T Child<T>(string name, Transform parent) where T : Component, new()
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        return g.AddComponent<T>();
    }

    static GameObject BoxPrefab(string name)
    {
        // The tag is set before the prefab is made; Instantiate copies it to every box.
        GameObject box = new GameObject(name) { tag = "GameBox" };
        box.AddComponent<GameBox>().tSplash = Blank("tSplash");
        box.AddComponent<PackedSprite>();
        box.AddComponent<BoxCollider>();
        box.AddComponent<Rigidbody>();
        return EnginePlayer.MakePrefab(box);
    }

    public static void BuildGameLevel()
    {
        GameObject cameraObject = new GameObject("Main Camera");
        Camera cam = cameraObject.AddComponent<Camera>();
        cam.orthographicSize = 10; // the screen is 20 world units high and 26.7 wide
        cameraObject.transform.position = new Vector3(0, 0, -10);
        for (int i = 0; i < 5; i++) new GameObject("pop" + i).AddComponent<AudioSource>();
        AudioSource music = new GameObject("Music").AddComponent<AudioSource>();

        GameObject managerObject = new GameObject("GameBoxesManager") { tag = "GameBoxesManager" };
        GameBoxesManager boxesManager = managerObject.AddComponent<GameBoxesManager>();
        boxesManager.CamForSprite = cam;
        boxesManager.goBlackBoxPrefab = BoxPrefab("BlackBox");
        boxesManager.goRedBoxPrefab = BoxPrefab("RedBox");
        boxesManager.goYellowBoxPrefab = BoxPrefab("YellowBox");
        boxesManager.goGreenBoxPrefab = BoxPrefab("GreenBox");
        boxesManager.goBlueBoxPrefab = BoxPrefab("BlueBox");
        boxesManager.fWidthGameBoxRatio = 1; // boxes 1 to 1.4 world units
        boxesManager.fHeightGameBoxRatio = 1;
        boxesManager.fMinGameBoxSpeed = 150; // forces: 3 to 8 world units a second
        boxesManager.fMaxGameBoxSpeed = 400;

        GameObject whiteBox = new GameObject("WhiteBox");
        PackedSprite face = whiteBox.AddComponent<PackedSprite>();
        BoxCollider whiteCollider = whiteBox.AddComponent<BoxCollider>();
        WhiteBoxAnimation animation = whiteBox.AddComponent<WhiteBoxAnimation>();
        WhiteBoxControl control = whiteBox.AddComponent<WhiteBoxControl>();
        PackedSprite shield = Child<PackedSprite>("Shield", whiteBox.transform);
        shield.width = shield.height = 5; // scaled by the box height / 5
        CollisionDetect zone = Child<CollisionDetect>("CloseCallZone", whiteBox.transform);
        // The zone has its own collider, separate from the white box's collider passed in next.
        zone.thisBoxCollider = zone.gameObject.AddComponent<BoxCollider>();
        zone.whiteBoxCollider = whiteCollider;
        animation.PS_Animation = face;
        animation.goShield = shield.gameObject;

        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.WBControl = control;
        gameManager.gameBoxesManager = boxesManager;

        GameTitle title = new GameObject("GameTitle").AddComponent<GameTitle>();
        // The title background sits on the title object itself, while tap-to-start is a separate
        // object.
        title.guiTextureTitleBackground = title.gameObject.AddComponent<GUITexture>();
        title.guiTextureTabToStart = new GameObject("TapToStart").AddComponent<GUITexture>();
        title.skin = skin;
        title.auMusic = music;

        MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        SwipeControl swipe = new GameObject("SwipeControl").AddComponent<SwipeControl>();
        InGame inGame = new GameObject("InGame").AddComponent<InGame>();
        title.mainMenu = menu;
        menu.skin = menu.skinSmallScreens = skin;
        menu.guiTextureMainMenuBackground = new GameObject("MainMenuBackground").AddComponent<GUITexture>();
        menu.swipeControl = swipe;
        menu.gameManager = gameManager;
        menu.inGameGUI = inGame;
        menu.cam = cam;
        menu.auaSounds = new AudioSource[0];
        menu.auMusic = music;
        menu.taAchieved = Blanks("taAchieved", 2);
        menu.taIncomplete = Blanks("taIncomplete", 2);

        swipe.mainMenu = menu;
        swipe.t2SwipePics = Blanks("t2SwipePics", 3);
        // The count must match the number of pictures.
        swipe.swipeTextureCount = swipe.t2SwipePics.Length;
        swipe.swipeSkin = swipe.swipeSkinSmallScreens = skin;
        swipe.speed = 10; // pages settle within about half a second

        inGame.guiTextureInGame = new GameObject("InGameBackground").AddComponent<GUITexture>();
        inGame.guiTextureGameBorder = new GameObject("GameBorder").AddComponent<GUITexture>();
        inGame.TexturePowerBar = Blank("TexturePowerBar");
        inGame.skin = inGame.skinSmallScreens = skin;
        inGame.cam = cam;
        inGame.mainMenu = menu;
        inGame.gameBoxesManager = boxesManager;
        inGame.goWhiteBox = whiteBox;
        inGame.goGameTitle = title.gameObject;
        inGame.gameManager = gameManager;
        inGame.auMusic = music;
        inGame.t2dInvinciple_3 = Blank("t2dInvinciple_3");
        inGame.t2dInvinciple_2 = Blank("t2dInvinciple_2");
        inGame.t2dInvinciple_1 = Blank("t2dInvinciple_1");
        inGame.t2dInvinciple_0 = Blank("t2dInvinciple_0");

        control.collisionDetect = zone;
        control.gameBoxesManager = boxesManager;
        control.gameManager = gameManager;
        control.PS_WhiteBox = face;
        control.GameGUI = inGame;
        control.whiteBoxCollider = whiteCollider;
        control.Cam = cam;
        control.lmLayerMask = 1; // layer 0, where every object is
        control.fGrowingNormalSpeed = 1; // height eases toward 4 over about a minute
        control.fGrowingLowSpeed = 0.5f;
        control.auShieldOn = new GameObject("ShieldOn").AddComponent<AudioSource>();
        control.auShieldOff = new GameObject("ShieldOff").AddComponent<AudioSource>();

        Achievement achievement = new GameObject("Achievement").AddComponent<Achievement>();
        achievement.skin = achievement.skinSmallScreen = skin;
        achievement.taAchievedPics = Blanks("taAchievedPics", 3);

        new GameObject("AdsManager").AddComponent<CFAdvertisement>();
    }
}
