using System;
using System.Collections.Generic;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the game's scene and prefabs held, built in code by the Runner: the controllers, the
/// level templates, the ball prefab and the UI panels with the children and references their
/// code looks up. There is no art, so sprites, meshes, materials and sounds are blank placeholders.
/// </summary>
public partial class GameBuilder
{
    private readonly Transform root;
    private readonly Transform templates;

    public GameBuilder(Transform root)
    {
        this.root = root;
        templates = Make("Templates", root, false).transform;
    }

    // ------------------------------ CONTROLLERS ------------------------------

    public void Controllers()
    {
        Make("Environment", null);

        var levelController = Make("LevelController", root, false).AddComponent<LevelController>();
        levelController.levelsData = ScriptableObject.CreateInstance<LevelsData>();
        // The third level has fewer balls than its bucket needs: it can only be lost (or skipped).
        levelController.levelsData.levels = new[] { MakeLevel("Level 1", 3, 2), MakeLevel("Level 2", 4, 3), MakeLevel("Level 3", 2, 3) };
        levelController.challengeLevels = ScriptableObject.CreateInstance<LevelsData>();
        levelController.challengeLevels.levels = new[] { MakeLevel("Boss 1", 3, 2, true) };
        levelController.gameObject.SetActive(true);

        var gameController = Make("GameController", root, false).AddComponent<GameController>();
        gameController.ballsParent = Make("Balls", root).transform;
        gameController.ballPrefab = MakeBallPrefab();
        gameController.gameObject.SetActive(true);

        Make("Purchaser", root).AddComponent<Purchaser>();
        var remoteConfig = Make("RemoteConfigController", root, false).AddComponent<RemoteConfigController>();
        remoteConfig.bucketMonsters = new MonsterBucket[0];
        remoteConfig.gameObject.SetActive(true);
        var audio = Make("Audio", root).AddComponent<Audio>();
        foreach (var slot in typeof(Audio).GetFields())
            if (slot.FieldType == typeof(SoundEffect)) slot.SetValue(audio, MakeSound(slot.Name));

        var progress = Make("Progress", root, false);
        progress.AddComponent<KeyController>();
        var boss = ScriptableObject.CreateInstance<BossData>();
        boss.name = "boss1";
        boss.title = "Boss";
        progress.AddComponent<ChallengeController>().bosses = new[] { boss };
        var unlocks = progress.AddComponent<UnlockController>();
        unlocks.balls = ScriptableObject.CreateInstance<UnlockListBalls>();
        var ball = ScriptableObject.CreateInstance<BallVisualData>();
        ball.id = "ball0";
        unlocks.balls.starting = ball;
        unlocks.balls.pages = new UnlockPage[0];
        unlocks.balls.firstUnlocks = new FirstUnlocks[0];
        unlocks.cannons = ScriptableObject.CreateInstance<UnlockListCannon>();
        var cannon0 = ScriptableObject.CreateInstance<CannonVisualData>();
        cannon0.id = "cannon0";
        var cannon1 = ScriptableObject.CreateInstance<CannonVisualData>();
        cannon1.id = "cannon1";
        cannon1.visualPrefab = Make("CannonModel", templates);
        cannon1.visualPrefab.AddComponent<MeshRenderer>();
        unlocks.cannons.starting = cannon0;
        unlocks.cannons.pages = new[] { new UnlockPage { id = "cannons", type = UnlockPageType.Random, visuals = new VisualData[] { cannon0, cannon1 }, values = new int[] { 0, 0 } } };
        unlocks.cannons.firstUnlocks = new FirstUnlocks[0];
        progress.SetActive(true);

        // The levels are built at the game's scale, so the camera rig is scaled up to frame them.
        var cameras = Make("Cameras", root, false);
        cameras.transform.localScale = Vector3.one * 40;
        var cameraController = cameras.AddComponent<CameraController>();
        var mainCamera = Make("Main Camera", cameras.transform);
        mainCamera.tag = "MainCamera";
        cameraController.cam = mainCamera.AddComponent<Camera>();
        cameraController.uiCam = Make("UI Camera", cameras.transform).AddComponent<Camera>();
        cameras.SetActive(true);

        var input = Make("GameInput", root, false);
        var gameInput = input.AddComponent<GameInput>();
        gameInput.selectableLayers = ~0;
        input.AddComponent<LeanTouch>();
        LeanTouch.OnFingerDown += gameInput.OnFingerDown;
        LeanTouch.OnFingerUpdate += gameInput.OnFingerHeld;
        LeanTouch.OnFingerUp += gameInput.OnFingerUp;
        input.SetActive(true);
    }

