/*
 * Builds in memory the objects, components and field values that the menu and level scenes would
 * hold, and hands the caller references to them, with two helpers that step the engine and find
 * spawned copies. Build resets Engine, then runs BuildMenu and then BuildLevel. Make, Collider,
 * Vehicle and MiniGun are the shared builders that both build methods call. MiniGun reads the
 * shell prefab and shakeCamera, so BuildLevel sets both before it makes any gun. Child order
 * matters because Program reaches several objects by child index.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// The host's part of loading the menu and the level, as their scene files would: the objects and
/// components with the fields that the scenes set, children in the order that the scripts count them,
/// the tags and names that they compare, and the prefabs that they instantiate. Art is blank.
/// </summary>
public class Level
{
    public MyStoreHandler store;
    public Menus_Script_Handler menu;
    public Text coinsText;
    public GameObject loadingScreen;
    public Text hintText;
    public LoadingImage_Animation spinner;
    public Gameplay_Script_Handler gameplay;
    public Image trainHealthBar, robotHealthBar;
    public GameObject train, truck, tank, cometZone, tutorialRocket, robot;
    public CarHealthExtension trainHealth, truckHealth, tankHealth;
    public MiniGun_FireScript_Handler1 trainGun, truckGun;
    public MiniGun_FireScript_Handler2 robotGun;
    public LauncherMechanics_Handler launcher;
    public HeroControllerExtension hero;
    public ShakeCamera shakeCamera;
    public AudioSource otherSfx;
    /// <summary>
    /// Set at the top of BuildLevel: explosion goes to both rocket prefabs, and shell goes to every
    /// minigun's fire script.
    /// </summary>
    GameObject explosion, shell;

    public static Level Build()
    {
        Engine.Reset();
        var level = new Level();
        level.BuildMenu();
        level.BuildLevel();
        return level;
    }

    /// <summary>Runs the player loop for this many seconds of 50 frames.</summary>
    public static void Run(float seconds)
    {
        // The loop runs while frame < seconds * 50, so a part frame rounds up: Run(0.1f) steps 5
        // frames, Run(2) steps 100, and Run(0.01f) still steps 1.
        for (int frame = 0; frame < seconds * 50; frame++) Engine.Step();
    }

    /// <summary>The live copies of an untagged prefab.</summary>
    public static GameObject[] Clones(string name) => GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == name + "(Clone)").ToArray();

    /// <summary>
    /// With a parent, the object is parented and moved to the parent's position, so a child starts
    /// where its parent is. It is deactivated only after parenting. A child left active under a
    /// hidden parent stays hidden in the hierarchy until that parent is shown, as the loading
    /// screen's hint and spinner are.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var gameObject = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            gameObject.transform.parent = parent.transform;
            gameObject.transform.position = parent.transform.position;
        }
        if (!active) gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>
    /// Adds the sphere collider and then T to the same object, and returns T so that callers can
    /// set T's fields in one expression; the collider itself is not returned.
    /// </summary>
    static T Collider<T>(GameObject gameObject, float radius, bool isTrigger = false) where T : Component, new()
    {
        var collider = gameObject.AddComponent<Collider>();
        collider.radius = radius;
        collider.isTrigger = isTrigger;
        return gameObject.AddComponent<T>();
    }

    void BuildMenu()
    {
        var storeObject = Make("MyStore");
        var billing = storeObject.AddComponent<GSSInAppPurchases>();
        billing.SKUS = new[] { "remove_ads", "unlock_levels", "coins_small", "coins_medium", "coins_large", "unlock_cars", "unlock_everything" }
            .Select(id => new SKU { ID = id }).ToArray();
        store = storeObject.AddComponent<MyStoreHandler>();
        store.gssInApp = billing;
        store.totalRewardsPerLevel = new[] { 100, 150, 200 };
        store.costOfProduct = new[] { 500, 1500, 3000 };
        store.videoReward = 50;
        store.firstPack = 1000;
        store.secondPack = 2500;
        store.thirdPack = 5000;
        store.RemoveAdsButton = Make("RemoveAdsButton");
        store.unlockAllButton = Make("UnlockAllButton");
        store.inAppSheet = Make("InAppSheet");
        // inMyStoreRewardedAds is private, so it is set by reflection; if the field is renamed or
        // removed, GetField gives null and SetValue throws a NullReferenceException.
        typeof(MyStoreHandler).GetField("inMyStoreRewardedAds", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(store, true);

        var menuObject = Make("Menu");
        menu = menuObject.AddComponent<Menus_Script_Handler>();
        coinsText = Make("CoinsText", menuObject).AddComponent<Text>();
        // The menu holds one coin text, and Program reads that same Text through coinsText.
        menu.totalCoins_Text = new[] { coinsText };
        // Three buttons, LevelButton1 to LevelButton3, as many as totalRewardsPerLevel has entries
        // and BuildLevel makes levels.
        menu.levelButtons = Enumerable.Range(1, 3).Select(i => Make("LevelButton" + i, menuObject).AddComponent<Button>()).ToArray();

        // The loading screen starts hidden; Program shows it while stepping and then hides it
        // again.
        loadingScreen = Make("LoadingScreen", active: false);
        var hint = Make("Hint", loadingScreen);
        hintText = hint.AddComponent<Text>();
        hint.AddComponent<Hint_Populate_Data>().hint_data = new[] { "Transform into a robot to fly.", "Rockets home in on the closest enemy.", "Hold fire while an enemy is in range." };
        spinner = Make("Spinner", loadingScreen).AddComponent<LoadingImage_Animation>();
        spinner.rotationSpeed = 90;
    }

    void BuildLevel()
    {
        // Program counts the live copies of these two by name through Clones, as "Explosion" and
        // "EmptyShell".
        explosion = Engine.Prefab(Make("Explosion"));
        shell = Engine.Prefab(Make("EmptyShell"));
        shakeCamera = Make("Camera").AddComponent<ShakeCamera>();
        shakeCamera.shakeDecay = 0.0002f;
        otherSfx = Make("SoundManager").AddComponent<AudioSource>();
        otherSfx.gameObject.AddComponent<SoundManager_Script>().otherSfx = new[] { otherSfx };
        Make("RocketDistraction", tag: "RocketDistraction").transform.position = new Vector3(0, 0, 1000);

        gameplay = Make("Gameplay").AddComponent<Gameplay_Script_Handler>();
        gameplay.train_UIStuff = Make("TrainUI");
        gameplay.robot_UIStuff = Make("RobotUI", active: false);
        // The four RobotButtons come first so that FlyButton is child 4 of the robot UI, the index
        // Program reads it by.
        for (int i = 0; i < 4; i++) Make("RobotButton" + i, gameplay.robot_UIStuff);
        Make("FlyButton", gameplay.robot_UIStuff).AddComponent<Animator>().enabled = false;
        gameplay.fireButtonInRange = Make("FireButton", active: false);
        gameplay.rocketButtonInRange = Make("RocketButton", active: false);
        gameplay.rocketButtonInRange.AddComponent<Button>();
        // RocketOverlay is child 0 of the rocket button; Program reads its fillAmount through
        // GetChild(0).
        Make("RocketOverlay", gameplay.rocketButtonInRange, active: false).AddComponent<Image>();
        gameplay.tranformButton = Make("TransformButton", active: false);
        gameplay.tranformButton.AddComponent<Animator>().enabled = false;
        gameplay.tutoiralText = Make("TutorialText", active: false);
        gameplay.tutoiralText.AddComponent<Text>();
        gameplay.tutorial_joystick = Make("TutorialJoystick", active: false);
        gameplay.tutorial_joystick.AddComponent<Animator>();
        gameplay.tutorial_upward = Make("TutorialUpward", active: false);
        gameplay.tutorial_upward.AddComponent<Animator>();
        gameplay.levelFailed_Dialog = Make("LevelFailedDialog", active: false);
        trainHealthBar = Make("TrainHealthBar").AddComponent<Image>();
        robotHealthBar = Make("RobotHealthBar").AddComponent<Image>();
        gameplay.totalLevels = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            gameplay.totalLevels[i] = Make("Level" + (i + 1), active: false);
            // Each level gets Part0 to Part5, with Part2 and Part5 hidden; Program checks Part5 of
            // the third level after the comet zone and Part2 during the tutorial.
            for (int child = 0; child < 6; child++) Make("Part" + child, gameplay.totalLevels[i], active: child != 2 && child != 5);
        }
        // Index 2, so Gameplay_Script_Handler.Awake shows Level3, the only level whose parts are
        // active in the hierarchy.
        gameplay.selectedLevel_Prefs = 2;

        train = Make("Train", tag: "Player");
        // The train gets 100 health, a sphere of radius 2 and the train HUD bar; the two enemies
        // get no bar.
        trainHealth = Vehicle(train, 100, 2, trainHealthBar);
        var trainGunObject = Make("TrainMiniGun", train);
        trainGun = MiniGun<MiniGun_FireScript_Handler1>(trainGunObject);
        // The Range child is a trigger of radius 30 about the train. The truck at z 200 and the
        // tank at x 200 start far outside it, and Program moves each to 25 to bring it in range.
        Collider<GunAutoLook>(Make("Range", train, "EnemyRange"), 30, true).MiniGun = trainGunObject;
        launcher = Make("RocketLauncher", train, "Launcher").AddComponent<LauncherMechanics_Handler>();
        launcher.gameObject.AddComponent<AudioSource>();
        launcher.rocketSpawn_Point = Make("RocketSpawnPoint", launcher.gameObject);
        // Set after Make has put it at the train's position; with the train at the origin, the
        // spawn point sits 6 ahead of it on z.
        launcher.rocketSpawn_Point.transform.position = new Vector3(0, 0, 6);
        launcher.rocketLaunch_Button = gameplay.rocketButtonInRange;
        launcher.refillRate = 0.01f;
        var rocket = Make("HomingRocket", tag: "Rocket");
        Collider<HomingMissile_Launcher>(rocket, 1).explosion = explosion;
        rocket.AddComponent<AudioSource>();
        rocket.AddComponent<MeshRenderer>();
        Make("RocketTrail", rocket);
        // The rocket is tagged Rocket, so Clones, which only looks at untagged objects, never
        // finds its copies; Program finds them by tag instead.
        launcher.rocket = Engine.Prefab(rocket);
        gameplay.player = train;

        truck = Make("EnemyTruck", tag: "Enemy");
        truck.transform.position = new Vector3(0, 0, 200);
        truckGun = MiniGun<MiniGun_FireScript_Handler1>(Make("TruckMiniGun", truck));
        // The truck gets 150 health and radius 3.
        truckHealth = Vehicle(truck, 150, 3, null);

        tank = Make("EnemyTank", tag: "Enemy");
        tank.transform.position = new Vector3(200, 0, 0);
        Make("TankBody", tank);
        var turret = Make("TankUpper", tank).AddComponent<TankRocketLaunch>();
        turret.rocketSpawn_Point = Make("TankRocketSpawn", turret.gameObject);
        turret.fireDelay = 1.5f;
        var tankRocket = Make("TankRocket");
        Collider<EnemyBullet_Handler>(tankRocket, 1, true).simpleExplosion = explosion;
        tankRocket.AddComponent<MeshRenderer>();
        // Tank rockets are untagged triggers of radius 1, so Program counts them with
        // Clones("TankRocket").
        turret.rocket = Engine.Prefab(tankRocket);
        // The tank gets 400 health and radius 3.
        tankHealth = Vehicle(tank, 400, 3, null);

        cometZone = Make("CometZone");
        cometZone.transform.position = new Vector3(-100, 0, 0);
        // A trigger of radius 5 at x -100; Program moves the train onto its centre.
        Collider<CometEventHandler>(cometZone, 5, true);

        tutorialRocket = Make("TutorialRocket", active: false);
        tutorialRocket.transform.position = new Vector3(0, 0, -60);
        // DamageParticles is made as a hidden child of the train, not of the rocket, and is handed
        // to the rocket's script.
        Collider<LaunchRocketAT_Player>(tutorialRocket, 1, true).damageParticles = Make("DamageParticles", train, active: false);
        for (int i = 0; i < 3; i++) Make("RocketPart" + i, tutorialRocket);

        var rig = Make("RobotRig");
        Make("RobotCamera", rig);
        // The robot starts hidden under its rig; transformButton_Clicked shows it.
        robot = Make("Robot", rig, active: false);
        hero = robot.AddComponent<HeroControllerExtension>();
        Make("RobotModel", robot);
        Make("RobotPose", robot);
        // RobotModel, RobotPose and WreckedRobot are children 0, 1 and 2; Program reads the model
        // and the wreck by these indices.
        Make("WreckedRobot", robot, active: false);
        hero.flyParticles = new[] { Make("FlyParticlesLeft", robot, active: false), Make("FlyParticlesRight", robot, active: false) };
        hero.miniGun = Make("RobotMiniGun", robot, active: false);
        robotGun = MiniGun<MiniGun_FireScript_Handler2>(hero.miniGun);
        hero.rocketLauncher = Make("RobotRocketLauncher", robot, active: false);
        hero.metalSound = robot.AddComponent<AudioSource>();
        hero.playerSliderHealth = robotHealthBar;
        hero.healthLeft = hero.totalHealth = 100;
        var controller = robot.AddComponent<HeroCtrl>();
        controller.animator = robot.AddComponent<Animator>();
        // Both animators sit on the robot: the moving one starts disabled and the pick-up one
        // enabled, the state that HeroCtrl.ChangeAnimator swaps.
        controller.pickUpAnimator = robot.AddComponent<Animator>();
        controller.animator.enabled = false;
        gameplay.playerRobot = robot;
    }

    static CarHealthExtension Vehicle(GameObject vehicle, float health, float radius, Image healthBar)
    {
        var vehicleHealth = Collider<CarHealthExtension>(vehicle, radius);
        // Health starts full, with healthLeft equal to totalHealth.
        vehicleHealth.healthLeft = vehicleHealth.totalHealth = health;
        vehicleHealth.playerSliderHealth = healthBar;
        // The fire and explosion objects take the vehicle's name, so the train's explosion prefab
        // is TrainExplosion, which Program counts with Clones. The fire object is not parented to
        // the vehicle.
        vehicleHealth.fires = Make(vehicle.name + "Fire", active: false);
        vehicleHealth.explosion = Engine.Prefab(Make(vehicle.name + "Explosion"));
        vehicle.AddComponent<AudioSource>();
        vehicle.AddComponent<Rigidbody>();
        return vehicleHealth;
    }

    /// <summary>A minigun: barrel with its muzzle flash, shell spawns, tracer, and the fire script as child 4.</summary>
    T MiniGun<T>(GameObject gun) where T : MiniGun_FireScript_Handler2, new()
    {
        // Children are made in this order: Barrel 0, ShellSpawn 1, BulletTracer 2, ShellSpawn2 3,
        // FireScript 4. MuzzleFlash is the barrel's child 0, which Program reads through
        // miniGun_FrontSideRotator.
        var barrel = Make("Barrel", gun);
        Make("MuzzleFlash", barrel).AddComponent<MeshRenderer>().enabled = false;
        var shellSpawn = Make("ShellSpawn", gun);
        var tracer = Make("BulletTracer", gun);
        tracer.AddComponent<ParticleSystem>();
        var shellSpawn2 = Make("ShellSpawn2", gun);
        // MiniGun_FireScript_Handler1 derives from MiniGun_FireScript_Handler2, so one builder
        // serves the train, truck and robot guns. The script sits on its own child, so its
        // transform.parent is the gun object, whose angles Program prints as the gun's facing.
        var fire = Make("FireScript", gun).AddComponent<T>();
        fire.gameObject.AddComponent<AudioSource>();
        fire.miniGun_FrontSideRotator = barrel;
        fire.emptyShellSpawn_location = shellSpawn;
        fire.emptyShellSpawn_locationForGun2 = shellSpawn2;
        // shell and shakeCamera are instance fields set at the top of BuildLevel; a gun made
        // before them would get null.
        fire.emptyshells = shell;
        fire.bulletTracer = tracer;
        fire.gunOne = true;
        fire.barrelRotationSpeed = 720;
        fire.cam = shakeCamera;
        return fire;
    }
}
