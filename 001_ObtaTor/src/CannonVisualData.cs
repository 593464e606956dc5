/*
 * Asset naming the prefab CannonVisual instantiates; Apply selects it as the cannon look.
 */
using UnityEngine;

[CreateAssetMenu()]
public class CannonVisualData : VisualData {
	
	public GameObject visualPrefab;

	[Button]
	public void Apply() {
		Debug.Log("[CannonVisualData] Apply()"+id);
		StaticHelper.unlockController.SetSelected(this, false);
	}
}
