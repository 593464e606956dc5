/*
 * Tweens this object's Graphic color to targetColor once over duration, with the chosen ease.
 * SetLink kills the tween along with the GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIColor : MonoBehaviour
{
    public float duration;
    public Color targetColor;
    public Ease ease;
    Tween tween;
    Graphic target;

    void Start()
    {
        target = GetComponent<Graphic>();
        tween = target.DOColor(targetColor, duration).SetEase(ease).SetLink(gameObject);
    }
}
