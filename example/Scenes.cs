/*
 * Builds the MainMenu and Level1 scenes in code. Register hands the two builders to Engine, and
 * SceneManager.LoadScene calls the matching one. Each builder creates named GameObjects through
 * Make, attaches the game's scripts and fills their fields. The builders also store the new
 * MainMenuController and GameManager in the static fields menu and gameManager, which callers read
 * after a load; every load overwrites them. Objects are later found by the names and tags given
 * here, so renaming one breaks those lookups.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// The host's part: the scenes are not here, so the main menu and Level1 are built in code with the
/// objects and values that the scripts look up.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Used both as the registered scene key and as the name that Program passes to LoadScene.
    /// </summary>
    public const string Menu = "MainMenu";
    /// <summary>
    /// Reset by each BuildMenu call. A reference kept from an earlier load points at a controller
    /// that the reload destroyed.
    /// </summary>
    public static MainMenuController menu;
    public static GameManager gameManager;

    public static void Register()
    {
        Engine.RegisterScene(Menu, BuildMenu);
        Engine.RegisterScene("Level1", BuildLevel1);
    }

    /// <summary>
    /// With the defaults, the object is active, untagged and at the root. The parent check uses
    /// Unity's object truth test, so a null or destroyed parent also leaves it at the root.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    // A panel that EasyTween opens and closes.
    static GameObject Panel(string name, GameObject parent, bool open)
    {
        GameObject panel = Make(name, parent, open);
        panel.AddComponent<EasyTween>();
        return panel;
    }

    /// <summary>
    /// Menu items start inactive and carry a PlayUIAnim delay. For example, the play button gets
    /// 0.2 and the settings button 0.4.
    /// </summary>
    static GameObject MenuItem(string name, GameObject parent, float delay)
    {
        GameObject item = Panel(name, parent, false);
        item.AddComponent<PlayUIAnim>().delay = delay;
        return item;
    }

    static void BuildMenu()
    {
        // On a second menu load, the ConsoliAds from the first load survives, so this new one
        // finds Instance already set in Awake and destroys itself.
        Make("ConsoliAds").AddComponent<ConsoliAds>();
        GameObject splash = Make("Splash");
        PiranhaScript piranha = splash.AddComponent<PiranhaScript>();
        // Logo sits under Splash and keeps the name "Logo" because Program finds it with
        // GameObject.Find.
        piranha.Logo = Make("Logo", splash).AddComponent<Image>();
        piranha.BG = Make("BG", splash);
        piranha.BG.AddComponent<Image>();

        GameObject canvas = Make("Canvas");
        menu = Make("MainMenuController").AddComponent<MainMenuController>();
        menu.gameObject.AddComponent<AudioSource>();
        menu.Button_Sound = Resources.Load<AudioClip>("Audio/Tap");
        menu.FadePanel = Panel("FadePanel", canvas, true);
        menu.MMPanel = Make("MMPanel", canvas);
        menu.MMItems = new[] { MenuItem("PlayButton", menu.MMPanel, 0.2f), MenuItem("SettingsButton", menu.MMPanel, 0.4f) };
        menu.LSPanel = Make("LSPanel", canvas, false);
        menu.LSItems = new[] { MenuItem("LevelGrid", menu.LSPanel, 0.2f) };
        // Ten level entries are created, matching UIController.totalLevels. All of them start
        // non-interactable, and Program reads interactable as whether a level is open.
        menu.allLevels = new GameObject[10];
        for (int i = 0; i < menu.allLevels.Length; i++)
        {
            menu.allLevels[i] = Make("Level" + (i + 1), menu.LSItems[0]);
            menu.allLevels[i].AddComponent<Button>().interactable = false;
            // Each entry gets a FilledStars holder with three inactive Star children. Program
            // checks child index 2, the third star, after Level1 is completed.
            GameObject stars = Make("FilledStars", menu.allLevels[i]);
            for (int s = 0; s < 3; s++)
                Make("Star", stars, false);
        }
        menu.rateUsPanel = Panel("RateUsPanel", canvas, false);
        menu.rewardPanel = Panel("RewardPanel", canvas, false);
        Make("RewardText", menu.rewardPanel).AddComponent<Text>();
        menu.rewardFailPanel = Panel("RewardFailPanel", canvas, false);
        menu.loading = Make("Loading", canvas, false);
        menu.SettingsPanel = Panel("SettingsPanel", canvas, false);
        menu.lowQ = Make("LowQ", menu.SettingsPanel).AddComponent<Button>();
        menu.highQ = Make("HighQ", menu.SettingsPanel).AddComponent<Button>();
        menu.crossPromoImage = Make("CrossPromo", canvas);
        // Only the target is set. The from position stays at the zero vector, so reversing the
        // tween puts the image back at the origin.
        menu.crossPromoImage.AddComponent<TweenPosition>().to = new Vector3(0, 120, 0);
        menu.appExitPopUp = Make("AppExitPopUp", canvas, false);
    }

    /// <summary>
    /// Builds a template that ThrowingScript clones. isStone tells a stone from an egg. The
    /// Rigidbody is needed because ThrowingScript sets the clone's velocity through it.
    /// </summary>
    static GameObject Throwable(string name, bool isStone)
    {
        GameObject throwable = Make(name);
        throwable.AddComponent<ThrowableObjectScript>().isStone = isStone;
        throwable.AddComponent<AudioSource>();
        throwable.AddComponent<Rigidbody>();
        return throwable;
    }

    public static void BuildLevel1()
    {
        // Program reads fog back after the cut-scenes as one of its checks.
        RenderSettings.fog = true;
        GameObject myUI = Make("MyUI");
        UIController ui = Make("UIController").AddComponent<UIController>();
        ui.gameObject.AddComponent<AudioSource>();
        ui.buttonPress = Resources.Load<AudioClip>("Audio/Tap");
        // The timer's text lives on a child, which Program reads through
        // GetComponentInChildren<Text>.
        ui.timer_UI = Make("Timer", myUI);
        Make("TimerText", ui.timer_UI).AddComponent<Text>();
        ui.FadePanel = Panel("FadePanel", myUI, false);
        ui.Tutorial_Intro_Panel = Panel("TutorialPanel", myUI, false);
        ui.interactPrompt = Make("InteractPrompt", myUI, false);
        ui.LevelCompletePanel = Make("LevelCompletePanel", myUI, false);
        ui.LevelFailedPanel = Make("LevelFailedPanel", myUI, false);
        Make("FailedText", ui.LevelFailedPanel).AddComponent<Text>();
        CustomCameraCounter counter = ui.gameObject.AddComponent<CustomCameraCounter>();
        counter.CounterUI = Make("CamCounter", myUI);
        Make("CounterText", counter.CounterUI).AddComponent<Text>();
        // The scene holds a single Telecamera, so one camera counts for the whole total.
        counter.totalCams = 1;

        TouchController pad = Make("TouchPad", myUI).AddComponent<TouchController>();
        // A second touch pad starts inactive. The throw button keeps references to both pads.
        GameObject mouseAxis = Make("MouseAxis", myUI, false);
        mouseAxis.AddComponent<TouchController>();
        GameObject throwButton = Make("ThrowButton", myUI);
        // The throw button starts non-interactable until the player enters the throw area.
        throwButton.AddComponent<Button>().interactable = false;
        ThrowButtonScript throwButtonScript = throwButton.AddComponent<ThrowButtonScript>();
        throwButtonScript.normalAxis = pad.gameObject;
        throwButtonScript.MouseAxis = mouseAxis;

        // The player is tagged "Player" and named "Player". HDK_Enemy.PlayerDetected and Program's
        // Throw both find it by name.
        GameObject player = Make("Player", tag: "Player");
        player.AddComponent<Collider>();
        player.AddComponent<HDK_Hiding>();
        player.AddComponent<FirstPersonController>().tc = pad;
        Make("BodyModel", player);
        Make("PlayerCaughtModel", player, false);
        // The hierarchy is Player, then CamHolder, then Camera. ThrowAnimation hangs under the
        // camera, so thrown copies start at the camera's position and fly along its forward axis.
        GameObject cam = Make("Camera", Make("CamHolder", player), tag: "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        ThrowingScript throwing = Make("ThrowAnimation", cam).AddComponent<ThrowingScript>();
        throwing.castingImage = Make("CastingImage", myUI, false);
        // The stone is the initial throwable. The egg is only an active root template until
        // Program assigns it.
        throwing.throwable = Throwable("Stone", true);
        Throwable("Egg", false);
        Make("ThrowArea").AddComponent<MakeThrowInteractable>().throwButton = throwButton;

        GameObject manager = Make("GameManager");
        manager.AddComponent<AudioSource>();
        manager.AddComponent<CustomEventsScript>();
        gameManager = manager.AddComponent<GameManager>();
        gameManager.player = player;
        gameManager.player_Cam = cam;
        gameManager.uicontroller = ui;
        gameManager.minimapCam = Make("MinimapCam");
        // The minimap's GUIManager starts disabled. Program reports its enabled state after the
        // cut-scenes.
        gameManager.minimapCam.AddComponent<GUIManager>().enabled = false;
        // Two objectives match the two hits that Program makes: the stone on the Telecamera and
        // the egg on the ExtraEnemy.
        gameManager.noOfObjectivesInLevel = 2;
        CutSceneManager_New cutScenes = manager.AddComponent<CutSceneManager_New>();
        GameObject cutSceneRoot = Make("CutScenes_Samaan");
        // The two intro cut-scenes are inactive children of one root. They come with one camera
        // caption panel and two black-screen captions.
        cutScenes.Intro_CutScenes = new[] { Make("CutScene1", cutSceneRoot, false), Make("CutScene2", cutSceneRoot, false) };
        cutScenes.cutscenes_Texts_Cam = new[] { Panel("CamCaption1", myUI, false) };
        cutScenes.cutscenes_Texts_Black = new[] { Make("BlackCaption1", myUI, false), Make("BlackCaption2", myUI, false) };

        // A watcher patrolling two points, with its sight trigger and the camera that shows the catch.
        GameObject enemy = Make("Enemy", tag: "Enemy");
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<Collider>();
        HDK_Enemy patrol = enemy.AddComponent<HDK_Enemy>();
        // Point1 stays at the origin and Point2 is moved to (10, 0, 0). GotoNextPoint steps
        // destPoint through 0, 1, 0 because of the modulo by two points.
        patrol.points = new[] { Make("Point1").transform, Make("Point2").transform };
        patrol.points[1].position = new Vector3(10, 0, 0);
        // Every patrol point gets its own GoToNextPoint.
        foreach (Transform point in patrol.points)
            point.gameObject.AddComponent<GoToNextPoint>();
        // The sight trigger is a child collider carrying PlayerDetected, separate from the enemy's
        // own collider.
        GameObject sight = Make("SightCollider", enemy);
        sight.AddComponent<Collider>();
        sight.AddComponent<PlayerDetected>();
        Make("SightColliderVisible", enemy);
        GameObject enemyCam = Make("EnemyCam", enemy);
        // The enemy camera and its listener start disabled, so the player's camera and listener
        // are the only active ones.
        enemyCam.AddComponent<Camera>().enabled = false;
        enemyCam.AddComponent<AudioListener>().enabled = false;

        GameObject telecamera = Make("Telecamera", tag: "Telecamera");
        telecamera.AddComponent<Animator>();
        telecamera.AddComponent<Collider>();
        // Smoke starts inactive under the Telecamera. Program checks its activeSelf after the
        // stone hit.
        Make("Smoke", telecamera, false);

        GameObject extra = Make("ExtraEnemy", tag: "ExtraEnemy");
        Animator extraAnimator = extra.AddComponent<Animator>();
        // Only the parameter names are set, built from the four strings through LINQ.
        extraAnimator.parameters = new[] { "Walking", "Running", "Sitting", "EggHit" }
            .Select(n => new AnimatorControllerParameter { name = n }).ToArray();
        extra.AddComponent<NavMeshAgent>();
        extra.AddComponent<Collider>();
        // walkingStart is set so the extra starts in its walking state.
        extra.AddComponent<ExtrasScript>().walkingStart = true;
    }
}
