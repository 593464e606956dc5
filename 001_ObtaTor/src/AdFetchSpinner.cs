using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a whole-second countdown while polling MAX for a rewarded ad, every half second.
/// </summary>
public class AdFetchSpinner : MonoBehaviour
{
	private void Update()
	{
		this.CheckAdAvailable(false);
		this.UpdateLabelTimer();
		this.CheckTimeout();
	}

	/// <summary>
	/// Waits, counting down, until the rewarded ad is ready, then hides and calls showAd(ok, bad)
	/// once. Without an ad id there is nothing to wait for and the ad is asked for at once.
	/// </summary>
	public void Show(Action<Action, Action> showAd, Action ok, Action bad)
	{
		this.showAd = showAd;
		this.onOK = ok;
		this.onBad = bad;
		this.adAvailable = false;
		base.gameObject.SetActive(true);
		if (this.adId == null)
		{
			this.OnAdBecameAvailable();
			return;
		}
		this.Activate();
	}

	/// <summary>
	/// When the countdown has run out with no ad, the spinner hides and the bad callback runs.
	/// </summary>
	private void CheckTimeout()
	{
		if (this.counterTimer >= 0f || this.showAd == null)
		{
			return;
		}
		this.showAd = null;
		base.gameObject.SetActive(false);
		if (this.onBad != null)
		{
			this.onBad();
		}
	}

	public void Activate()
	{
		// Counts down from 10 seconds; the label shows 9 just after Activate because the cast
		// truncates.
		this.counterTimer = 10f;
		this.CheckAdAvailable(true);
	}

	public void SetAdId(string id)
	{
		this.adId = id;
	}

	private void CheckAdAvailable(bool force = false)
	{
		// Until SetAdId is called no polling happens, though the countdown label still runs.
		if (this.adId == null)
		{
			return;
		}
		this.adCheckTimer -= Time.deltaTime;
		if (force || this.adCheckTimer < 0f)
		{
			// Polls at most every AD_CHECK_INTERVAL (0.5 s); force skips the wait, e.g. on
			// Activate.
			this.adCheckTimer = 0.5f;
			bool flag = MaxSdk.IsRewardedAdReady(this.adId);
			// Fires OnAdBecameAvailable only on the false-to-true edge, not on every ready poll.
			if (flag && !this.adAvailable)
			{
				this.adAvailable = true;
				this.OnAdBecameAvailable();
			}
			else
			{
				this.adAvailable = flag;
			}
		}
	}

	private void UpdateLabelTimer()
	{
		this.counterTimer -= Time.deltaTime;
		if (this.counterTimer < 0f)
		{
			this.timerText.text = "0";
		}
		else
		{
			this.timerText.text = ((int)this.counterTimer).ToString();
		}
	}

	private void OnAdBecameAvailable()
	{
		Action<Action, Action> show = this.showAd;
		this.showAd = null;
		base.gameObject.SetActive(false);
		if (show != null)
		{
			show(this.onOK, this.onBad);
		}
	}

	private const float AD_CHECK_INTERVAL = 0.5f;

	[SerializeField]
	private Text timerText;

	public bool adAvailable;

	private float adCheckTimer;

	private float counterTimer;

	private string adId;

	private Action<Action, Action> showAd;

	private Action onOK;

	private Action onBad;
}
