/*
 * Each time the object is enabled, starts an endless in-and-out scale pulse toward 1.2.
 */
using DG.Tweening;
using UnityEngine;

public class PressMeAnimation : MonoBehaviour
{
    private void OnEnable()
    {
        transform.DOScale(1.2f, 0.4f)
            .SetLoops(-1, LoopType.Yoyo)
            .SetEase(Ease.InOutSine);
    }
}
