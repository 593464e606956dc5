/*
 * A component whose Start has an empty body, so it has no effect.
 */
using UnityEngine;

public class DisableIfReleaseBuild : MonoBehaviour
{
    void Start()
    {
    }
}
