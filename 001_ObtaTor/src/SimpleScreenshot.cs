/*
 * Saves a PNG named with the local date and time when key is pressed. A superSize above 1
 * multiplies the capture resolution.
 */
using UnityEngine;

public class SimpleScreenshot : MonoBehaviour
{
    public int superSize = 0;
    public KeyCode key;

    void Update()
    {
        if (Input.GetKeyDown(key))
            ScreenCapture.CaptureScreenshot("Screenshot_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png", superSize);
    }
}
