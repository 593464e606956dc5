/*
 * Tweens a loading bar from empty to full over 1.5 seconds with DOTween, then hides itself and has
 * UIDirector show the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadingController : MonoBehaviour
{
	public Image fill_image;
	public bool ui_loading_finished;
	private bool loading;
	private bool started_loading_banner;
	public GameObject saykit_gdpr_ui;
	private void Start()
	{
		this.loading = true;
		this.fill_image.fillAmount = 0f;
		this.fill_image.DOFillAmount(1f, 1.5f);
	}
	private void Update()
	{
		// The loading flag makes this hand-off run once, when the tween has filled the bar.
		if (this.loading && this.fill_image.fillAmount >= 1f)
		{
			this.loading = false;
			this.ui_loading_finished = true;
			base.gameObject.SetActive(false);
			UIDirector.instance.ShowMainMenu();
		}
	}
}
