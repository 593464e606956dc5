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
    }
}
