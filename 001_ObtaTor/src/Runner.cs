using UnityEngine;

public class Runner : MonoBehaviour
{
    public bool disableMultitouch;

    /// <summary>
    /// The app's entry when the loaded scene holds no Runner: it makes one, and its Awake builds
    /// the game.
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
    static void Boot()
    {
        if (FindObjectOfType<Runner>() == null)
            new GameObject("Runner").AddComponent<Runner>();
    }

    /// <summary>
    /// Builds the controllers, the level templates and the UI. Each object is made inactive and
    /// wired first, then activated in the order their Awakes need.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        var build = new GameBuilder(transform);
        build.Controllers();
        StaticHelper.Init();
        build.Interface();
        StaticHelper.Init();
    }

    void Start()
    {
        // Caps the frame rate at 60; some platforms ignore this while vSync is on.
        Application.targetFrameRate = 60;
        // The flag is inverted: ticking disableMultitouch turns multi-touch off.
        Input.multiTouchEnabled = !disableMultitouch;
    }
}
