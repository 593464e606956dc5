using UnityEngine;

public class Runner : MonoBehaviour
{
    public bool disableMultitouch;

    void Awake()
    {
    }

    void Start()
    {
        // Caps the frame rate at 60; some platforms ignore this while vSync is on.
        Application.targetFrameRate = 60;
        // The flag is inverted: ticking disableMultitouch turns multi-touch off.
        Input.multiTouchEnabled = !disableMultitouch;
    }
}
