/*
 * Runs the main menu panel. OnSetup records the customize button's resting height, and every Show
 * slides the button back to that height after a hide or a customize tap has moved it down by 400.
 * ShowAnimation fades the Buttons and Disable children in, 0.1 s apart, and counts the panel as
 * shown once the last fade ends; OnShowFinished then re-enables canvas input. On hide, the shop
 * button is prepared before the base panel finishes. In the editor, Update checks every frame that
 * the selected ball number is one of the allowed ones.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MainMenu : UIPanel
{
	[SerializeField] private RectTransform customizeButton;

	[SerializeField] private RectTransform unlockCounterBalls;
	[SerializeField] private Text unlockCounterBallsLabel;

	/// <summary>
	/// Hides and customize taps move the button relative to its current Y, so Show relies on this
	/// stored value to put it back.
	/// </summary>
	private float customizeButtonY;

	public override void Show(bool with_animation = true)
	{
		StaticHelper.unlockController.DetectLockedBall();
		// The customize button comes back from where the last hide moved it.
		customizeButton.DOKill();
		if (with_animation)
			customizeButton.DOAnchorPosY(customizeButtonY, 0.3f).SetEase(Ease.OutBack);
		else
			customizeButton.anchoredPosition = new Vector2(customizeButton.anchoredPosition.x, customizeButtonY);
		base.Show(with_animation);
	}

	//----------------------------------------------------------------------------//
	//-------------------------------- START DEBUG -------------------------------//
	//----------------------------------------------------------------------------//
	// FAKE ID CHECKER
	// Skip it if running on devices, only use it for local testing
	private void Update()
	{
		if (!Application.isEditor)
			return;

		// Numbers 1 to 16 pass the check, while 0 and 17 to 30 throw the exception; any number
		// outside 0 to 30 fails on the array index instead.
		bool[] arr = new bool[31];

		for(int i = 1; i <= 16; i++)
		{
			arr[i] = true;
		}

		if (arr[StaticHelper.unlockController.GetSelectedBallNumber()] == false)
			throw new System.Exception("Player using not allowed ID ball: " + StaticHelper.unlockController.GetSelectedBallNumber());
	}
	//----------------------------------------------------------------------------//
	//-------------------------------- END DEBUG ---------------------------------//
	//----------------------------------------------------------------------------//

	public override void OnShowFinished()
    {
		UIDirector.canvas_interactable = true;
    }

    protected override void ShowAnimation(bool with_animation = true)
	{
		// Without animation the fades start at once but still run for their full 0.3 s.
		float before_delay = with_animation == true ? 0.3f : 0f;
        
		RectTransform logo = transform.Find("Logo") as RectTransform;
		logo.anchoredPosition = new Vector2(0f, 320f);
		logo.DOAnchorPosY(265f, 0.3f);

        RectTransform buttons = transform.Find("Buttons") as RectTransform;
        RectTransform disable = transform.Find("Disable") as RectTransform;

        float delay = 0f;

        // Example: three buttons and two Disable children get delays of 0.3, 0.4 and 0.5, then 0.6
        // and 0.7, leaving delay at 0.5.
        foreach (object obj in buttons)
		{
			RectTransform but = obj as RectTransform;
			if (but == null) continue;

			CanvasGroup cg = but.GetComponent<CanvasGroup>();
			// A missing CanvasGroup is added once and reused on later shows.
			if (cg == null) cg = but.gameObject.AddComponent<CanvasGroup>();
			cg.alpha = 0f;
			cg.DOFade(1f, 0.3f).SetDelay(before_delay + delay);

			delay += 0.1f;
		}
        for (int i = 0; i < disable.childCount; ++i)
        {
            RectTransform disableObj = disable.GetChild(i) as RectTransform;
            if (disableObj == null) continue;

            CanvasGroup cg = disableObj.GetComponent<CanvasGroup>();
            if (cg == null) cg = disableObj.gameObject.AddComponent<CanvasGroup>();
            cg.alpha = 0f;
            cg.DOFade(1f, 0.3f).SetDelay(before_delay + delay);

            delay += 0.1f;
        }

        RectTransform play_circle = null;
		play_circle = transform.Find("Buttons/Start/PlayCircle") as RectTransform;
		
		// The play circle springs from half size to full size over one second.
		play_circle.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		play_circle.DOScale(1f, 1f).SetDelay(before_delay).SetEase(Ease.OutElastic);

		// A hide leaves the panel at alpha 0: it fades back in, and counts as shown once the last
		// child has faded in (the second tween only waits, so a hide's DOKill stops it too).
		canvasGroup.alpha = 0f;
		canvasGroup.DOFade(1f, before_delay);
		// In the example above, OnShowFinished fires at 0.3 + 0.5 + 0.3 = 1.1 s, when the last
		// child's fade ends.
		canvasGroup.DOFade(1f, 0f).SetDelay(before_delay + delay + 0.3f).OnComplete(OnShowFinished);
	}

	protected override void OnSetup()
	{
		customizeButtonY = customizeButton.anchoredPosition.y;
	}

	protected override void HideAnimation(bool with_animation = true)
	{
		try{
			customizeButton.DOAnchorPosY(
				customizeButton.anchoredPosition.y - 400f, 
				0.3f).SetEase(Ease.InOutBack);
		}catch(System.Exception e)
		{
			UnityEngine.Debug.LogWarning("Could not hide anim customize main menu: " + e);
		}
		// OnHideFinished runs only after the FADE_DURATION fade completes.
		canvasGroup.DOFade(0f, FADE_DURATION).OnComplete(OnHideFinished);
	}

	public override void OnHideFinished()
	{
		// The shop is prepared before the base panel's hide completes.
		PurchasesController shopButton = transform.Find("Shop/Button").gameObject.GetComponent<PurchasesController>();

		if(shopButton != null)
			shopButton.Prepare();

		base.OnHideFinished();
	}

	private void OnBackButton()
	{
		UIDirector.instance.BackPressed();
	}

	public void OnStartButton()
	{
		UnityEngine.Debug.Log("[LOADING] LVL 1 MENU");
		UIDirector.instance.LoadLevel();
	}

	public void OnCustomizeButton()
	{
		// Show's return to customizeButtonY undoes this slide when the menu comes back.
		customizeButton.DOAnchorPosY(
			customizeButton.anchoredPosition.y - 400f, 
			0.3f).SetEase(Ease.InOutBack);

		UIDirector.instance.customizePanel.Show();
	}

	public void OnInfoButton()
	{
		UIDirector.instance.infoPanel.Show();
	}
}
