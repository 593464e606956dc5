/*
 * Holds a start point and an end point in 2D, a distance threshold and a target transform; both UI
 * position getters return the zero vector.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    private const float TARGET_DISTANCE_REQUIREMENT = 0.6f;
    public Vector2 start;
    public Vector2 end;
    [Header("FOR TESTS ONLY")]
    public Transform target;

    public Vector3 GetUIStartPos()
    {
        return default(Vector3);
    }

    public Vector3 GetUIEndPos()
    {
        return default(Vector3);
    }

    private void Update()
    {
    }

    void TargetMovedToEnd()
    {
    }

    private void OnDrawGizmos()
    {
    }
}
