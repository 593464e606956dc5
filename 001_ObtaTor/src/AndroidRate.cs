/*
 * Runs the star-rating popup: the player picks one to five stars, and rating or closing plays the
 * popup in reverse and hides it. The showing flag is set only when the show tween ends and cleared
 * when the hide tween ends, and it gates both buttons. Only a five-star rating goes on to
 * NativeInterface.RateApp.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AndroidRate : UIPanel
{
	private void Awake()
	{
		this.underlayColor = this.underlay.color;
	}

	protected override void OnSetup()
	{
		base.OnSetup();
		this.starsSelected = 0;
		GameController.canDoMenu = false;
		this.starsSelected = 0;
		this.EnableRateButton();
	}

	public void OnRateButton()
	{
		if (!this.showing)
		{
			return;
		}
		// Closing comes first, so the panel hides whatever the rating, and the perfect-click flag
		// is saved for any star count.
		this.OnCloseButton();
		GameController.canDoMenu = true;
		PersistentData.IsPerfectClicked = true;
		// Four stars or fewer stop here once the popup is closing, so three stars make no store
		// call.
		if (this.starsSelected < 5)
		{
			return;
		}
		MonoBehaviour.print("Go to Access feedback form");
		NativeInterface.RateApp();
	}

	public void OnCloseButton()
	{
		if (!this.showing)
		{
			return;
		}
		GameController.canDoMenu = true;
		this.dua.Setup(this.popup, 0.35f, delegate()
		{
			this.popup.localScale = Vector3.zero;
		});
		this.dua.SetScriptBased(0f, 1f, null, null);
		this.dua.PlayReverse(null);
		this.HideAnimation(true);
	}

	protected override void HideAnimation(bool with_animation = true)
	{
		DOTween.Kill(this.rateButton.transform);
		this.dua.SetScriptBased(0f, 1f, null, delegate
		{
			this.showing = false;
			StaticHelper.cameraController.enablePostprocess = true;
			this.gameObject.SetActive(false);
		});
		this.dua.PlayReverse(null);
	}

	protected override void ShowAnimation(bool with_animation = true)
	{
		// Post-processing is turned off whenever the panel shows, even with no animation; the end
		// of the hide tween turns it back on.
		StaticHelper.cameraController.enablePostprocess = false;
		if (!with_animation)
		{
			return;
		}
		this.dua.Setup(this.popup, 0.35f, null);
		this.dua.SetCurrentState(delegate
		{
			this.popup.localScale = Vector3.zero;
		});
		this.dua.SetScriptBased(0f, 1f, null, delegate
		{
			this.showing = true;
		});
		this.dua.Play(null);
	}

	public void OnStarClicked(Transform star)
	{
		// Sibling index plus one is the star count: the third star (index 2) gives 3, filling
		// images 0 to 2 and emptying the rest.
		this.starsSelected = star.GetSiblingIndex() + 1;
		for (int i = 0; i < star.parent.childCount; i++)
		{
			star.parent.GetChild(i).GetComponent<Image>().sprite = ((i < this.starsSelected) ? this.starFull : this.starEmpty);
		}
		this.EnableRateButton();
	}

	private void EnableRateButton()
	{
		if (this.starsSelected > 0)
		{
			this.rateButton.GetComponent<Image>().sprite = this.buttonEnabled;
			this.rateButton.interactable = true;
			return;
		}
		this.rateButton.interactable = false;
	}

	public RectTransform popup;

	public Image underlay;

	public Sprite starFull;

	public Sprite starEmpty;

	public Button rateButton;

	public Sprite buttonEnabled;

	public int starsSelected;

	private Color emptyStarColor;

	private Color underlayColor;
}
