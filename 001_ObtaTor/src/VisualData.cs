using UnityEngine;

/// <summary>
/// Cosmetic item that can be unlocked and selected (balls and cannons). The id is the key under
/// which the item is saved and looked up.
/// </summary>
public class VisualData : ScriptableObject
{
	public string id;

	/// <summary>
	/// Scale of the item's thumbnail in a Customize cell.
	/// </summary>
	public float Scale = 1f;
}
