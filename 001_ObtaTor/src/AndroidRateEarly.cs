/*
 * Shows an early rate prompt made of a popup, an underlay and a row of cannons, each driven
 * through the same dua animator. Showing blocks the menu and plays them forward. Either button
 * plays all three in reverse and then hides the panel. Hiding gives the menu back at once and
 * deactivates the object when the reverse ends. Only the yes button also opens the store rating
 * through NativeInterface.RateApp.
 */
using UnityEngine;
using UnityEngine.UI;

public class AndroidRateEarly : UIPanel
{
	private void Awake()
	{
	}

	public void OnYesButton()
	{
		this.dua.Setup(this.popup, 0.25f, null);
		this.dua.SetScriptBased(0f, 1f, null, null);
		this.dua.PlayReverse(null);
		this.dua.Setup(this.underlay.rectTransform, 0.25f, null);
		this.dua.SetScriptBased(0f, 1f, null, null);
		this.dua.PlayReverse(null);
		this.dua.Setup(this.cannons, 0.25f, null);
		this.dua.SetScriptBased(0f, 1f, null, null);
		this.dua.PlayReverse(null);
		this.HideAnimation(true);
		// Rating is asked for after the hide has been started, so the panel is already closing
		// when the store call runs.
		NativeInterface.RateApp();
	}

	public void OnNoButton()
	{
		this.dua.Setup(this.popup, 0.25f, null);
		this.dua.SetScriptBased(0f, 1f, null, null);
		this.dua.PlayReverse(null);
		this.dua.Setup(this.underlay.rectTransform, 0.25f, null);
		this.dua.SetScriptBased(0f, 1f, null, null);
		this.dua.PlayReverse(null);
		this.dua.Setup(this.cannons, 0.25f, null);
		this.dua.SetScriptBased(0f, 1f, null, null);
		this.dua.PlayReverse(null);
		this.HideAnimation(true);
	}

	protected override void ShowAnimation(bool with_animation = true)
	{
		GameController.canDoMenu = false;
		this.dua.Setup(this.popup, 0.25f, null);
		this.dua.SetScriptBased(0f, 1f, null, null);
		this.dua.Play(null);
		this.dua.Setup(this.underlay.rectTransform, 0.25f, null);
		this.dua.SetScriptBased(0f, 1f, null, null);
		this.dua.Play(null);
		this.dua.Setup(this.cannons, 0.25f, null);
		this.dua.SetScriptBased(0f, 1f, null, null);
		// The three cannon children are set up from index 2 down to 0, each with a 0-to-0 script
		// range, and played one after another.
		this.dua.Setup(this.cannons.GetChild(2).GetComponent<RectTransform>(), 0.25f, null);
		this.dua.SetScriptBased(0f, 0f, null, null);
		this.dua.Play(null);
		this.dua.Setup(this.cannons.GetChild(1).GetComponent<RectTransform>(), 0.25f, null);
		this.dua.SetScriptBased(0f, 0f, null, null);
		this.dua.Play(null);
		this.dua.Setup(this.cannons.GetChild(0).GetComponent<RectTransform>(), 0.25f, null);
		this.dua.SetScriptBased(0f, 0f, null, null);
		this.dua.Play(null);
	}

	protected override void HideAnimation(bool with_animation = true)
	{
		GameController.canDoMenu = true;
		this.dua.SetScriptBased(0f, 1f, null, delegate
		{
			this.gameObject.SetActive(false);
		});
		this.dua.PlayReverse(null);
	}

	public RectTransform cannons;

	public RectTransform popup;

	public Image underlay;
}
