/*
 * Builds in code the objects a scene would hold. The constructor sets up an inactive Templates
 * holder under the root, Controllers creates the controllers, cameras and input, and Interface
 * builds the canvas with every screen. Interface reads StaticHelper.gameController, so that must
 * be set before it runs. Many objects are created inactive, filled in and then activated, so Unity
 * runs their Awake and OnEnable only after their fields are set.
 */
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
        // Templates is inactive, so prototypes under it never render or update, whatever their own
        // active flag.
        templates = Make("Templates", root, false).transform;
    }

    // ------------------------------ CONTROLLERS ------------------------------

    public void Controllers()
    {
        // Environment has no parent, so it goes to the scene root rather than under root.
        Make("Environment", null);
        var shaderConfig = Make("ShaderConfig", root).AddComponent<ShaderConfig>();
        shaderConfig.WorldCurveStart = 0.5f;
        shaderConfig.WorldCurveStrength = 2f;

        // LevelController is filled by Levels while inactive and activated only afterwards, so its
        // Awake and OnEnable see the levels.
        var levelController = Make("LevelController", root, false).AddComponent<LevelController>();
        Levels(levelController);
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
        // GetFields returns the public fields, and each one typed SoundEffect gets a placeholder
        // sound named after the field.
        foreach (var slot in typeof(Audio).GetFields())
            if (slot.FieldType == typeof(SoundEffect)) slot.SetValue(audio, MakeSound(slot.Name));

        ProgressControllers();

        // The levels are built at the game's scale, so the camera rig is scaled up to frame them.
        var cameras = Make("Cameras", root, false);
        cameras.transform.localScale = Vector3.one * 50;
        var cameraController = cameras.AddComponent<CameraController>();
        var mainCamera = Make("Main Camera", cameras.transform);
        // The MainCamera tag makes this the camera that Camera.main returns.
        mainCamera.tag = "MainCamera";
        cameraController.cam = mainCamera.AddComponent<Camera>();
        cameraController.uiCam = Make("UI Camera", cameras.transform).AddComponent<Camera>();
        cameras.SetActive(true);

        var input = Make("GameInput", root, false);
        var gameInput = input.AddComponent<GameInput>();
        // ~0 sets every bit, so objects on all layers can be selected.
        gameInput.selectableLayers = ~0;
        input.AddComponent<LeanTouch>();
        // LeanTouch events are static, so these handlers are added on the class, not on the
        // component just created.
        LeanTouch.OnFingerDown += gameInput.OnFingerDown;
        LeanTouch.OnFingerUpdate += gameInput.OnFingerHeld;
        LeanTouch.OnFingerUp += gameInput.OnFingerUp;
        input.SetActive(true);
    }

    private static SoundEffect MakeSound(string name)
    {
        var sound = ScriptableObject.CreateInstance<SoundEffect>();
        sound.name = name;
        // 4410 samples at 44100 Hz on one channel make a 0.1 second clip, and false means it is
        // not streamed.
        sound.clips = new[] { AudioClip.Create(name, 4410, 1, 44100, false) };
        return sound;
    }

    // ------------------------------ INTERFACE ------------------------------

    public void Interface()
    {
        // The canvas stays inactive until every panel is built and wired, and is activated as the
        // last step.
        var canvas = Make("Canvas", root, false);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<GraphicRaycaster>();
        var director = canvas.AddComponent<UIDirector>();

        var loading = Make("Loading", canvas.transform).AddComponent<LoadingController>();
        loading.fill_image = Make("Fill", loading.transform).AddComponent<Image>();
        // MainMenu must come before Settings, which is parented to it, and before ServicePanels,
        // which looks up its shop button.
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
        ProgressPanels(canvas.transform, director);
        ServicePanels(canvas.transform, director);

        canvas.SetActive(true);
    }

    // ------------------------------ HELPERS ------------------------------

    private static GameObject Make(string name, Transform parent, bool active = true)
    {
        var gameObject = new GameObject(name);
        // The active flag is set before parenting. SetParent with false keeps the local position,
        // rotation and scale, so a new child sits at its parent's origin.
        gameObject.SetActive(active);
        if (parent) gameObject.transform.SetParent(parent, false);
        return gameObject;
    }
}
