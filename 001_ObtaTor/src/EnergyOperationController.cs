using UnityEngine;

/// <summary>
/// A turning part that goes back to its unrotated pose when the cannon body is turned.
/// </summary>
public class EnergyOperationController : MonoBehaviour
{
    public void OnResetRotation()
    {
        transform.localRotation = Quaternion.identity;
    }
}