    // ------------------------------ LEVELS ------------------------------

    /// <summary>
    /// A level whose cannon points down into a bucket below it, with a ball destroyer under both.
    /// The liquid heights of the game's buckets are world heights, so the bucket stands at y 0.
    /// </summary>
    private Level MakeLevel(string name, int cannonBalls, int requiredBalls, bool challenge = false)
    {
        var level = Make(name, templates).AddComponent<Level>();
        level.challenge = challenge;
        level.transform.position = new Vector3(0, 0, 860);
        MakeCannon(level.transform, cannonBalls);
        MakeBucket(level.transform, requiredBalls);
        var floor = Make("Floor", level.transform);
        floor.transform.localPosition = new Vector3(0, -60, 0);
        var floorCollider = floor.AddComponent<BoxCollider>();
        floorCollider.isTrigger = true;
        floorCollider.size = new Vector3(400, 20, 400);
        floor.AddComponent<BallDestroyer>();
        return level;
    }

    private void MakeCannon(Transform level, int balls)
    {
        var cannonObject = Make("Cannon", level);
        cannonObject.transform.localPosition = new Vector3(0, 130, 0);
        cannonObject.AddComponent<BoxCollider>().size = new Vector3(8, 8, 8);
        var cannon = cannonObject.AddComponent<Cannon>();
        cannon.balls = balls;
        cannon.aimTransform = Make("Aim", cannonObject.transform).transform;
        cannon.aimTransform.rotation = Quaternion.Euler(90, 0, 0);
    }

    private void MakeBucket(Transform level, int requiredBalls)
    {
        var bucketObject = Make("Bucket", level);
        var bucket = bucketObject.AddComponent<Bucket>();
        bucket.requiredBalls = requiredBalls;
        bucket.liquidLevel = 100;
        bucket.liquidRenderer = Make("Liquid", bucketObject.transform).AddComponent<MeshRenderer>();
        bucket.liquidRenderer.transform.localPosition = new Vector3(0, 100, 0);
        bucket.waterPs = Make("Water", bucketObject.transform).AddComponent<ParticleSystem>();
        bucket.filledContainer = Make("Filled", bucketObject.transform);
        bucket.visual = bucketObject.transform;
        var trigger = Make("Trigger", bucketObject.transform);
        var box = trigger.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0, 57.5f, 0);
        box.size = new Vector3(4, 135, 4);
        trigger.AddComponent<Rigidbody>().isKinematic = true;
        trigger.AddComponent<BucketTriggerArea>();
    }

    private GameObject MakeBallPrefab()
    {
        var ball = Make("Ball", templates);
        ball.layer = 10;
        var body = ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>().radius = 0.5f;
        ball.AddComponent<Ball>().rb = body;
        var visual = Make("Visual", ball.transform).AddComponent<BallVisual>();
        visual.mr = visual.gameObject.AddComponent<MeshRenderer>();
        visual.mf = visual.gameObject.AddComponent<MeshFilter>();
        return ball;
    }

    private static SoundEffect MakeSound(string name)
    {
        var sound = ScriptableObject.CreateInstance<SoundEffect>();
        sound.name = name;
        sound.clips = new[] { AudioClip.Create(name, 4410, 1, 44100, false) };
        return sound;
    }

    // ------------------------------ INTERFACE ------------------------------

    public void Interface()
    {
        var canvas = Make("Canvas", root, false);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<GraphicRaycaster>();
        var director = canvas.AddComponent<UIDirector>();

        var loading = Make("Loading", canvas.transform).AddComponent<LoadingController>();
        loading.fill_image = Make("Fill", loading.transform).AddComponent<Image>();
        director.mainMenu = MainMenu(canvas.transform);
        Settings(director.mainMenu.transform);
        director.gameplay = Gameplay(canvas.transform);
        director.gameWin = GameWin(canvas.transform, templates);
        director.gameOver = GameOver(canvas.transform);
        director.headerCoins = HeaderCoins(canvas.transform);
        StaticHelper.gameController.pCoinUI = director.headerCoins;
        director.headerLevel = HeaderLevel(canvas.transform);
        director.keysHeader = KeysHeader(canvas.transform);
        director.quitGame = QuitGame(canvas.transform);
        director.androidRate = AndroidRate(canvas.transform);
        director.androidRateEarly = AndroidRateEarly(canvas.transform);

        canvas.SetActive(true);
    }

    // ------------------------------ HELPERS ------------------------------

    private static GameObject Make(string name, Transform parent, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(active);
        if (parent) gameObject.transform.SetParent(parent, false);
        return gameObject;
    }
}
