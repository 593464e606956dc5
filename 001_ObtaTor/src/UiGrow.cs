using UnityEngine;
using DG.Tweening;

public class UIGrow : MonoBehaviour
{
    public float duration;
    public float targetScale;
    /// <summary>
    /// In DOTween, a loops value of -1 repeats forever.
    /// </summary>
    public int loops;
    public float delay;
    Sequence sequence;
    RectTransform target;

    void Start()
    {
    }

    public void StartAnimation()
    {
    }
}
