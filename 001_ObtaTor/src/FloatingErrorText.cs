/*
 * Shows an error message that drifts up 100 units over 2 s, shakes its scale for 2 s more, then
 * destroys itself. SetText sets the message shown during that time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FloatingErrorText : MonoBehaviour
{
    [SerializeField]
    private Text label;
    
    private void Start()
    {
        transform.DOLocalMoveY(100f, 2f).SetRelative(true).SetLink(gameObject)
            .SetEase(Ease.InOutSine);
        transform.DOShakeScale(2f, 0.1f, 34, 45, true).SetDelay(2f).SetLink(gameObject).OnComplete(OnDone);
    }

    public void SetText(string text)
    {
        label.text = text;
        
    }

    public void OnDone()
    {
        Destroy(gameObject);
    }
}
