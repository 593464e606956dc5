/*
 * Popup that announces a new ball. SetupVisual stores the ball look and shows it in the thumbnail.
 * Show scales the popup in from zero over 0.8 s but leaves the thumbnail as the last SetupVisual
 * left it. OK scales the popup back out and deactivates the object when that ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class NewBallPopup : MonoBehaviour
{
    [SerializeField]
    private RectTransform popup;
    [SerializeField]
    private Button okButton;
    
    [SerializeField]
    private RectTransform ballParent;
    [SerializeField]
    private BallThumbnailUI ballThumbnail;

    private BallVisualData data;

    public void Show()
    {
        popup.localScale = Vector3.zero;
        popup.DOScale(Vector3.one, 0.8f).SetEase(Ease.OutBack);
    }

    public void SetupVisual(BallVisualData _data)
    {
        data = _data;
        ballThumbnail.ApplyBallVisual(data);

    }

    public void OnOKButton()
    {
        popup.DOScale(Vector3.zero, 0.8f)
            .SetEase(Ease.OutBack)
        .OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        
    }
}
