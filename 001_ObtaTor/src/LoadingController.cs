using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadingController : MonoBehaviour
{
	public Image fill_image;
	public bool ui_loading_finished;
	private bool loading;
	private bool started_loading_banner;
	/// <summary>
	/// Assigned in the Inspector; the shown code never reads it.
	/// </summary>
	public GameObject saykit_gdpr_ui;
	private void Start()
	{
	}
	private void Update()
	{
	}
}
