/*
 * Builds the game's scenes and level prefabs in code and registers them with Engine. Register
 * makes 19 prefabs, levels 1 to 18 in order and then the Explore map, and only the "Main" scene's
 * builder receives them, through the LevelManager it creates. The "Gameplay" builder makes the
 * HUD, the player, the neighbour and three interactive triggers. Objects are linked through
 * component fields set here and through tags such as Hud, Enemy and Player, which ActivityManager
 * and GameHost look up.
 */
using System.Linq;
using AdvancedNightVision;
using DG.Tweening;
using JoyStickNew;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The game's scenes, built in code: "Main" with the managers, "MainMenu" (the managers live on) and
/// "Gameplay" with the HUD, the player, the neighbour and the house; and the level prefabs.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The activity that the player's spot hands the neighbour in each level: the one that ends
    /// the level where the neighbour's code has one.
    /// </summary>
    static readonly int[] SpotActivity = { 1, 1, 3, 4, 5, 3, 5, 3, 3, 4, 3, 1, 1, 2, 3, 5, 5, 1 };

    public static void Register()
    {
        // Range(1, 18) yields 1 to 18, and each lambda captures its own n, so Level(n) builds
        // level n. Append then adds Explore as entry 19, matching the 19 entries in Constants.
        GameObject[] levels = Enumerable.Range(1, 18).Select(n => Engine.BuildPrefab(() => Level(n))).ToList()
            .Append(Engine.BuildPrefab(() => Map("Explore"))).ToArray();
        // The lambda captures the prefab array, so every load of Main reuses the same prefabs
        // instead of rebuilding them.
        Engine.RegisterScene("Main", () => Managers(levels));
        Engine.RegisterScene("MainMenu", () => { });
        Engine.RegisterScene("Gameplay", Gameplay);
    }

    /// <summary>
    /// The managers. Children come first, so the sound manager has applied the saved mute flags
    /// before the game manager starts the menu music.
    /// </summary>
    static void Managers(GameObject[] levels)
    {
        GameObject managers = Node("Managers");
        MenuManager menuManager = Node("MenuManager", managers).AddComponent<MenuManager>();
        LevelManager levelManager = Node("LevelManager", managers).AddComponent<LevelManager>();
        levelManager.Levels = levels;
        GameObject sound = Node("SoundManager", managers);
        AudioSource effects = sound.AddComponent<AudioSource>();
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        // The effects source sits on the SoundManager's own object, while music and looping sounds
        // get child objects of their own.
        soundManager.effectAudioSource = effects;
        soundManager.backgroundMusicAudioSource = Node("BackgroundMusic", sound).AddComponent<AudioSource>();
        soundManager.LoopableSoundsAudioSource = Node("LoopableSounds", sound).AddComponent<AudioSource>();
        // Runs after the sources are set. It gives every public AudioClip field of the
        // SoundManager a clip named after that field.
        Clips(soundManager);

        // These managers go on the Managers root itself, after all its children are made.
        managers.AddComponent<GameManager>();
        managers.AddComponent<SceneSwitcher>();
        AdsManager ads = managers.AddComponent<AdsManager>();
        // Each ad image starts inactive, and its GameObject is the same one stored in the paired
        // field. Its buttons can only be clicked once something activates it, because GameHost
        // searches only active objects.
        ads.overallImg = Image("Overall", managers, "overallImg", false);
        ads.Overall = ads.overallImg.gameObject;
        Buttons(ads.Overall, "GetitNowOverallMainMenu");
        ads.categoryImg = Image("Category", managers, "categoryImg", false);
        ads.Category = ads.categoryImg.gameObject;
        Buttons(ads.Category, "GetitNowCategory", "CancelCategory");
        ads.CpLevelEndImage = Image("CpLevelEnd", managers, "CpLevelEndImage", false);
        ads.CpLevelEnd = ads.CpLevelEndImage.gameObject;
        Buttons(ads.CpLevelEnd, "GetitNowOverall");
        managers.AddComponent<GAManager>();
        // The menu manager has no GAMEPLAY entry and the level manager has only GAMEPLAY. The
        // sound manager covers three states but not LOADING.
        managers.AddComponent<Registrar>().registration_objects = new[]
        {
            new RegistrationInfo { observer = menuManager.gameObject, states = new[] { GameState.State.MAINMENU, GameState.State.LEVELSELECTION, GameState.State.LOADING } },
            new RegistrationInfo { observer = levelManager.gameObject, states = new[] { GameState.State.GAMEPLAY } },
            new RegistrationInfo { observer = soundManager.gameObject, states = new[] { GameState.State.MAINMENU, GameState.State.LEVELSELECTION, GameState.State.GAMEPLAY } }
        };
    }

    static void Gameplay()
    {
        Hud();

        GameObject player = Node("Player", null, "Player");
        player.AddComponent<AudioSource>().clip = new AudioClip("Footsteps");
        // The Center child sits half a unit above the player's origin. PlayerCanMove reads this
        // controller's movementSpeed, which is not set here.
        player.AddComponent<Controller3DExample>().playerCenterTransform = Node("Center", player).At(0f, 0.5f, 0f).transform;
        player.AddComponent<HidePlayer>();
        // This is a plain collider of radius 1, not a trigger, unlike the spots built with
        // Trigger.
        player.AddComponent<Collider>().radius = 1f;

        // The start position (0, 0, 50) matches the local position of each map's EnemyStart.
        GameObject enemy = Node("Enemy", null, "Enemy").At(0f, 0f, 50f);
        NPCController npc = enemy.AddComponent<NPCController>();
        npc.WalkSpeed = 2f;
        npc.RunSpeed = 4f;
        npc.centerPoint = Node("Center", enemy).At(0f, 0.5f, 0f).transform;
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<NPCAnimationController>();
        // The repair kit and the sleep effect start inactive, while the cleaver starts active.
        enemy.AddComponent<NPCActivityController>().item = Node("RepairKit", enemy, null, false);
        NPCEffectController effects = enemy.AddComponent<NPCEffectController>();
        effects.SleepEffect = Node("SleepEffect", enemy, null, false);
        effects.cleaver = Node("Cleaver", enemy);
        enemy.AddComponent<AudioSource>();
        // The AudioSource is added first. Clips then names a clip for each AudioClip field of the
        // audio controller.
        Clips(enemy.AddComponent<NPCAudioController>());
        enemy.AddComponent<PreviewCamController>().preview_cam = Node("PreviewCamera", enemy).AddComponent<Camera>();
        enemy.AddComponent<Collider>();

        // Three triggers of radius 2 are spaced 10 units apart along negative x. Only ShedDoor
        // carries a tag.
        Trigger(Node("Door").At(-10f, 0f, 0f), 2f).gameObject.AddComponent<DoorController>();
        Trigger(Node("ShedDoor", null, "ShedDoor").At(-20f, 0f, 0f), 2f).gameObject.AddComponent<LockedDoorController>();
        Trigger(Node("HidingSpot").At(-30f, 0f, 0f), 2f).gameObject.AddComponent<HideBtnController>();
    }

    static void Hud()
    {
        // The Hud tag is how ActivityManager finds the HudView. The CanvasGroup makes show report
        // the HUD's alpha.
        GameObject hud = Ui("Hud", null, "Hud");
        hud.AddComponent<CanvasGroup>();
        HudView view = hud.AddComponent<HudView>();
        // DoorOpen, DoorClose, Activity and Hide start inactive, so a click cannot reach them
        // until code activates them. Interact starts active.
        view.DoorOpenButton = Button("DoorOpen", hud, null, false);
        view.DoorCloseButton = Button("DoorClose", hud, null, false);
        view.interactBtn = Button("Interact", hud);
        view.ActivityBtn = Button("Activity", hud, null, false);
        view.HideBtn = Button("Hide", hud, null, false);
        Buttons(hud, "Pause");
        GameObject descriptionPanel = Ui("DescriptionPanel", hud);
        descriptionPanel.transform.localScale = Vector3.zero;
        descriptionPanel.AddComponent<DOTweenAnimation>();
        view.descriptionText = Label("Description", descriptionPanel, "Objective");
        view.descriptionButtonSpriteInfo = new Sprite("descriptionButtonSpriteInfo");
        view.descriptionButtonSpriteDown = new Sprite("descriptionButtonSpriteDown");
        view.descriptionButtonImage = Button("DescriptionButton", hud).gameObject.AddComponent<Image>();
        view.descriptionButtonImage.sprite = view.descriptionButtonSpriteInfo;
        GameObject hint = Image("Hint", view.descriptionButtonImage.gameObject, "Hint").gameObject;
        hint.transform.localScale = Vector3.zero;
        hint.AddComponent<DOTweenAnimation>();
        view.DescriptionFocusImage = Image("DescriptionFocus", hud, "DescriptionFocusImage", false).gameObject;
        view.butcherCamera = Node("ButcherCamera", hud).AddComponent<Camera>();
        // Camera.rect is normalised (x, y, width, height). Starting at 0.69 with size 0.31 ends at
        // 1.0 on both axes, so this view fills the top-right corner.
        view.butcherCamera.rect = new Rect(0.69f, 0.69f, 0.31f, 0.31f);
        view.CameraBtn = Button("CameraButton", hud);
        view.CameraButtonImage = view.CameraBtn.gameObject.AddComponent<Image>();
        view.CameraButtonImage.sprite = new Sprite("CameraButtonImage");
        view.CameraBtn.gameObject.AddComponent<DOTweenAnimation>();
        view.AlertImg = Ui("Alert", hud).AddComponent<CanvasGroup>();
        view.PlayerCamera = Node("PlayerCamera", hud);
        view.PlayerCamera.AddComponent<Camera>();
        // The night-vision component exists but starts disabled, so show lists it as "off".
        view.PlayerCamera.AddComponent<AdvancedNightVision.AdvancedNightVision>().enabled = false;
        // PlayerCanMove requires an active object found as "Joystick". Deactivating this object
        // blocks a move command for the player.
        view.Joystick = Ui("Joystick", hud);
        view.gogglesBtn = Button("Goggles", hud).gameObject;
        // Builds 19 sets for i = 0 to 18. Each set opens with MainObjective[i], so set 3 starts
        // with level 4's plate objective and set 18 with Explore's.
        view._levelByLevelDescriptions = Enumerable.Range(0, 19).Select(i => new HudView.LevelByLevelDescriptions
        {
            levelDescriptions = new[] { Constants.MainObjective[i], "Stay out of the neighbour's sight.", "Hide if he sees you." }
        }).ToArray();
        // One Entry button is made per line of the first set: three lines give Entry0, Entry1 and
        // Entry2. Every set has three lines.
        for (int i = 0; i < view._levelByLevelDescriptions[0].levelDescriptions.Length; i++)
        {
            Button("Entry" + i, descriptionPanel);
        }
        hud.AddComponent<HudController>();
        hud.AddComponent<TutorialManager>()._tutorialDescriptions = new[]
        {
            Tutorial("Move with the joystick.", "Throw a stone to distract the neighbour.", "Drag to look around.", "Well done!"),
            Tutorial("Tap the information button to read your objective.", "Tap the camera button to watch the neighbour.")
        };
    }

    static TutorialManager.TutorialDescriptions Tutorial(params string[] descriptions)
    {
        // isThisStepDone gets one false per description, so both arrays always have the same
        // length.
        return new TutorialManager.TutorialDescriptions { descriptions = descriptions, isThisStepDone = new bool[descriptions.Length] };
    }

    /// <summary>
    /// A map: its root carries the Level with the neighbour's start position.
    /// </summary>
    static GameObject Map(string name)
    {
        GameObject root = Node(name);
        root.AddComponent<Level>().enemyStartPosition = Node("EnemyStart", root).At(0f, 0f, 50f).transform;
        return root;
    }

    /// <summary>
    /// A level: five zones along the neighbour's route, each sending him on to the next; the
    /// player's activity spot; and what his activities find by tag.
    /// </summary>
    static GameObject Level(int number)
    {
        GameObject root = Map("Level " + number);
        for (int zone = 1; zone <= 5; zone++)
        {
            // Zone z sits at x = 20(z − 1) and its target at x = 20z, so each target lies where
            // the next zone starts. For example, Zone 1 is at 0 and targets 20, where Zone 2
            // begins; Zone 5 targets x = 100, where the Target trigger stands.
            GameObject trigger = Node("Zone " + zone, root).At(20f * (zone - 1), 0f, 50f);
            Trigger(trigger, 3f);
            NPCChangeTarget changeTarget = trigger.AddComponent<NPCChangeTarget>();
            changeTarget.TargetNum = zone;
            changeTarget.target = Node("Target " + zone, root).At(20f * zone, 0f, 50f).transform;
            Node("Marker", changeTarget.target.gameObject, null, false);
        }
        GameObject spot = Node("ActivitySpot", root).At(10f, 0f, 0f);
        Trigger(spot, 2f);
        ActivityManager activity = spot.AddComponent<ActivityManager>();
        // Level n reads SpotActivity[n − 1], so level 4 reads index 3, which holds 4.
        activity.TargetNum = SpotActivity[number - 1];
        activity.target = Node("SpotTarget", root).At(0f, 0f, 70f).transform;
        Node("Marker", activity.target.gameObject, null, false);
        // Only level 4 gets an item. ProcessPlayerActivity hides this Plate and sets
        // Inventory.HasPlate.
        if (number == 4)
        {
            activity.item = Node("Plate", spot);
        }
        Trigger(Node("Target", root, "Target").At(100f, 0f, 50f), 1f);
        // The inner Node builds Path first, so At moves only the Waypoint child to (0, 0, 80).
        Node("Waypoint", Node("Path", root, "Path")).At(0f, 0f, 80f);
        // The item holder sits at (−10, 0, 50) and carries two children, each with a Rigidbody.
        GameObject items = Node("LevelSpecificItem", root, "LevelSpecificItem").At(-10f, 0f, 50f);
        Node("Item 1", items).AddComponent<Rigidbody>();
        Node("Item 2", items).AddComponent<Rigidbody>();
        return root;
    }
}
