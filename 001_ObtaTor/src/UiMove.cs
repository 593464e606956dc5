/*
 * Moves this RectTransform's anchored 3D position once, starting in Start, with the chosen ease.
 * SetLink stops the tween if the GameObject is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIMove : MonoBehaviour
{
    public float duration;
    public float delay;
    public Vector3 deltaMove;
    public Ease ease = Ease.InOutCubic;
    Tween tween;
    RectTransform target;

    void Start()
    {
        // Moves by deltaMove from where it stands, after delay.
        target = transform as RectTransform;
        // Example: anchored at (0, 100, 0) with deltaMove (50, 0, 0), it ends at (50, 100, 0).
        tween = target.DOAnchorPos3D(deltaMove, duration).SetRelative(true).SetDelay(delay).SetEase(ease).SetLink(gameObject);
    }
}
