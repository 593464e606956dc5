/*
 * Each frame, sets Unity's global time scale to slowMoScale while slowMoButton is held, otherwise
 * to timeScale.
 */
using UnityEngine;

public class TimeScaleController : MonoBehaviour
{
    public float timeScale;
    public KeyCode slowMoButton;
    public float slowMoScale;

    private void Update()
    {
        // Checked every frame, so releasing the key restores timeScale on the next Update.
        if (Input.GetKey(slowMoButton))
            Time.timeScale = slowMoScale;
        else
            Time.timeScale = timeScale;
    }
}
