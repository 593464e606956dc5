using UnityEngine;

/// <summary>
/// Runs in edit mode too, so the line follows its end points while it is being edited in the scene.
/// </summary>
[ExecuteInEditMode]
[SelectionBase]
public class LineScaler : MonoBehaviour
{
    /// <summary>
    /// Length kept for each line end, in world units.
    /// </summary>
    private const float TIP_LENGTH = 0.2f;

	[SerializeField] private Transform left;
	[SerializeField] private Transform center;
	[SerializeField] private Transform right;

	private void Update()
	{
		UpdateLine();
    }

	private void UpdateLine()
	{
		if (!center)
			return;

		// The ends are children of the stretched center, so their x scale is divided by its
		// length to keep TIP_LENGTH; they sit at its two ends.
		float length = center.localScale.x;

		if (left)
		{
			left.localScale = new Vector3(TIP_LENGTH / length, left.localScale.y, left.localScale.z);
			left.position = center.position - center.right * (length / 2f);
		}

		if (right)
		{
			right.localScale = new Vector3(TIP_LENGTH / length, right.localScale.y, right.localScale.z);
			right.position = center.position + center.right * (length / 2f);
		}
	}
}
