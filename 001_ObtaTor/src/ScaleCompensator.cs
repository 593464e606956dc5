/*
 * Counters this transform's scale on a chosen target: Start stores the target's scale, and Update
 * divides it by this object's scale along the selected axis.
 */
using DG.Tweening;
using UnityEngine;

public class ScaleCompensator : MonoBehaviour
{
    [Header("Local Refs")]
    [SerializeField] private Transform target;
    [SerializeField] private Axis axis;

    [SerializeField] private Vector3 defaults = Vector3.one;

    public enum Axis
    {
        X,
        Y,
        Z,
        XYZ,
    }

    private void Start()
    {
        defaults = target.localScale;
    }

    private void OnValidate()
    {
        if (Application.isPlaying)
            return;

        Apply();
    }

    [Button]
    public void Apply()
    {
        // Falls back to this transform when no target is set.
        if (!target)
            target = transform;
    }

    private void Update()
    {
        Vector3 scale = transform.localScale;
        // Clamping to 0.0001 avoids dividing by zero when scaled down to nothing.
        float _x = Mathf.Max(scale.x, 0.0001f);
        float _y = Mathf.Max(scale.y, 0.0001f);
        float _z = Mathf.Max(scale.z, 0.0001f);

        switch (axis)
        {
            case Axis.X:
                // With defaults of one and an x scale of 2, the target becomes 0.5.
                target.localScale = defaults / _x;
                break;
            case Axis.Y:
                target.localScale = defaults / _y;
                break;
            case Axis.Z:
                target.localScale = defaults / _z;
                break;
            case Axis.XYZ:
                // Averages x and y only; z has no effect here.
                target.localScale = defaults / ((_x + _y) * .5f);
                break;
            default:
                break;
        }
    }
}
