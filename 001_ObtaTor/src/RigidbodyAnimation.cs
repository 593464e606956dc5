/*
 * Plays a list of steps set in the inspector on this object's Rigidbody through one DOTween
 * sequence. Start builds the sequence once, appending the entries in array order so that each step
 * begins when the one before it ends. Pause and Resume only act on that sequence, so they do
 * nothing before Start has run. The Rigidbody is stored by the editor Reset or looked up in Awake,
 * and Rotate and Move entries need it when the sequence is built. OnAnimationCreated fires after
 * the sequence is built, whether it plays or stays paused.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class RigidbodyAnimation : MonoBehaviour
{
    public enum AnimAction
    {
        Wait,
        Rotate,
        Move,
        LocalMove
    }

    [Serializable]
    public struct AnimEntry
    {
        public AnimAction action;
        public float duration;
        /// <summary>
        /// Euler angles for Rotate, a world position for Move and a position in the parent's space
        /// for LocalMove; Wait ignores it.
        /// </summary>
        public Vector3 value;
        /// <summary>
        /// Used by every action except Wait.
        /// </summary>
        public Ease ease;

        public override string ToString()
        {
            return null;
        }
    }

    public bool autoStart = false;
    public float delay = 0f;
    [OneLine] public AnimEntry[] anims;
    /// <summary>
    /// Raised only at the end of Start, so a handler added after that never receives it.
    /// </summary>
    public event Action OnAnimationCreated;

    private Sequence sequence;
    
    [SerializeField, HideInInspector]
    private Rigidbody rb;

    void Awake()
    {
        // Looks the component up only when Reset did not already store one.
        if (rb == null)
            rb = GetComponent<Rigidbody>();
    }

    void Start()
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

        OnAnimationCreated?.Invoke();
    }

    private void Reset()
    {
        rb = GetComponent<Rigidbody>();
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

    void AppendAnimToSequence(AnimEntry anim, Sequence seq)
    {
        // An action outside the four cases adds no step, and the next entry follows straight on.
        switch (anim.action)
        {
            case AnimAction.Wait:
                seq.AppendInterval(anim.duration);
                break;
            case AnimAction.Rotate:
                seq.Append(rb.DORotate(anim.value, anim.duration).SetEase(anim.ease));
                break;
            case AnimAction.Move:
                seq.Append(rb.DOMove(anim.value, anim.duration).SetEase(anim.ease));
                break;
            case AnimAction.LocalMove:
                // A local target is turned into a world one through the parent.
                Vector3 target = transform.parent != null ? transform.parent.TransformPoint(anim.value) : anim.value;
                // The target is worked out once, when the sequence is built, so moving the parent
                // later does not shift where this step goes.
                seq.Append(rb.DOMove(target, anim.duration).SetEase(anim.ease));
                break;
        }
    }
}
