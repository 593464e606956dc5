/*
 * Runs a lucky box reward panel. OnSetup builds its tuning from remote config parameters and loads
 * the saved Data record stored under KEY_LUCKY_BOX. ShouldShow compares the current level index
 * with the scheduled box level to decide whether to open the panel, and Show sets up the
 * rare-chance meter. A claim goes through a rewarded video. On success, OnAdOK rolls the rare flag
 * and reward type, resets the chance, schedules the next box, saves, reveals the second screen and
 * pays out coins plus any ball. A failed ad or a no-thanks tap reschedules the box and closes the
 * panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using SayKit;

public class LuckyBox : UIPanel
{
	private const string KEY_LUCKY_BOX = "KEY_LUCKY_BOX_DATA";

	/// <summary>
	/// ShouldShow reads cfg without a null check after its first test, so the panel must have been
	/// set up before it is asked.
	/// </summary>
	private Config cfg = null;

	/// <summary>
	/// A nextAfterLevel of -1 means no box is scheduled, which is the case with no ads or after the
	/// test level; GenerateNextLuckyBox and InitData write it.
	/// </summary>
	public Data data = null;
	
	private bool rare = false;
	private REWARD reward;
	private int rewardCoins = 0;
	/// <summary>
	/// Once set, this ball is kept across opens, because InitSecondState picks a ball only while
	/// this field is still null.
	/// </summary>
	private BallVisualData rewardBall = null;

	[Header("State 0")]
	[SerializeField] private Button invisibleClaimButton;
	[SerializeField] private CanvasGroup claimButton;
	[SerializeField] private CanvasGroup noThanksButton;
	[SerializeField] private Animator animator;
	[SerializeField] private AdFetchSpinner adFetchSpinner;

	[SerializeField] private CanvasGroup stateFirst;
	[SerializeField] private CanvasGroup stateSecond;
	[SerializeField] private Text coinRewardSmallLabel;
	[SerializeField] private Text coinRewardLargeLabel;
	[SerializeField] private RectTransform coinRewardSmall;
	[SerializeField] private RectTransform coinRewardLarge;
	[SerializeField] private RectTransform ballRewardRect;

	[SerializeField] private RectTransform rareRibbon;
	[SerializeField] private Image background;
	[SerializeField] private RectTransform rarePrcBar;
	[SerializeField] private Image rarePrcFill;
	[SerializeField] private Image rarePrcFillGold;
	[SerializeField] private Text rarePrcLbl;
	[SerializeField] private Text tapToContinueLbl;

	[SerializeField] private Image ballSkin;
	[SerializeField] private Image ballShadow;

	[SerializeField] private Animator blik;

	[Header("Background colors")]
	[SerializeField] private Color backgroundBasic;
	[SerializeField] private Color backgroundRare;

	protected override void OnSetup()
	{
		// Config is built once from the remote config and kept for the panel's lifetime; meter_visible
		// is never assigned and keeps its default false.
		if (cfg == null)
		{
			cfg = new Config();
			cfg.enabled = ConfigParams.LbEnabled.Value<int>() != 0;
			cfg.currency_min = ConfigParams.LbCurrencyMin.Value<int>();
			cfg.currency_max = ConfigParams.LbCurrencyMax.Value<int>();
			cfg.currency_rare_multiplier = ConfigParams.LbCurrencyRareMultiplier.Value<int>();
			cfg.rare_base_chance = ConfigParams.LbRareChanceBase.Value<float>();
			cfg.rare_base_chance_first = ConfigParams.LbRareChanceBaseFirst.Value<float>();
			cfg.rare_chance_increase = ConfigParams.LbRareChanceIncrease.Value<float>();
			cfg.rare_reset_enabled = ConfigParams.LbRareReset.Value<int>() != 0;
			cfg.rare_currency_chance = ConfigParams.LbRareCurrencyChance.Value<float>();
			cfg.delay_min = ConfigParams.LbDelayMin.Value<int>();
			cfg.delay_max = ConfigParams.LbDelayMax.Value<int>();
			cfg.delay_first = ConfigParams.LbDelayFirst.Value<int>();
		}

		// The saved record, else a fresh one waiting for the first box at delay_first.
		Data saved;
		if (data == null)
		{
			data = (PersistentData.TryLoadJsonData(KEY_LUCKY_BOX, out saved) && saved != null) ? saved : new Data { nextAfterLevel = cfg.delay_first - 1 };
		}
	}

	private void InitData()
	{
		// Without reset, each open zeroes the chance. With reset, the first open after a reset
		// zeroes it and sets resetLast, and later opens add rare_chance_increase. Example: an
		// increase of 0.05 gives 0, then 0.05, then 0.10.
		if (cfg.rare_reset_enabled == false)
		{
			data.rareChance = 0f;
		}
		else if (data.resetLast == false)
		{
			data.rareChance = 0f;
			data.resetLast = true;
		}
		else
		{
			data.rareChance += cfg.rare_chance_increase;
		}

		// Until the box is claimed or declined, the next box sits at delay_first, or at -1 with no
		// ads; ResetRare and OnNoThanksButton overwrite it through GenerateNextLuckyBox.
		data.nextAfterLevel = UIDirector.no_ads ? -1 : cfg.delay_first;

		Debug.Log("Setup LuckyBox, rare chance = " + data.rareChance);
		SaveData();
	}

	private void SaveData()
	{
		PersistentData.SaveJsonData(this.data, KEY_LUCKY_BOX);
	}

	public void GenerateNextLuckyBox()
	{
		// Example: level 12 with delay_min 3, delay_max 6 and Random.value 0.5 gives 12 + 3 +
		// (int)1.5 = 16. The extra levels reach delay_max - delay_min only when Random.value is
		// exactly 1.
		this.data.nextAfterLevel = UIDirector.no_ads == true 
			? -1
			: StaticHelper.levelController.data.levelIndex + cfg.delay_min + (int)(UnityEngine.Random.value * (cfg.delay_max - cfg.delay_min));

		SaveData();
	}

	public bool ShouldShow()
	{
		// On the test level a box is forced once the config exists, unless ads are off.
		if (cfg != null && StaticHelper.levelController.data.levelIndex == UIDirector.LUCKY_BOX_TEST && UIDirector.no_ads == false)
		{
			return true;
		}

		bool show = false;

		// There are two ways to show. The first is a fresh record still at delay_first - 1, as
		// OnSetup creates it, once the level reaches delay_first. The second is a scheduled box
		// within delay_min levels. Example: with next box 16 and delay_min 3, the box shows from
		// level 14, since 14 + 3 > 16.
		if ((
			StaticHelper.levelController.data.levelIndex  >= cfg.delay_first && 
			data.nextAfterLevel == cfg.delay_first-1 &&
			UIDirector.no_ads == false)
			||
		(cfg.enabled == true &&
			data.nextAfterLevel != -1 &&
			StaticHelper.levelController.data.levelIndex + cfg.delay_min > data.nextAfterLevel &&
			UIDirector.no_ads == false))
		{
			show = true;
		}

		return show;
	}

	public override void Show(bool with_animation = true)
	{
		Debug.Log("SHOW LUCKY BOX");
		int level_count = StaticHelper.levelController.data.levelIndex;
		// Setup builds cfg and data once; it keeps what it built.
		this.Setup(this.owner);

		if (level_count == UIDirector.LUCKY_BOX_TEST) // Means a "just started", skipping deficit meters for first lucky box
		{
			// On the test level the record is replaced by one at the first-box chance with no next
			// box; InitData below then applies its reset rules to it.
			data = new Data();
			data.rareChance = cfg.rare_base_chance_first;
			data.resetLast = true;
			data.nextAfterLevel = -1;
		}
		else
		{
			// First time will hide meter and give free reward
			if (data.rareChance == 0f && data.nextAfterLevel == -1 && StaticHelper.levelController.data.levelIndex < UIDirector.LUCKY_BOX_TEST)
			{
				// This returns before InitData and base.Show, so the panel does not open here;
				// only the reward type is set.
				reward = REWARD.BALL;
				return;
			}
			else
			{
				// A saved record replaces the one in memory. With nothing saved, the chance starts
				// at rare_base_chance and resetLast is marked.
				if (PlayerPrefs.HasKey(KEY_LUCKY_BOX))
				{
					this.data = PersistentData.LoadJsonData<Data>(KEY_LUCKY_BOX);
				}
				else
				{
					if (cfg.meter_visible == false)
						data.rareChance = cfg.rare_base_chance;

					data.resetLast = true;
				}
			}
		}

		InitData();

		if (cfg.meter_visible == true)
			rarePrcFillGold.transform.parent.gameObject.SetActive(true);

		invisibleClaimButton.gameObject.SetActive(true);
		claimButton.gameObject.SetActive(true);
		// The last claim disabled it.
		claimButton.interactable = true;
		noThanksButton.gameObject.SetActive(true);
		// No thanks is active but transparent; it only becomes visible when OnNoThanksButton fades
		// it in.
		noThanksButton.alpha = 0f;

		claimButton.DOFade(1f, 0.5f).SetDelay(1.25f);

		this.InitFirstState();

		base.Show();
	}

	/// <summary>
	/// Both overrides skip the base fade: the panel snaps to full or zero alpha and reports
	/// finished at once, and the Animator's Close trigger carries the visible exit.
	/// </summary>
	protected override void ShowAnimation(bool with_animation = true) { this.canvasGroup.alpha = 1f; this.OnShowFinished(); }

	protected override void HideAnimation(bool with_animation = true) { this.canvasGroup.alpha = 0f; this.OnHideFinished(); }

	private void InitFirstState()
	{
		// At or below base chance, the label holds still at the stored value for 0.7 s, because
		// the tween runs from that value to itself; above base, the label counts up.
		if (data.rareChance <= cfg.rare_base_chance)
		{
			DOVirtual.Float(data.rareChance, data.rareChance, 0.7f, (float x) => {
				this.rarePrcLbl.text = ((int)(x * 100f)) + "%";
				float aval = rarePrcBar.rect.width - 43f; // 43 is the width of label
				// The label slides along the bar in proportion to the chance, so 0.25 puts it a
				// quarter of the way along the usable width.
				this.rarePrcLbl.rectTransform.anchoredPosition = new Vector2(aval * x, this.rarePrcLbl.rectTransform.anchoredPosition.y);
			});
		}
		else
		{
			float xlast = cfg.rare_base_chance;
			// The tween runs 0.7 to 2.1, a span of 1.4, so the span still to run times everyPrc
			// is the rise still to come: the label climbs from base to the stored chance. Example:
			// base 0.1, chance 0.38 gives 0.2 per unit and ends at 38%.
			float everyPrc = (data.rareChance - cfg.rare_base_chance) / 1.4f;
			this.rarePrcLbl.text = ((int)(xlast * 100f)) + "%";
			DOVirtual.Float(0.7f, 2.1f, 1f, (float x) => {
				float curPrc = data.rareChance - (2.1f - x) * everyPrc;
				// This caps the label so it never reads above the stored chance.
				if (curPrc > data.rareChance) curPrc = data.rareChance;
				this.rarePrcLbl.text = ((int)(curPrc * 100)) + "%";
				float aval = rarePrcBar.rect.width - 43f; // 43 is the width of label
				this.rarePrcLbl.rectTransform.anchoredPosition = new Vector2(aval * curPrc, this.rarePrcLbl.rectTransform.anchoredPosition.y);
			});
		}

		rarePrcFillGold.DOFade(1f, 1f);

		// Each open starts as a non-rare currency reward; RollReward decides the real outcome once
		// the ad has played.
		this.rare = false;
		this.reward = REWARD.CURRENCY;
	}

	private void InitSecondState()
	{
		// Example: with a currency range of 50 to 100, Random.value 0.4 and a rare multiplier of
		// 3, (50 + 50 * 0.4) * 3 gives 210 coins; a non-rare roll gives 70.
		float rareCoinsMultiplier = rare == true ? cfg.currency_rare_multiplier : 1f;

		int coins = (int)(
			(cfg.currency_min + (cfg.currency_max - cfg.currency_min) * UnityEngine.Random.value) 
				* rareCoinsMultiplier);
		rewardCoins = coins;

		if (reward == REWARD.BALL && rewardBall == null)
		{
			rewardBall = GetBallReward();
		}

		this.background.color = rare ? backgroundRare : backgroundBasic;
		this.rareRibbon.gameObject.SetActive(rare);

		if (this.reward == REWARD.CURRENCY)
		{
			coinRewardLargeLabel.text = "" + coins;
			LayoutRebuilder.ForceRebuildLayoutImmediate(this.coinRewardLarge);
			ballRewardRect.gameObject.SetActive(true);
			coinRewardLarge.gameObject.SetActive(true);
		}
		else
		{
			coinRewardSmallLabel.text = "" + coins;

			LayoutRebuilder.ForceRebuildLayoutImmediate(this.coinRewardSmall);
			coinRewardSmall.gameObject.SetActive(true);


			ballSkin.transform.parent.gameObject.SetActive(true);

			// The 3D ball viewer is added to the skin image on first use and reused on later
			// opens.
			BallVisualUI ballVisual = ballSkin.gameObject.GetComponent<BallVisualUI>();
			if (ballVisual == null)
			{
				ballVisual = ballSkin.gameObject.AddComponent<BallVisualUI>();
			}
			ballVisual.ApplyVisualData(this.rewardBall);
		}

		this.stateFirst.alpha = 1f;
		this.stateSecond.alpha = 0f;
		// A ball reward switches screens at once. A currency reward waits 2.2 s before switching,
		// then dims the continue label to half alpha.
		if(this.reward == REWARD.BALL)
			this.stateSecond.DOFade(1f, 0.5f).OnComplete(() => this.stateFirst.alpha = 0f);
		else
			this.stateSecond.DOFade(1f, 0.5f).SetDelay(2.2f).OnComplete(() => {
				this.stateFirst.alpha = 0;
				this.tapToContinueLbl.color = new Color(1f, 1f, 1f, 0.5f);
			});
	}

	public void OnClaimButton()
	{
		bool show_ad = true;
		invisibleClaimButton.gameObject.SetActive(false);
		if (cfg != null && cfg.meter_visible == false)
		{
			show_ad = false;
		}

		if (data.rareChance == cfg.rare_base_chance && data.resetLast == false)
		{
			show_ad = false;
			data.resetLast = true;
		}

		// The button stays disabled until the next Show re-enables it, so a second tap cannot
		// request another ad.
		claimButton.interactable = false;

		// The gold fill fades in first, then the fill fades out and the gold blinks out over five
		// loops before the ad is requested.
		rarePrcFillGold.DOFade(1f, 0.2f).OnComplete(() =>
		{
			rarePrcFill.DOFade(0f, 0.2f);
			rarePrcFillGold.DOFade(0f, 0.2f).SetLoops(5);
			blik.SetBool("Rotate", false);

			if(show_ad == true)
			{
				// OnAdOK and OnAdBAD are handed to the spinner as the two outcomes of the video
				// request.
				adFetchSpinner.Show(
					SaykitAds.ShowDoubleGemVideo, 
					OnAdOK, 
					OnAdBAD);
			}
			else
			{
				Debug.Log("Show LuckyBox ad next time,  meter invisible. LV: " + StaticHelper.levelController.data.levelIndex);
				adFetchSpinner.Show(
					SaykitAds.ShowDoubleGemVideo,
					OnAdOK,
					OnAdBAD);
			}
		});
	}

	public void OnNoThanksButton()
	{
		invisibleClaimButton.gameObject.SetActive(false);

		noThanksButton.DOFade(1f, FADE_DURATION);

		rarePrcFillGold.DOFade(1f, 0.2f).OnComplete(() =>
		{
			// Declining still schedules and saves the next box, but leaves the rare chance
			// untouched.
			GenerateNextLuckyBox();

			rarePrcFill.DOFade(0f, 0.2f);
			rarePrcFillGold.DOFade(0f, 0.2f).SetLoops(5);
			animator.SetTrigger("Close");
			// Hide runs 0.5 s after the Close trigger, and the true argument makes that delay
			// ignore the time scale.
			DOVirtual.DelayedCall(0.5f, () => Hide(), true);
		});
	}

	public void OnContinueButton()
	{
		animator.SetTrigger("Close");
		DOVirtual.DelayedCall(0.5f, () => Hide(), true);
	}

	/// <summary>
	/// The reward is rolled on the chance built up so far; reset and reschedule are then saved
	/// before the reveal, so the chance update is kept even if the reward screen does not finish.
	/// </summary>
	private void OnAdOK()
	{
		RollReward();
		ResetRare();


		SaveData();
		InitSecondState();

		// The reward shown is paid: its coins, and the ball when there is one.
		StaticHelper.gameController.AddCoins(rewardCoins);
		if (reward == REWARD.BALL && rewardBall != null)
			StaticHelper.unlockController.SetUnlocked(rewardBall);
	}

	private void OnAdBAD()
	{
		// A failed ad behaves exactly like no thanks: the next box is scheduled and the panel
		// closes.
		OnNoThanksButton();
	}

	private void ResetRare()
	{
		// Without reset, the chance returns to 0. With reset and a visible meter, it goes back to
		// base and resetLast is cleared; otherwise it also returns to 0. Either way the next box
		// is then scheduled and saved.
		if (cfg == null || cfg.rare_reset_enabled == false)
			data.rareChance = 0f;
		else if (cfg != null && cfg.meter_visible == true)
		{
			data.rareChance = cfg.rare_base_chance;
			data.resetLast = false;
		}
		else
		{
			data.rareChance = 0f;
		}

		GenerateNextLuckyBox();
	}

	private void RollReward()
	{
		// Example: a chance of 0.3 makes a roll rare about three times in ten, and a chance of 0
		// never rolls rare.
		rare = UnityEngine.Random.value < data.rareChance;
		// A miss on the level after the test level still turns into a rare ball reward; the actual
		// ball is picked later, in InitSecondState.
		if(rare == false && StaticHelper.levelController.data.levelIndex == UIDirector.LUCKY_BOX_TEST + 1)
		{
			this.reward = REWARD.BALL;
			rare = true;
		}

		// Lucky Box #4"unique ball" is last "not rare" lucky box 
		else if (rare == false && (StaticHelper.levelController.data.levelIndex == UIDirector.LUCKY_BOX_TEST + 5) && this.data.buyBall == false)
		{
			this.reward = REWARD.BALL;
			rare = false;
			// buyBall is saved with Data, so this fixed ball is given only once per record.
			rewardBall = StaticHelper.visualController.ballVisuals[2];
			this.data.buyBall = true;

			Debug.Log(">> Will Give #2 ball");
		}
		else
		{
			this.reward = REWARD.CURRENCY;
		}

		Debug.Log("ROLL REWARD: " + this.reward.ToString() + " rare: " + rare.ToString() + " prc:" + data.rareChance) ;
	}

	private BallVisualData GetBallReward()
	{
		// A locked ball of the lucky-box pages, else any ball of them, else the starting ball.
		List<BallVisualData> balls = StaticHelper.unlockController.balls.GetAllLockedItemsByPageType(UnlockPageType.LuckyBox);
		if (balls.Count == 0)
			balls = StaticHelper.unlockController.balls.GetAllItemsByPageType(UnlockPageType.LuckyBox);
		if (balls.Count == 0)
			return StaticHelper.unlockController.balls.starting;
		// Random.Range with ints excludes its upper bound, so every index from 0 to Count - 1 can
		// be picked.
		return balls[UnityEngine.Random.Range(0, balls.Count)];
	}

	/// <summary>
	/// Delay values are counted in levels, since they are added to the level index.
	/// </summary>
	private class Config
	{
		public bool enabled;
		public bool meter_visible;
		public int currency_min;
		public int currency_max;
		public int currency_rare_multiplier;
		public float rare_base_chance;
		public float rare_base_chance_first;
		public float rare_chance_increase;
		public bool rare_reset_enabled;
		public float rare_currency_chance;
		public int delay_min;
		public int delay_max;
		public int delay_first;
	}

	/// <summary>
	/// Marked Serializable so the record can be stored and reloaded as JSON.
	/// </summary>
	[Serializable]
	public class Data
	{
		public float rareChance;
		public bool resetLast;
		public int nextAfterLevel;
		public bool buyBall;
	}

	private enum REWARD
	{
		CURRENCY,
		BALL
	}
}
