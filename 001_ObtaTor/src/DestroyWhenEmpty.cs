/*
 * Destroys its GameObject on the first frame it has no child transforms.
 */
using UnityEngine;

public class DestroyWhenEmpty : MonoBehaviour
{
	private void Update()
	{
		if (transform.childCount == 0)
			Destroy(gameObject);
	}
}
