using UnityEngine;

/// <summary>
/// Unlock list of balls; a concrete asset type, since a generic ScriptableObject cannot be an asset.
/// </summary>
[CreateAssetMenu]
public class UnlockListBalls : UnlockList<BallVisualData>
{
}
