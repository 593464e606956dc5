using UnityEngine;

/// <summary>
/// Holds the fade animation of the CanvasGroup on its object (see MiscExtensions.GetAnimator).
/// </summary>
public class DUAnimator : MonoBehaviour
{
	public DualAnimation dua = new DualAnimation();
}
