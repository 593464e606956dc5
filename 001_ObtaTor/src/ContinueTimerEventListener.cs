/*
 * Passes each OnAnimDone call on to the listeners wired to OnTimerDone.
 */
using UnityEngine;
using UnityEngine.Events;

public class ContinueTimerEventListener : MonoBehaviour
{
	[SerializeField]
	private UnityEvent OnTimerDone;

	public void OnAnimDone()
	{
		OnTimerDone.Invoke();
	}
}
