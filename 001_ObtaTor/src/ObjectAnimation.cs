/*
 * Plays a looping DOTween sequence on this transform, built from inspector entries of waits, local
 * rotations and scales in list order. Start builds it once, sets the delay and endless looping,
 * pauses it when autoStart is off, then raises OnAnimationCreated. Pause and Resume do nothing
 * before Start has built the sequence.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class ObjectAnimation : MonoBehaviour
{
	public enum AnimAction
	{
		Wait,
		LocalRotate,
        Scale
	}

	[Serializable]
	public struct AnimEntry
	{
		/// <summary>
		/// value is Euler angles for LocalRotate and the target scale for Scale; Wait uses only
		/// duration.
		/// </summary>
		public AnimAction action;
		public float duration;
		public Vector3 value;
        public Ease ease;
	}

    public bool autoStart = true;
    public float delay = 0f;
	[OneLine] public AnimEntry[] anims;
    
    private Sequence sequence;

    public event Action OnAnimationCreated;

    private void Start()
    {
        // The steps loop forever; without autoStart the sequence waits paused for Resume.
        sequence = DOTween.Sequence();

        if (anims != null)
        {
            foreach (AnimEntry anim in anims)
                AppendAnimToSequence(anim, sequence);
        }

        sequence.SetDelay(delay);
        sequence.SetLoops(-1);

        if (!autoStart)
            sequence.Pause();

        // Listeners added after Start never receive this event.
        OnAnimationCreated?.Invoke();
    }

    public void Pause()
    {
        if (sequence != null)
            sequence.Pause();
    }

    public void Resume()
    {
        if (sequence != null)
            sequence.Play();
    }

	private void AppendAnimToSequence( AnimEntry anim, Sequence seq )
	{
		switch (anim.action)
		{
			case AnimAction.Wait:
				seq.AppendInterval(anim.duration);
				break;
			case AnimAction.LocalRotate:
				seq.Append(transform.DOLocalRotate(anim.value, anim.duration).SetEase(anim.ease));
				break;
			case AnimAction.Scale:
				seq.Append(transform.DOScale(anim.value, anim.duration).SetEase(anim.ease));
				break;
		}
	}
}
