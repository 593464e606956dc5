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
        RotationSpecifier rotationSpecifier = gameObject.AddComponent<RotationSpecifier>();
        // A RotationSpecifier is added each Awake, and SetRotation ignores the rotation it is
        // passed.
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

    public void SetRotation(Quaternion rotation)
    {
        var energyController = FindObjectOfType<EnergyOperationController>();

        if(energyController != null)
            energyController.OnResetRotation();
    }
}
