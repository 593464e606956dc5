using UnityEngine;

/// <summary>
/// Unlock list of cannons; a concrete asset type, since a generic ScriptableObject cannot be an asset.
/// </summary>
[CreateAssetMenu]
public class UnlockListCannon : UnlockList<CannonVisualData>
{
}
