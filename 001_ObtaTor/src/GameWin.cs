using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Victory panel shown after a level is won; holds the level label, stars, cannon unlock view and
/// the next, chest room and no-ads buttons, and exposes their button and animation entry points.
/// </summary>
public class GameWin : UIPanel
{
	/// <summary>
	/// Negative x position used to move the level label to the left, outside the visible area.
	/// </summary>
	private const float LEVEL_TEXT_OFFSCREEN_X_POS = -1500f;

	/// <summary>
	/// Unity's built-in UI layer has index 5.
	/// </summary>
	private const int LAYER_UI = 5;

	[SerializeField]
	private Text levelLabel;

	[SerializeField]
	private Text completedLabel;

	[SerializeField]
	private AdFetchSpinner adFetchSpinner;

	/// <summary>
	/// The two star sprites give an outlined and a plain look for star slots.
	/// </summary>
	[SerializeField]
	private Sprite starWithOutline;

	[SerializeField]
	private Sprite starWithoutOutline;

	[SerializeField]
	private ChallengeProgressBar challengeProgressBar;

	[Header("STARS")]
	[SerializeField]
	private RectTransform starContainer;

	/// <summary>
	/// One entry per star slot shown on the panel.
	/// </summary>
	[SerializeField]
	private RectTransform[] starDisplay;

	[SerializeField]
	private GameObject pFlyingStar;

	[Header("NEXT BUTTON OR SURPRISE")]
	[SerializeField]
	private GameObject bossFightButtonView;

	[SerializeField]
	private GameObject nextButtonView;

	[SerializeField]
	private GameObject cannonOpenView;

	[Header("CANNON unlock")]
	[SerializeField]
	private GameObject cannonView;

	[SerializeField]
	private Image cannonMask;

	[SerializeField]
	private Text cannonProgress;

	[SerializeField]
	private GameObject unlockedVisual;

	[SerializeField]
	private GameObject unlockedText;

	[SerializeField]
	private GameObject unlockParticles;

	[SerializeField]
	private CanvasGroup noThanks;

	[SerializeField]
	private CannonVisual outlineVisual;

	[SerializeField]
	private CannonVisual gradientVisual;

	[SerializeField]
	private Material outlineStencilMaterial;

	[SerializeField]
	private Material outlineOutlineMaterial;

	[SerializeField]
	private Material gradientMaterial;

	[SerializeField]
	private GameObject chestRoomButton;

	[SerializeField]
	private Button noAdsButton;

	/// <summary>
	/// Cannon the unlock view works toward; can be null when nothing is to unlock.
	/// </summary>
	private CannonVisualData toUnlock;

	/// <summary>
	/// Unlock progress already reached before this win; the next two fields add to it as a whole
	/// and per star.
	/// </summary>
	private float lastCanUnlockprogress;

	private float addCanUnlockProgress;

	private float addCanUnlockProgressPerStar;

	/// <summary>
	/// Stored as a float so that part stars can be kept, as SetStarCount also takes a float.
	/// </summary>
	private float stars;

	private bool wasChallengeLevel;

	private static string KEY_CANNON_UNLOCK_NEXT_CANNON = "KEY_CANNON_UNLOCK_NEXT_CANNON";

	private static string KEY_CANNON_UNLOCK_LAST_3_CANNONS = "KEY_CANNON_UNLOCK_LAST_3_CANNONS";

	private bool ShouldShowCannonView()
	{
		return false;
	}

	protected override void OnSetup()
	{
	}

	private void PrepareCannonVisual(CannonVisualData cannonVisual)
	{
	}

	public override void Show(bool with_animation = true)
	{
	}

	public override void Hide(bool with_animation = true)
	{
	}

	protected override void ShowAnimation(bool with_animation = true)
	{
	}

	protected override void HideAnimation(bool with_animation = true)
	{
	}

	public void OnCannonAnimationCanPlay()
	{
	}

	private bool ShouldShowChestRoomButton()
	{
		return false;
	}

	private void ShowChestRoomButton()
	{
	}

	public void SetStarCount(float scFloat, bool with_animation = false, float delay = 0f)
	{
	}

	public void PopStar(Action OnComplete)
	{
	}

	private void SetUnlockProgress(float p)
	{
	}

	private void PlayCannonUnlockProgressStarred()
	{
	}

	/// <summary>
	/// Animates progress from start to end after an optional delay.
	/// </summary>
	private void PlayCannonUnlockProgress(float start, float end, float delay = 0f, float totalTime = 0.5f)
	{
	}

	private void ShowCannonUnlock()
	{
	}

	private void MoveLevelCompleteTextAway()
	{
	}

	private void ChangeGradientVisualToStandardVisual()
	{
	}

	private void ShowNextButton()
	{
	}

	public void OnNoThanksButton()
	{
	}

	public void OnGetItButton()
	{
	}

	public void OnAdOK()
	{
	}

	public void OnNextButton()
	{
	}

	private CannonVisualData GetCannonUnlock()
	{
		return null;
	}

	private void TryShowNoAdsButton()
	{
	}

	private bool ShouldShowNoAdsButton()
	{
		return false;
	}

	public void OnChestRoomButton()
	{
	}

	public void OnRestartButton()
	{
	}

	private void RefreshRemoveAdsButton()
	{
	}

	public void OnNoAdsButton()
	{
	}
}
