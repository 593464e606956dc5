using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGlow : MonoBehaviour
{
    public float duration;
    public float targetAlpha;
    public Ease ease;
    Tween tween;
    Graphic target;
    /// <summary>
    /// A CanvasGroup's alpha also applies to all its child graphics.
    /// </summary>
    CanvasGroup canvasGroup;

    void Start()
    {
        // Pulses between the current alpha and targetAlpha without end; a CanvasGroup on the
        // object takes the fade, else its Graphic does.
        canvasGroup = GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            tween = canvasGroup.DOFade(targetAlpha, duration);
        }
        else
        {
            target = GetComponent<Graphic>();
            tween = target.DOFade(targetAlpha, duration);
        }
        tween.SetLoops(-1, LoopType.Yoyo).SetEase(ease).SetLink(gameObject);
    }
}
