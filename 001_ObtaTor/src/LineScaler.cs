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
		
	}
}
