/*
 * Panel that asks before quitting. Outside the editor, Escape opens the confirm popup with a
 * scale-in. Yes quits the application, and No scales the popup out and deactivates it. CanShow is
 * true only on mobile platforms.
 */
using DG.Tweening;
using UnityEngine;

public class QuitGame : UIPanel
{
    public RectTransform popup;

    private void Update()
    {
        if (!Application.isEditor)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {                
                OnBackButton();
            }
        }
    }

    /// <summary>
    /// Resets the popup's scale to zero on every call, so pressing Back again restarts the pop-in.
    /// </summary>
    public void OnBackButton()
    {
        popup.gameObject.SetActive(true);
        popup.transform.localScale = Vector3.zero;
        popup.DOScale(Vector3.one, 0.8f).SetEase(Ease.OutBack)
            .SetLink(gameObject);;
    }

    public void OnYesButton()
    {
        Application.Quit();
    }

    /// <summary>
    /// The popup is deactivated when its scale-out ends; the panel stays active, so Back still works.
    /// </summary>
    public void OnNoButton()
    {
        popup.DOScale(Vector3.zero, 0.8f).SetEase(Ease.OutBack)
            .OnComplete(() => popup.gameObject.SetActive(false));
    }

    protected override void ShowAnimation(bool with_animation = true)
    {
        base.ShowAnimation(with_animation);
    }

    public bool CanShow() => Application.isMobilePlatform;
}
