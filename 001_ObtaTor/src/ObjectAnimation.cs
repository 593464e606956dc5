using System;
using DG.Tweening;
using UnityEngine;

public class ObjectAnimation : MonoBehaviour
{
	/// <summary>
	/// Each entry is either a pause or a tween on the object's local rotation or scale.
	/// </summary>
	public enum AnimAction
	{
		Wait,
		LocalRotate,
        Scale
	}

	[Serializable]
	public struct AnimEntry
	{
		public AnimAction action;
		public float duration;
		/// <summary>
		/// Target rotation or scale; a Wait entry leaves it unused.
		/// </summary>
		public Vector3 value;
        public Ease ease;
	}

    public bool autoStart = true;
    public float delay = 0f;
	[OneLine] public AnimEntry[] anims;
    
    /// <summary>
    /// The single sequence that Pause and Resume act on.
    /// </summary>
    private Sequence sequence;

    public event Action OnAnimationCreated;

    private void Start()
    {
    }

    public void Pause()
    {

    }

    public void Resume()
    {

    }

	private void AppendAnimToSequence( AnimEntry anim, Sequence seq )
	{

	}
}
