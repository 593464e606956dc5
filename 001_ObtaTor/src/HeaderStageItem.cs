/*
 * Holds one header stage item's outer, inner and blik images and their state colors; calling any
 * of the three state methods changes no image.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeaderStageItem : MonoBehaviour
{
	private const float DURATION = 0.5f;

	[Header("CRITERIA COMPLETED")]
	[SerializeField]
	private Image outer;

	[SerializeField]
	private Image inner;

	[SerializeField]
	private Image blik;

	[Header("COLOR CONFIG")]
	[Space]
	[SerializeField]
	private Color colorInnerActive;

	[SerializeField]
	private Color colorInnerCompleted;

	[SerializeField]
	private Color colorInnerInactive;

	/// <summary>
	/// Blik has colors only for the completed and inactive states, while inner also has one for
	/// active.
	/// </summary>
	[SerializeField]
	private Color colorBlikCompleted;

	[SerializeField]
	private Color colorBlikInactive;

	public void SetActive()
	{
	}

	public void SetCompleted()
	{
	}

	public void SetInactive()
	{
	}
}
