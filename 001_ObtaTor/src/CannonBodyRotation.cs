using LevelUtils;
using UnityEngine;

/// <summary>
/// Keeps this body turned the same way as the cannon while playing, and resets energy rotation when
/// a rotation is applied.
/// </summary>
[ExecuteInEditMode]
public class CannonBodyRotation : MonoBehaviour
{
    private Cannon cannon;

    private void Awake()
    {
        // A RotationSpecifier is added once (a copy already holds one); SetRotation ignores the
        // rotation it is passed.
        if (!TryGetComponent(out RotationSpecifier rotationSpecifier))
            rotationSpecifier = gameObject.AddComponent<RotationSpecifier>();
        rotationSpecifier.OnRotated += (RotationSpecifier r) => SetRotation(r.transform.rotation);

        SetRotation(transform.rotation);
    }

    private void Update()
    {
        if (Application.isPlaying)
        {
            if(cannon == null)
                cannon = FindObjectOfType<Cannon>(true);

            if (cannon == null)
                return;

            // Quaternion is a value type, so this pattern always matches and the return never
            // runs.
            if (!(cannon.GetBodyRotation() is Quaternion rot))
                return;

            transform.localRotation = rot;
        }
    }

    /// <summary>
    /// Turns the body so its forward axis points at target + offset.
    /// </summary>
    public void Perform(Vector3 target, Vector3 offset)
    {
        Vector3 direction = target + offset - transform.position;

        if (direction != Vector3.zero)
            transform.rotation = Quaternion.LookRotation(direction);
    }

    public void SetRotation(Quaternion rotation)
    {
        var energyController = FindObjectOfType<EnergyOperationController>();

        if(energyController != null)
            energyController.OnResetRotation();
    }
}
