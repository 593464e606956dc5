/// <summary>
/// Panel that shows progress through a list of boss challenges. Every private field marked
/// SerializeField is assigned in the Inspector, so renaming one drops its saved reference in the
/// scene or prefab unless FormerlySerializedAs is added.
/// </summary>
public class ChallengeRoom : UIPanel {
    [UnityEngine.SerializeField]
    private BossBlock pBossBlock;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Image pChallengeRoomLine;
    [UnityEngine.SerializeField]
    private UnityEngine.Sprite okButtonSprite;
    [UnityEngine.SerializeField]
    private UnityEngine.Sprite claimButtonSprite;
    /// <summary>
    /// Space only adds a gap in the Inspector and has no effect at runtime.
    /// </summary>
    [UnityEngine.Space]
    [UnityEngine.SerializeField]
    private UnityEngine.RectTransform bossBlockOwner;
    [UnityEngine.SerializeField]
    private UnityEngine.CanvasGroup ribbon;
    [UnityEngine.SerializeField]
    private UnityEngine.CanvasGroup layout;
    [UnityEngine.SerializeField]
    private UnityEngine.RectTransform chestGoalLocation;
    [UnityEngine.SerializeField]
    private UnityEngine.Animator unlockAnimator;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Image ballRewardIcon;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Image ballRewardShadowIcon;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Text coinAmountLabel;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Image nextButton;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Text nextButtonLabel;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Button underlayButton;
    [UnityEngine.Space]
    [UnityEngine.SerializeField]
    private UnityEngine.RectTransform chestOpenView;
    [UnityEngine.SerializeField]
    private UnityEngine.RectTransform defaultView;
    private bool showOnWin;
    private BossBlock[] bossBlocks;
    private BossBlock chestBlock;
    private UnityEngine.UI.Image line;
    private bool rewardTypeBall;
    private BallVisualData ballReward;
    private int coinReward;
    private BossData[] currentList;
    private int currentBoss;
    private bool listCompleted;
    private bool afterReward;
    protected override void OnSetup() {
    }
    /// <summary>
    /// In C#, an optional parameter's default is taken from the type the caller uses. A call made
    /// through a UIPanel reference gets UIPanel's default, not this one, so keep the two defaults
    /// the same.
    /// </summary>
    public override void Show(bool with_animation = true) {
    }
    private void TransitionToOpenAnimation() {
    }
    public void OnOpenFinished() {
    }
    protected override void ShowAnimation(bool with_animation = true) {
    }
    protected override void HideAnimation(bool with_animation = true) {
    }
    public void OnCloseButton() {
    }
    public bool ShouldShow() {
        return default(bool);
    }
    private void InitReward() {
    }
    private void LevelController_OnLevelLoaded() {
    }
    private void LevelController_OnLevelCompleted() {
    }
    private void GetDataFromLevel() {
    }
}
/// <summary>
/// Panel where the player opens chests with keys. Its serialized fields follow the same renaming
/// rule as ChallengeRoom's.
/// </summary>
public class ChestRoom : UIPanel {
    /// <summary>
    /// Number of extra keys granted for one watched video ad.
    /// </summary>
    private const int KEYS_FOR_VIDEO_AD = 3;
    [UnityEngine.SerializeField]
    private UnityEngine.CanvasGroup watchAdButton;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Button nextButton;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Button noThanksButton;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject chestsContainer;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject chestPrefab;
    [UnityEngine.SerializeField]
    private UnityEngine.RectTransform bestRewardPanel;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Text bestRewardCoinsAmountText;
    [UnityEngine.SerializeField]
    private BallThumbnailUI ballThumbnail;
    [UnityEngine.SerializeField]
    private UnityEngine.RectTransform bestRewardCheckmark;
    [UnityEngine.SerializeField]
    private UnityEngine.RectTransform bestRewardInsidePanel;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject bestRewardBallContainer;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject bestRewardCoinContainer;
    [UnityEngine.SerializeField]
    private UnityEngine.RectTransform bestRewardCoinAmountBackground;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject beams;
    [UnityEngine.SerializeField]
    private UnityEngine.RectTransform ribbon;
    [UnityEngine.SerializeField]
    private UnityEngine.CanvasGroup keysCanvasGroup;
    [UnityEngine.SerializeField]
    private UnityEngine.RectTransform keysList;
    [UnityEngine.SerializeField]
    private UnityEngine.Sprite keySpriteFull;
    [UnityEngine.SerializeField]
    private UnityEngine.Sprite keySpriteEmpty;
    [UnityEngine.SerializeField]
    private NewBallPopup newBallPopup;
    [UnityEngine.SerializeField]
    private AdFetchSpinner adFetchSpinner;
    private System.Collections.Generic.List<ChestRoom.ChestReward> currentChestRewards;
    private System.Collections.Generic.List<UnityEngine.GameObject> allChestItems;
    private int nextRewardIndex;
    private int availableKeys;
    private int maxKeys;
    private int watchAdIndex;
    private int chestsOpened;
    /// <summary>
    /// The same default-parameter rule applies here. A call made through a UIPanel reference uses
    /// the base class's default value.
    /// </summary>
    public override void Show(bool with_animation = true) {
    }
    public void OnNextButton() {
    }
    public void OnNoThanksButton() {
    }
    public string GetWatchAdIDForIndex() {
        return default(string);
    }
    public BallVisualData GetBallForReward(ChestRoom.ChestReward reward) {
        return default(BallVisualData);
    }
    private void UpdateAdFetchSpinnerAdId() {
    }
    public void OnWatchAdButton() {
    }
    private void WatchAdOK() {
    }
    private void WatchAdBAD() {
    }
    private void SetupBestRewardData() {
    }
    private void UpdateKeys(bool animated = false) {
    }
    public void PlayBestRewardClaimedAnimation() {
    }
    private void GiveKeysForWatchingAd() {
    }
    private void Close() {
    }
    public override void OnHideFinished() {
    }
    private void Update() {
    }
    private void ShowNewBallPopup(ChestRoom.ChestReward reward) {
    }
    public bool TryConsumeKey() {
        return default(bool);
    }
    private void OnLastKeyConsumed() {
    }
    private void OnAllChestsOpened() {
    }
    public ChestRoom.ChestReward GetNextChestReward() {
        return default(ChestRoom.ChestReward);
    }
    private void ClaimChestReward(ChestRoom.ChestReward reward) {
    }
    public System.Collections.Generic.List<ChestRoom.ChestReward> GetChestRewards(int numTimesPlayed) {
        return default(System.Collections.Generic.List<ChestRoom.ChestReward>);
    }
    /// <summary>
    /// Each member has an explicit number, so reordering the members keeps their values. Changing a
    /// number changes what any stored or compared int maps to.
    /// </summary>
    public enum RewardType : int {
        COINS_SMALL = 0, COINS_MEDIUM = 1, COINS_LARGE = 2, BALL = 3,
    }
    /// <summary>
    /// This is a value type. Reading an element of a List of ChestReward returns a copy, so
    /// changing a field such as isBestReward on that copy leaves the list unchanged until the copy
    /// is written back by index.
    /// </summary>
    public struct ChestReward {
        public ChestRoom.RewardType type;
        public int currencyAmount;
        public bool isBestReward;
        /// <summary>
        /// Meant to be read when type is BALL. For coin rewards it may be null.
        /// </summary>
        public string ballID;
        public override string ToString() {
            return default(string);
        }
    }
}
