// Stands in for the Unity scene files and the editor's wiring: builds the splash and main scenes in
// code from the real scripts, with every field that the scripts read set as the code expects.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Registers two scene builders with SceneManager by name, so that loading either name runs its
/// builder. Each builder makes an inactive root, adds components under it and fills every
/// cross-reference between the managers, machines, balls, HUD, menus, prize effects and sounds. It
/// activates the root only at the end. BuildMachine and BuildRack make each machine's parts and
/// numbered balls. The small helpers create a named child object and attach one component, adding
/// RectTransforms for UI. The object names chosen here are the names that typed commands look up
/// and that the screen print shows.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These counts size the racks, the material and sprite arrays and the toggle lists, so ball
    /// number n, its material, its sprite and its toggle all sit at index n - 1.
    /// </summary>
    private const int MainBallCount = 69;
    private const int PowerballCount = 26;
    /// <summary>
    /// Ten daily-reward balls per machine; the same count sizes DailyRewardPrizeEffecs, one effect
    /// per ball.
    /// </summary>
    private const int DailyRewardBallCount = 10;
    /// <summary>
    /// Height of one records row in pixels; the records viewport is 5.675 rows tall, so 567.5
    /// pixels.
    /// </summary>
    private const float DrawRecordEntryHeight = 100f;

    /// <summary>
    /// Must run before SceneManager.LoadScene is given either name; Program.Boot calls it just
    /// before loading "SplashScreen".
    /// </summary>
    public static void Register()
    {
        SceneManager.RegisterScene("SplashScreen", BuildSplashScreen);
        SceneManager.RegisterScene("Main", BuildMain);
    }

    private static void BuildSplashScreen()
    {
        var root = NewRoot("SplashScreen");
        // The splash scene holds only its manager, with no fields to wire.
        Add<SplashScreenSceneManager>(root.transform, "SplashScreenSceneManager");
        root.SetActive(true);
    }

    /// <summary>
    /// Everything is made under a root that stays inactive until the whole scene is wired, so
    /// every Awake sees its fields set.
    /// </summary>
    private static void BuildMain()
    {
        var root = NewRoot("Main");
        var scene = root.transform;

        // Each manager gets its own child of the scene root, named after its type.
        var main = Add<MainSceneManager>(scene, "MainSceneManager");
        var preferences = Add<GoldenBallsFortunePreferenceManager>(scene, "GoldenBallsFortunePreferenceManager");
        var coins = Add<CoinsManager>(scene, "CoinsManager");
        var dailyReward = Add<DailyRewardAccessControlManager>(scene, "DailyRewardAccessControlManager");
        var records = Add<DrawRecordsManager>(scene, "DrawRecordsManager");
        var draw = Add<DrawManager>(scene, "DrawManager");
        var balls = Add<BallsManager>(scene, "BallsManager");
        Add<FramesPerSecondManager>(scene, "FramesPerSecondManager");

        // These links are set while the root is still inactive, so no manager has woken yet.
        coins.GoldenBallsFortunePreferenceManager = preferences;
        dailyReward.CoinsManager = coins;
        main.GoldenBallsFortunePreferenceManager = preferences;
        main.CoinsManager = coins;
        main.DailyRewardAccessControlManager = dailyReward;
        main.DrawRecordsManager = records;
        main.DrawManager = draw;
        main.BallsManager = balls;

        // Cameras
        main.IntroCamera = Add<Camera>(scene, "IntroCamera").gameObject;
        // ManualCamera sits on a Camera object, and ScreenPrinter prints position and field of
        // view only for cameras that carry it. Both it and the result camera start inactive,
        // leaving IntroCamera as the only active camera.
        var manualCamera = Add<Camera>(scene, "ManualCamera").gameObject.AddComponent<ManualCamera>();
        manualCamera.gameObject.SetActive(false);
        main.ManualCamera = manualCamera;
        main.DrawResultCamera = Add<Camera>(scene, "DrawResultCamera").gameObject;
        main.DrawResultCamera.SetActive(false);

        // Placeholder art, named after its ball.
        var mainBallSprites = Placeholders("MainBall", MainBallCount, (name) => new Sprite(name));
        var powerballSprites = Placeholders("Powerball", PowerballCount, (name) => new Sprite(name));
        var goldenBallSprites = Placeholders("GoldenBall", MainBallCount, (name) => new Sprite(name));
        balls.MainBallMaterials = Placeholders("MainBall", MainBallCount, (name) => new Material(name));
        balls.PowerballMaterials = Placeholders("Powerball", PowerballCount, (name) => new Material(name));
        balls.GoldenBallMaterials = Placeholders("GoldenBall", MainBallCount, (name) => new Material(name));
        balls.GoldenBallsFortunePreferenceManager = preferences;

        // Machines and balls: the main machine stands right of the centre, the powerball one left.
        var mainMachine = BuildMachine(scene, "MainBallsMachine", 0.35f, PusherPushDirection.Left, draw);
        var powerballMachine = BuildMachine(scene, "PowerballsMachine", -0.35f, PusherPushDirection.Right, draw);
        // Chained assignment gives MainSceneManager and DrawManager the same machine objects.
        main.MainBallsMachine = draw.MainBallsMachine = mainMachine;
        main.PowerballsMachine = draw.PowerballsMachine = powerballMachine;
        draw.ManualCamera = manualCamera;

        // Each rack's holder is a child of its own machine; the daily-reward holder hangs from the
        // scene root instead.
        balls.MainBallsGameObject = NewObject("MainBalls", mainMachine.transform);
        balls.MainBalls = BuildRack(balls.MainBallsGameObject.transform, "MainBall", MainBallCount, mainMachine, balls.MainBallMaterials);
        balls.PowerballsGameObject = NewObject("Powerballs", powerballMachine.transform);
        balls.Powerballs = BuildRack(balls.PowerballsGameObject.transform, "Powerball", PowerballCount, powerballMachine, balls.PowerballMaterials);
        balls.DailyRewardBallsGameObject = NewObject("DailyRewardBalls", scene);
        // Both daily-reward racks share one holder, so each name from "DailyRewardBall1" to
        // "DailyRewardBall10" appears twice. The first ten use main-ball materials and sit at the
        // main machine; the next ten use powerball materials and sit at the powerball machine.
        // BallsManager receives all twenty, main half first.
        var mainDailyRewardBalls = BuildRack(balls.DailyRewardBallsGameObject.transform, "DailyRewardBall", DailyRewardBallCount, mainMachine, balls.MainBallMaterials);
        var powerDailyRewardBalls = BuildRack(balls.DailyRewardBallsGameObject.transform, "DailyRewardBall", DailyRewardBallCount, powerballMachine, balls.PowerballMaterials);
        balls.DailyRewardBalls = mainDailyRewardBalls.Concat(powerDailyRewardBalls).ToArray();
        // With the holder inactive, Drum skips these balls, since it only picks balls active in
        // the hierarchy.
        balls.DailyRewardBallsGameObject.SetActive(false);
        // Each drum's candidates are its rack followed by its own half of the daily-reward balls.
        mainMachine.GetComponent<Drum>().Balls = balls.MainBalls.Concat(mainDailyRewardBalls).ToArray();
        powerballMachine.GetComponent<Drum>().Balls = balls.Powerballs.Concat(powerDailyRewardBalls).ToArray();

        // HUD and menus
        var canvas = NewObject("Canvas", scene, true);
        var coinsHud = Add<CoinsHud>(canvas.transform, "CoinsHud", true);
        coinsHud.CoinsManager = coins;
        coinsHud.CoinsText = AddText(coinsHud.transform, "CoinsText");
        main.CoinsHud = coinsHud;

        main.MainMenu = NewObject("MainMenu", canvas.transform, true);
        AddButton(main.MainMenu.transform, "GoldenBallsFortuneButton", main.OnMainMenuGoldenBallsFortuneButtonClicked);
        // Only this button's reference is kept, for DailyRewardAccessControlManager.
        dailyReward.DailyRewardButton = AddButton(main.MainMenu.transform, "DailyRewardButton", main.OnMainMenuDailyRewardButtonClicked);
        AddButton(main.MainMenu.transform, "LuckyNumbersButton", main.OnMainMenuLuckyNumbersButtonClicked);
        AddButton(main.MainMenu.transform, "RecordsButton", main.OnMainMenuRecordsButtonClicked);
        AddButton(main.MainMenu.transform, "RateThisGameButton", main.OnMainMenuRateThisGameButtonClicked);

        // The cost panel is made before the toggles panel because toggles.CostPanel needs it.
        var costPanel = Add<CostPanel>(canvas.transform, "CostPanel", true);
        costPanel.GoldenBallsFortunePreferenceManager = preferences;
        costPanel.GoldenBallCountText = AddText(costPanel.transform, "GoldenBallCountText");
        costPanel.CostText = AddText(costPanel.transform, "CostText");
        costPanel.gameObject.SetActive(false);
        main.CostPanel = costPanel;

        main.GoldenBallsFortuneMenu = NewObject("GoldenBallsFortuneMenu", canvas.transform, true);
        var toggles = Add<GoldenBallTogglesPanel>(main.GoldenBallsFortuneMenu.transform, "GoldenBallTogglesPanel", true);
        toggles.GoldenBallsFortunePreferenceManager = preferences;
        toggles.CostPanel = costPanel;
        // Toggles are named "MainBall1" to "MainBall69", then "Powerball1" to "Powerball26". Balls
        // carry the same names, but Click skips any match that has no Button or Toggle. Every
        // toggle calls the same panel handler and ignores the new value.
        toggles.MainBallGoldenToggles = AddToggles(toggles, "MainBall", MainBallCount);
        toggles.PowerballGoldenToggles = AddToggles(toggles, "Powerball", PowerballCount);
        AddButton(main.GoldenBallsFortuneMenu.transform, "BackButton", main.OnGoldenBallsFortuneMenuBackButtonClicked);
        AddButton(main.GoldenBallsFortuneMenu.transform, "StartDrawButton", main.OnGoldenBallsFortuneMenuStartDrawButtonClicked);
        // Menus are hidden after wiring, so at start the canvas shows the coins HUD and the main
        // menu.
        main.GoldenBallsFortuneMenu.SetActive(false);

        var drawnBalls = Add<DrawnBallsPanel>(canvas.transform, "DrawnBallsPanel", true);
        drawnBalls.GoldenBallsFortunePreferenceManager = preferences;
        // Five drawn main-ball images plus one powerball image, all animated so their triggers
        // print.
        drawnBalls.DrawnMainBallImages = AddImages(drawnBalls.transform, "DrawnMainBall", 5, true);
        drawnBalls.DrawnPowerballImage = AddImage(drawnBalls.transform, "DrawnPowerball", true);
        drawnBalls.MainBallSprites = mainBallSprites;
        drawnBalls.PowerballSprites = powerballSprites;
        drawnBalls.GoldenBallSprites = goldenBallSprites;
        drawnBalls.gameObject.SetActive(false);
        main.DrawnBallsPanel = drawnBalls;
        draw.DrawnBallsPanel = drawnBalls;

        main.DrawResultMenu = NewObject("DrawResultMenu", canvas.transform, true);
        // Several menus have a child named "BackButton"; a typed click taps the first active one
        // in hierarchy order.
        AddButton(main.DrawResultMenu.transform, "BackButton", main.OnDrawResultMenuBackButtonClicked);
        AddButton(main.DrawResultMenu.transform, "TryAgainButton", main.OnDrawResultMenuTryAgainButtonClicked);
        main.DrawResultMenu.SetActive(false);
        main.DailyRewardDrawResultMenu = NewObject("DailyRewardDrawResultMenu", canvas.transform, true);
        AddButton(main.DailyRewardDrawResultMenu.transform, "BackButton", main.OnDrawResultMenuBackButtonClicked);
        main.DailyRewardDrawResultMenu.SetActive(false);

        // Records: the row prefab lives under an inactive holder, outside what is shown.
        var prefabs = NewObject("Prefabs", scene);
        prefabs.SetActive(false);
        var entry = Add<DrawRecordEntry>(prefabs.transform, "DrawRecordEntry", true);
        ((RectTransform)entry.transform).sizeDelta = new Vector2(1080, DrawRecordEntryHeight);
        // Row texts and images get no Animator, so copies of the row print without trigger
        // suffixes.
        entry.DrawRecordNumberText = AddText(entry.transform, "DrawRecordNumberText", false);
        entry.GoldenBallsFortuneInfoPanel = NewObject("GoldenBallsFortuneInfoPanel", entry.transform, true);
        entry.GoldenBallsFortuneInfoPanelGoldenBallCountText = AddText(entry.GoldenBallsFortuneInfoPanel.transform, "GoldenBallCountText", false);
        entry.GoldenBallsFortuneInfoPanelNetGainText = AddText(entry.GoldenBallsFortuneInfoPanel.transform, "NetGainText", false);
        entry.DrawnMainBallImages = AddImages(entry.transform, "DrawnMainBall", 5, false);
        entry.DrawnPowerballImage = AddImage(entry.transform, "DrawnPowerball", false);
        entry.MainBallSprites = mainBallSprites;
        entry.PowerballSprites = powerballSprites;
        entry.GoldenBallSprites = goldenBallSprites;

        main.DrawRecordsMenu = NewObject("DrawRecordsMenu", canvas.transform, true);
        var recordsPanel = Add<DrawRecordsPanel>(main.DrawRecordsMenu.transform, "DrawRecordsPanel", true);
        // Commands.Scroll sets verticalNormalizedPosition on the first active ScrollRect, and
        // changes reach the panel through this listener.
        recordsPanel.ScrollRect = recordsPanel.gameObject.AddComponent<ScrollRect>();
        recordsPanel.ScrollRect.onValueChanged.AddListener(recordsPanel.OnScrollRectValueChanged);
        recordsPanel.ViewPort = NewObject("ViewPort", recordsPanel.transform, true);
        ((RectTransform)recordsPanel.ViewPort.transform).sizeDelta = new Vector2(1080, DrawRecordEntryHeight * 5.675f);
        // Content is the viewport's child, where rows made from the entry template go.
        recordsPanel.Content = NewObject("Content", recordsPanel.ViewPort.transform, true);
        recordsPanel.DrawRecordEntryPrefab = entry;
        recordsPanel.DrawRecordsManager = records;
        AddButton(main.DrawRecordsMenu.transform, "BackButton", main.OnDrawRecordsMenuBackButtonClicked);
        main.DrawRecordsMenu.SetActive(false);

        // Prize effects
        main.GoldenBallsFortunePrizeEffecs = new GameObject[9];
        for (var i = 0; i < main.GoldenBallsFortunePrizeEffecs.Length; i++)
        {
            // Each effect starts hidden; its Animator keeps its last trigger for the print once it
            // is shown.
            main.GoldenBallsFortunePrizeEffecs[i] = Hidden(Add<Animator>(canvas.transform, "GoldenBallsFortunePrizeEffect" + (i + 1), true).gameObject);
        }
        main.GoldenBallsFortunePrizeTicketCountText = Hidden(AddText(canvas.transform, "GoldenBallsFortunePrizeTicketCountText").gameObject);
        main.GoldenBallsFortunePayoutText = Hidden(AddText(canvas.transform, "GoldenBallsFortunePayoutText").gameObject);
        main.DailyRewardPrizeEffecs = new GameObject[DailyRewardBallCount];
        for (var i = 0; i < main.DailyRewardPrizeEffecs.Length; i++)
        {
            main.DailyRewardPrizeEffecs[i] = Hidden(Add<Animator>(canvas.transform, "DailyRewardPrizeEffect" + (i + 1), true).gameObject);
        }
        main.DailyRewardPayoutText = Hidden(AddText(canvas.transform, "DailyRewardPayoutText").gameObject);

        // Sound
        var audio = NewObject("Audio", scene);
        // A length of 0 gives a looping source with no clip. FadableAudioSource is added on top
        // for the music, as it is for the rolling balls.
        main.BgmAudioSource = AddSound(audio.transform, "Bgm", 0).gameObject.AddComponent<FadableAudioSource>();
        main.RewardAudioSource = AddSound(audio.transform, "Reward", 1f);
        main.CoinsGainAudioSource = AddSound(audio.transform, "CoinsGain", 1f);
        // Button sounds last 0.3 s, so isPlaying turns false 0.3 s of game time after Play.
        main.ButtonBackAudioSource = AddSound(audio.transform, "ButtonBack", 0.3f);
        main.ButtonConfirmAudioSource = AddSound(audio.transform, "ButtonConfirm", 0.3f);
        main.ButtonDenyAudioSource = AddSound(audio.transform, "ButtonDeny", 0.3f);

        // Nothing under the root wakes before this line.
        root.SetActive(true);
    }

    /// <summary>
    /// The machine stands at (x, 0, 0). Each part is a child at a fixed height, with the Rod and
    /// Pusher level at -0.25, the detector below them and the rack door above. The result is wired
    /// to DrawManager.
    /// </summary>
    private static Machine BuildMachine(Transform scene, string name, float x, PusherPushDirection pushDirection, DrawManager draw)
    {
        var machine = Add<Machine>(scene, name);
        machine.transform.position = new Vector3(x, 0, 0);
        machine.DrawManager = draw;
        // Drum records the rod's starting y here as the bottom it waits for, so the rod must start
        // at its retracted height.
        machine.Rod = AddPart<Rod>(machine, "Rod", new Vector3(x, -0.25f, 0));
        machine.RackDoor = AddPart<RackDoor>(machine, "RackDoor", new Vector3(x, 0.3f, 0));
        machine.Stirrer = AddPart<Stirrer>(machine, "Stirrer", new Vector3(x, -0.2f, 0));
        machine.Pusher = AddPart<Pusher>(machine, "Pusher", new Vector3(x, -0.25f, 0));
        // The pusher is given its machine's rod.
        machine.Pusher.Rod = machine.Rod;
        machine.Pusher.InitPushDirection = pushDirection;
        machine.BallDetector = AddPart<BallDetector>(machine, "BallDetector", new Vector3(x, -0.3f, 0));
        machine.PusherUpAudioSource = AddSound(machine.transform, "PusherUp", 1f);
        machine.DoorOpenAudioSource = AddSound(machine.transform, "DoorOpen", 0.5f);
        machine.BallsFallAudioSource = AddSound(machine.transform, "BallsFall", 1.5f);
        machine.DoorCloseAudioSource = AddSound(machine.transform, "DoorClose", 0.5f);
        machine.BallsRollingAudioSource = AddSound(machine.transform, "BallsRolling", 0).gameObject.AddComponent<FadableAudioSource>();
        // Drum is added after every part is set; its Awake reads Machine.Rod, which is safe only
        // because the root stays inactive until BuildMain ends.
        var drum = machine.gameObject.AddComponent<Drum>();
        drum.Machine = machine;
        // Below and in front of the machine; Drum counts a ball as out only when it sits exactly
        // at this point.
        drum.ExitPosition = new Vector3(x, -0.5f, -0.2f);
        return machine;
    }

    /// <summary>
    /// Each part's object carries a Rigidbody alongside the part's own component.
    /// </summary>
    private static T AddPart<T>(Machine machine, string name, Vector3 position) where T : Component, new()
    {
        var part = Add<Rigidbody>(machine.transform, name);
        part.transform.position = position;
        return part.gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Balls numbered from 1 in a rack above the machine's drum, ball i at slot i - 1.
    /// </summary>
    private static Ball[] BuildRack(Transform parent, string name, int count, Machine machine, Material[] materials)
    {
        var balls = new Ball[count];
        for (var i = 0; i < count; i++)
        {
            var ball = Add<Ball>(parent, name + (i + 1));
            // Ten balls per row, 0.005 apart, rows stacked 0.005 higher from 0.35 above the
            // machine. Ball 23 (i = 22) goes to column 2, row 2, at an offset of (0.01, 0.36, 0).
            ball.transform.position = machine.transform.position + new Vector3(0.005f * (i % 10), 0.35f + 0.005f * (i / 10), 0);
            ball.gameObject.AddComponent<Rigidbody>();
            // materials needs at least count entries. The daily-reward racks take the first ten of
            // their machine's materials.
            ball.gameObject.AddComponent<MeshRenderer>().material = materials[i];
            ball.gameObject.AddComponent<Collider>();
            ball.Number = i + 1;
            ball.SleepThreshold = 0.005f;
            ball.MaxAngularVelocity = 50f;
            ball.MaxDepenetrationVelocity = 1f;
            balls[i] = ball;
        }
        return balls;
    }

    /// <summary>
    /// The root starts inactive, so components added beneath it stay asleep until it is activated.
    /// </summary>
    private static GameObject NewRoot(string name)
    {
        var root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    private static GameObject NewObject(string name, Transform parent, bool isUi = false)
    {
        // UI objects get a RectTransform; everything else keeps a plain Transform.
        var gameObject = isUi ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    private static T Add<T>(Transform parent, string name, bool isUi = false) where T : Component, new()
    {
        return NewObject(name, parent, isUi).AddComponent<T>();
    }

    private static GameObject Hidden(GameObject gameObject)
    {
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>
    /// Names are numbered from 1, so ("Powerball", 26) gives "Powerball1" to "Powerball26".
    /// </summary>
    private static T[] Placeholders<T>(string name, int count, Func<string, T> create)
    {
        var placeholders = new T[count];
        for (var i = 0; i < count; i++)
        {
            placeholders[i] = create(name + (i + 1));
        }
        return placeholders;
    }

    private static Text AddText(Transform parent, string name, bool isAnimated = true)
    {
        var text = Add<Text>(parent, name, true);
        // Texts are animated by default, so the print can append their last trigger.
        if (isAnimated)
        {
            text.gameObject.AddComponent<Animator>();
        }
        return text;
    }

    private static Image AddImage(Transform parent, string name, bool isAnimated)
    {
        var image = Add<Image>(parent, name, true);
        if (isAnimated)
        {
            image.gameObject.AddComponent<Animator>();
        }
        return image;
    }

    private static Image[] AddImages(Transform parent, string name, int count, bool isAnimated)
    {
        var images = new Image[count];
        for (var i = 0; i < count; i++)
        {
            images[i] = AddImage(parent, name + (i + 1), isAnimated);
        }
        return images;
    }

    private static Button AddButton(Transform parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        var button = Add<Button>(parent, name, true);
        button.onClick.AddListener(onClick);
        return button;
    }

    private static Toggle[] AddToggles(GoldenBallTogglesPanel panel, string name, int count)
    {
        var toggles = new Toggle[count];
        for (var i = 0; i < count; i++)
        {
            toggles[i] = Add<Toggle>(panel.transform, name + (i + 1), true);
            // The lambda captures panel, not i, so every toggle reports to the same handler.
            toggles[i].onValueChanged.AddListener((isOn) => panel.OnBallGoldenTogglesValueChanged());
        }
        return toggles;
    }

    /// <summary>
    /// A clip length of 0 makes a looping source, as the music and the rolling balls are.
    /// </summary>
    private static AudioSource AddSound(Transform parent, string name, float clipLength)
    {
        var source = Add<AudioSource>(parent, name);
        // A looping source has no clip and plays until Stop. Any other gets a clip of clipLength
        // seconds, and isPlaying ends once that much game time has passed.
        source.loop = clipLength == 0;
        source.clip = source.loop ? null : new AudioClip(name, clipLength);
        return source;
    }
}
