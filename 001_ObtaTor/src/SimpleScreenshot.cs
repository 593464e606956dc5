using UnityEngine;

public class SimpleScreenshot : MonoBehaviour
{
    public int superSize = 0;
    /// <summary>
    /// Set in the inspector; an unset key is KeyCode.None.
    /// </summary>
    public KeyCode key;

    void Update()
    {
    }
}
