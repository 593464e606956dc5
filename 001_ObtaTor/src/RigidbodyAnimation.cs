using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Plays a sequence of timed steps on a Rigidbody, optionally starting on its own after a delay.
/// </summary>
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
        public Vector3 value;
        public Ease ease;

        public override string ToString()
        {
            return null;
        }
    }

    public bool autoStart = false;
    public float delay = 0f;
    /// <summary>
    /// Entries play in array order; each entry's value is read according to its action.
    /// </summary>
    [OneLine] public AnimEntry[] anims;
    public event Action OnAnimationCreated;

    private Sequence sequence;
    
    /// <summary>
    /// Kept serialized but hidden so the reference is stored with the object rather than shown for
    /// editing.
    /// </summary>
    [SerializeField, HideInInspector]
    private Rigidbody rb;

    void Awake()
    {
    }

    void Start()
    {
    }

    private void Reset()
    {
    }

    public void Pause()
    {
    }

    public void Resume()
    {
    }

    void AppendAnimToSequence(AnimEntry anim, Sequence seq)
    {
    }
}
