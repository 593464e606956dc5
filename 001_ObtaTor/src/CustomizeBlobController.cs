/*
 * Keeps one indicator blob per customize page and lights only the one matching the current page.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomizeBlobController : MonoBehaviour
{
	[SerializeField]
	private CustomizePageBlob pBubble;

	private List<CustomizePageBlob> bubbles = new List<CustomizePageBlob>();

	public void SetPageCount(int pageCount)
	{
		foreach (CustomizePageBlob bubble in bubbles)
		{
			Object.Destroy(bubble.gameObject);
		}
		// Destroyed blobs are dropped from the list at once, so SetPage never sees them.
		bubbles.Clear();
		for (int i = 0; i < pageCount; i++)
		{
			CustomizePageBlob item = Object.Instantiate(pBubble, base.transform);
			bubbles.Add(item);
		}
	}

	public void SetPage(int pg)
	{
		bubbles.ForEach(delegate (CustomizePageBlob b)
		{
			b.SetActivated(bubbles.IndexOf(b) == pg);
		});
	}
}
