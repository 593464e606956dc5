/*
 * On Start, plays a DOTween sequence on this RectTransform's scale. The sequence waits delay, then
 * scales to targetScale, repeating as a yoyo loops times. SetLink kills it with the GameObject.
 */
using UnityEngine;
using DG.Tweening;

public class UIGrow : MonoBehaviour
{
    public float duration;
    public float targetScale;
    public int loops;
    public float delay;
    Sequence sequence;
    RectTransform target;

    void Start()
    {
        StartAnimation();
    }

    /// <summary>
    /// Waits delay, then grows to targetScale and back, loops times.
    /// </summary>
    public void StartAnimation()
    {
        target = transform as RectTransform;
        // Killing the previous sequence keeps repeated calls from running two scale tweens on the
        // same transform.
        if (sequence != null)
            sequence.Kill();
        sequence = DOTween.Sequence();
        sequence.AppendInterval(delay);
        sequence.Append(target.DOScale(targetScale, duration));
        sequence.SetLoops(loops, LoopType.Yoyo).SetLink(gameObject);
    }
}
