/*
 * A MonoBehaviour that holds prefab references for toggles, sliders, buttons, left/right buttons
 * and inline panels. It also holds a Values struct of settings and the Transform that items are
 * placed under. In the shown code its lifecycle and setup methods have empty bodies and every
 * Create helper returns null, so no UI is built.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugUI : MonoBehaviour
{
    [Tooltip("When true, debug UI is shown in release builds. When onlyShowIfTriggered is true, holding tap for 5 seconds will trigger it on.")]
    public bool enabledInRelease;
    public GameObject togglePrefab;
    public GameObject sliderPrefab;
    public GameObject buttonPrefab;
    public GameObject inlinePanelPrefab;
    public GameObject inlineTogglePrefab;
    public GameObject leftRightButtonPrefab;
    public GameObject leftRightRetriggerButtonPrefab;

    /// <summary>
    /// Values is a struct, so reading this field yields a copy. Changing a field on that copy
    /// leaves this component's settings unchanged; assign the whole struct back to apply a change.
    /// </summary>
    public Values values;

    int uiHideLevel = 2;
    public bool pauseWhileOpen = false;

    /// <summary>
    /// SerializeField lets this private field be assigned in the Unity Inspector while it stays
    /// hidden from other scripts.
    /// </summary>
    [SerializeField]
    Transform itemList;

    bool initialized;

    void Awake()
    {
    }

    void OnEnable()
    {
    }

    public void LoadPrefs()
    {
    }

    void OnDisable()
    {
    }

    public void Init()
    {
    }


    void CreateToggle(string text, bool isOn, UnityEngine.Events.UnityAction<bool> onChanged)
    {
    }

    void CreateSlider(string text, float startValue,float min,float max, UnityEngine.Events.UnityAction<float> onChanged)
    {
    }

    GameObject CreateButton(string text, Color color, UnityEngine.Events.UnityAction onClick)
    {
        return null;

    }

    GameObject CreateLeftRightButton(string text, Color color, UnityEngine.Events.UnityAction onClickLeft, UnityEngine.Events.UnityAction onClickRight, UnityEngine.Events.UnityAction<GameObject> onBothButtons = null)
    {
        return null;

    }

    GameObject CreateLeftRightRetriggerButton(string text, Color color, UnityEngine.Events.UnityAction onClickLeft, UnityEngine.Events.UnityAction onClickRight, UnityEngine.Events.UnityAction<GameObject> onBothButtons = null)
    {
        return null;

    }

    GameObject CreateInlinePanel()
    {
        return null;
    }

    GameObject CreateInlineToggle(Transform parent, string text, bool isOn, UnityEngine.Events.UnityAction<bool> onChanged)
    {
        return null;

    }

    /// <summary>
    /// A value type, so until they are set its int field is 0 and every bool is false. Because it
    /// is nested and public, code outside this class names it DebugUI.Values.
    /// </summary>
    public struct Values
    {
        public int antialiasing;
        public bool devCustomize;
        public bool unlimitedBalls;
        public bool noFinishChecks;
        public bool useMainListIndex;
        public bool rotateScreenDelta;
        public bool alwaysSpawnKeys;
        public bool useAllVisualPresets;
    }
}
