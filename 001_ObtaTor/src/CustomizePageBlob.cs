/*
 * Shows the active bubble or the inactive one, never both, for one page dot.
 */
using UnityEngine;

public class CustomizePageBlob : MonoBehaviour
{
	[SerializeField]
	private GameObject activeBubble;

	[SerializeField]
	private GameObject inActiveBubble;

	public void SetActivated(bool a)
	{
		activeBubble.SetActive(a);
		inActiveBubble.SetActive(!a);
	}
}
