/*
 * Two reward panels built on DOTween fades. The challenge room records the boss set and the index
 * in it when a challenge level loads. When that level is won, it flags itself for display and, if
 * the set is finished, prepares a ball or coin reward that the close button grants through a
 * chest-opening animation. The chest room builds a shuffled list of nine rewards with one best
 * reward and spawns one chest per reward. Each opened chest spends a key. When keys run out early,
 * a rewarded ad can add more, and closing the room starts the next level.
 */
using DG.Tweening;
public class ChallengeRoom : UIPanel {
    [UnityEngine.SerializeField]
    private BossBlock pBossBlock;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Image pChallengeRoomLine;
    [UnityEngine.SerializeField]
    private UnityEngine.Sprite okButtonSprite;
    [UnityEngine.SerializeField]
    private UnityEngine.Sprite claimButtonSprite;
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
    /// <summary>
    /// Set when a challenge level is won and cleared by Show or by a new level loading, so
    /// ShouldShow reports true at most once per win.
    /// </summary>
    private bool showOnWin;
    private BossBlock[] bossBlocks;
    private BossBlock chestBlock;
    private UnityEngine.UI.Image line;
    private bool rewardTypeBall;
    private BallVisualData ballReward;
    private int coinReward;
    /// <summary>
    /// Snapshot of the set's bosses taken at level load; null until the first challenge level loads
    /// or Show fetches it.
    /// </summary>
    private BossData[] currentList;
    private int currentBoss;
    private bool listCompleted;
    /// <summary>
    /// Guards the set reward so it is granted once, and switches the button back from CLAIM to OK.
    /// </summary>
    private bool afterReward;
    /// <summary>
    /// Coins given for a finished set when no ball is left to give, per boss of the set.
    /// </summary>
    private const int COINS_PER_BOSS = 50;
    protected override void OnSetup() {
        // Both handlers need this subscription: the load handler snapshots the set and the
        // completion handler decides whether the panel shows.
        LevelController.Instance.OnLevelLoaded += LevelController_OnLevelLoaded;
        LevelController.Instance.OnLevelCompleted += LevelController_OnLevelCompleted;
    }
    public override void Show(bool with_animation = true) {
        // Showing consumes the pending win, so ShouldShow turns false until the next challenge
        // win.
        showOnWin = false;
        // If the panel opens before any challenge level has loaded, the data is read straight from
        // the controller.
        if (currentList == null)
            GetDataFromLevel();
        base.Show(with_animation);
        // One block per boss of the set: beaten ones crossed out (the one just beaten animated),
        // the rest alive, then the chest block of the set.
        if (bossBlocks != null) {
            // Blocks from an earlier Show are destroyed before rebuilding, otherwise each showing
            // would stack another row under bossBlockOwner.
            foreach (BossBlock b in bossBlocks)
                UnityEngine.Object.Destroy(b.gameObject);
            UnityEngine.Object.Destroy(chestBlock.gameObject);
            UnityEngine.Object.Destroy(line.gameObject);
        }
        line = UnityEngine.Object.Instantiate(pChallengeRoomLine, bossBlockOwner);
        // The chest counts as one extra slot. Example: boss index 1 in a set of 4 fills
        // (1+1)/(4+1) = 0.4 of the line.
        line.fillAmount = (float)(currentBoss + 1) / (float)(currentList.Length + 1);
        bossBlocks = new BossBlock[currentList.Length];
        for (int i = 0; i < currentList.Length; i++) {
            BossBlock block = UnityEngine.Object.Instantiate(pBossBlock, bossBlockOwner);
            block.SetBoss(currentList[i]);
            // Every boss up to and including the current index is crossed out, and only the
            // current one plays the animated transition.
            if (i <= currentBoss)
                block.SetState(BossBlock.State.COMPLETED, i == currentBoss);
            else
                block.SetState(BossBlock.State.CURRENT);
            // Blocks appear in a staggered sequence 0.1 s apart from 0.5 s. With 4 bosses they
            // start at 0.5, 0.6, 0.7 and 0.8, and the chest follows at 0.9.
            block.Show(0.5f + 0.1f * i);
            bossBlocks[i] = block;
        }
        chestBlock = UnityEngine.Object.Instantiate(pBossBlock, bossBlockOwner);
        chestBlock.SetState(BossBlock.State.UPCOMMING);
        if (listCompleted)
            chestBlock.SetState(BossBlock.State.CHEST);
        chestBlock.Show(0.5f + 0.1f * currentList.Length);
        defaultView.gameObject.SetActive(true);
        chestOpenView.gameObject.SetActive(false);
        // CLAIM appears only while a finished set's reward is still unclaimed, which matches the
        // branch in OnCloseButton.
        nextButton.sprite = (listCompleted && !afterReward) ? claimButtonSprite : okButtonSprite;
        nextButtonLabel.text = (listCompleted && !afterReward) ? "CLAIM" : "OK";
        StaticHelper.audio.bossListAppear.Play();
    }
    private void TransitionToOpenAnimation() {
        defaultView.gameObject.SetActive(false);
        chestOpenView.gameObject.SetActive(true);
        unlockAnimator.SetTrigger("Open");
        // The animation's end event calls OnOpenFinished; this delay stands in when none comes.
        DOVirtual.DelayedCall(2f, OnOpenFinished);
    }
    public void OnOpenFinished() {
        // Called both by the animation event and by the delayed call, so this early return keeps
        // the reward from being given twice.
        if (afterReward)
            return;
        afterReward = true;
        if (rewardTypeBall) {
            // A ball reward is unlocked and also made the selected ball.
            StaticHelper.unlockController.SetUnlocked(ballReward, false);
            StaticHelper.unlockController.SetSelected(ballReward);
            StaticHelper.audio.bossListLootBall.Play();
        } else {
            StaticHelper.gameController.AddCoins(coinReward);
            StaticHelper.audio.bossListLootCoins.Play();
        }
        nextButton.sprite = okButtonSprite;
        nextButtonLabel.text = "OK";
    }
    protected override void ShowAnimation(bool with_animation = true) {
        ribbon.alpha = 0f;
        layout.alpha = 0f;
        // The ribbon fades in first and the layout follows 0.2 s later, while the whole panel
        // fades over the same duration.
        ribbon.DOFade(1f, FADE_DURATION);
        layout.DOFade(1f, FADE_DURATION).SetDelay(0.2f);
        canvasGroup.alpha = 0f;
        canvasGroup.DOFade(1f, FADE_DURATION).OnComplete(OnShowFinished);
    }
    protected override void HideAnimation(bool with_animation = true) {
        canvasGroup.DOFade(0f, FADE_DURATION).OnComplete(OnHideFinished);
    }
    public void OnCloseButton() {
        // A finished set is claimed first; the next press closes.
        if (listCompleted && !afterReward) {
            // Once the open view is showing, presses are ignored until OnOpenFinished sets
            // afterReward; after that the next press hides the panel.
            if (chestOpenView.gameObject.activeSelf)
                return;
            TransitionToOpenAnimation();
            return;
        }
        Hide();
    }
    public bool ShouldShow() {
        // A win with an empty or missing set does not show the panel.
        return showOnWin && currentList != null && currentList.Length > 0;
    }
    private void InitReward() {
        // A ball of the challenge pages while any is locked, else coins.
        afterReward = false;
        // The number of completed sets is passed to the lookup, and a null result switches the
        // reward to coins.
        ballReward = StaticHelper.unlockController.balls.GetUnlockForPageType(UnlockPageType.Challenges, StaticHelper.challengeController.data.setsCompleted);
        rewardTypeBall = ballReward != null;
        // The coin amount scales with the set size: a set of 5 bosses gives 50 × 5 = 250 coins.
        coinReward = COINS_PER_BOSS * currentList.Length;
        ballRewardIcon.gameObject.SetActive(rewardTypeBall);
        ballRewardShadowIcon.gameObject.SetActive(rewardTypeBall);
        coinAmountLabel.gameObject.SetActive(!rewardTypeBall);
        if (rewardTypeBall) {
            ballRewardIcon.sprite = ballReward.thumbnail;
            ballRewardShadowIcon.sprite = ballReward.thumbnail;
        } else {
            coinAmountLabel.text = "+" + coinReward;
        }
    }
    private void LevelController_OnLevelLoaded() {
        showOnWin = false;
        // Only challenge levels refresh the snapshot. A later completion handler then compares
        // against the set as it stood before the win advanced it.
        if (LevelController.Instance.currentLevel.IsChallenge())
            GetDataFromLevel();
    }
    private void LevelController_OnLevelCompleted() {
        // The set as it was when the boss level loaded: the controller has moved on by now.
        if (currentList == null || !LevelController.Instance.currentLevel.IsChallenge())
            return;
        // The panel is flagged for display even when the set is not yet finished.
        showOnWin = true;
        // currentBoss is the index beaten in this level. Example: index 3 in a set of 4 gives 3 +
        // 1 >= 4, so the set is finished.
        listCompleted = currentBoss + 1 >= currentList.Length;
        if (listCompleted)
            InitReward();
    }
    private void GetDataFromLevel() {
        currentList = StaticHelper.challengeController.GetCurrentSetBosses();
        currentBoss = StaticHelper.challengeController.data.indexInSet;
        // A new snapshot clears the finished and claimed flags from the previous set.
        listCompleted = false;
        afterReward = false;
    }
}
public class ChestRoom : UIPanel {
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
    /// <summary>
    /// Rewards are handed out in list order through nextRewardIndex, independent of which chest the
    /// player taps.
    /// </summary>
    private System.Collections.Generic.List<ChestRoom.ChestReward> currentChestRewards;
    private System.Collections.Generic.List<UnityEngine.GameObject> allChestItems;
    private int nextRewardIndex;
    /// <summary>
    /// Local key count for this room. It starts from the saved count and grows when ads are
    /// watched.
    /// </summary>
    private int availableKeys;
    private int maxKeys;
    /// <summary>
    /// Counts successful ad views in this visit; it forms the ad id suffix.
    /// </summary>
    private int watchAdIndex;
    /// <summary>
    /// Chests opened this visit, compared with the chest count to detect when all are open.
    /// </summary>
    private int chestsOpened;
    /// <summary>
    /// Number of chests in the room, and the coins of each coin reward size.
    /// </summary>
    private const int CHEST_COUNT = 9;
    /// <summary>
    /// Coin sizes for the ordinary chests; COINS_BEST is used only when no ball is left for the
    /// best reward.
    /// </summary>
    private const int COINS_SMALL = 25;
    private const int COINS_MEDIUM = 50;
    private const int COINS_LARGE = 100;
    private const int COINS_BEST = 250;
    /// <summary>
    /// A chest opens only while a key is left.
    /// </summary>
    public bool NextChestLocked => availableKeys <= 0;
    public override void Show(bool with_animation = true) {
        base.Show(with_animation);
        // The number of key icons under keysList is the number of key slots drawn.
        maxKeys = keysList.childCount;
        availableKeys = StaticHelper.keyController.data.keys;
        nextRewardIndex = 0;
        chestsOpened = 0;
        watchAdIndex = 0;
        // The rewards depend on how many chest rooms have been seen, which picks the best-reward
        // ball.
        currentChestRewards = GetChestRewards(StaticHelper.keyController.data.numChestRoomsSeen);
        SetupBestRewardData();
        if (allChestItems != null)
            allChestItems.ForEach(c => UnityEngine.Object.Destroy(c));
        allChestItems = new System.Collections.Generic.List<UnityEngine.GameObject>();
        for (int i = 0; i < currentChestRewards.Count; i++) {
            UnityEngine.GameObject chest = UnityEngine.Object.Instantiate(chestPrefab, chestsContainer.transform);
            chest.SetActive(true);
            allChestItems.Add(chest);
            chest.GetComponent<ChestItem>().PlayAppearAnimation();
        }
        // The ad, no-thanks and next buttons stay hidden until the keys run out or every chest is
        // open.
        watchAdButton.alpha = 0f;
        watchAdButton.gameObject.SetActive(false);
        noThanksButton.gameObject.SetActive(false);
        nextButton.gameObject.SetActive(false);
        newBallPopup.gameObject.SetActive(false);
        keysCanvasGroup.alpha = 1f;
        UpdateKeys();
        StaticHelper.audio.chestRoomOpen.Play();
    }
    public void OnNextButton() {
        Close();
    }
    public void OnNoThanksButton() {
        Close();
    }
    public string GetWatchAdIDForIndex() {
        // The id is "CHEST_ROOM_KEYS_0" for the first ad; the suffix rises only after a successful
        // view, so a failed ad retries the same id.
        return "CHEST_ROOM_KEYS_" + watchAdIndex;
    }
    public BallVisualData GetBallForReward(ChestRoom.ChestReward reward) {
        return StaticHelper.unlockController.balls.GetByName(reward.ballID);
    }
    private void UpdateAdFetchSpinnerAdId() {
        adFetchSpinner.SetAdId(GetWatchAdIDForIndex());
    }
    public void OnWatchAdButton() {
        // The button is disabled while the ad is fetched or played, and WatchAdBAD re-enables it.
        watchAdButton.interactable = false;
        UpdateAdFetchSpinnerAdId();
        // The spinner is given the show function and both callbacks; exactly one of WatchAdOK or
        // WatchAdBAD is expected to follow.
        adFetchSpinner.Show(SaykitAds.ShowDoubleGemVideo, WatchAdOK, WatchAdBAD);
    }
    private void WatchAdOK() {
        GiveKeysForWatchingAd();
        watchAdIndex++;
        watchAdButton.gameObject.SetActive(false);
        noThanksButton.gameObject.SetActive(false);
    }
    private void WatchAdBAD() {
        // No keys; the offer stays open.
        watchAdButton.interactable = true;
    }
    private void SetupBestRewardData() {
        // GetChestRewards always adds one best reward, so this search finds it.
        ChestRoom.ChestReward best = currentChestRewards.Find(r => r.isBestReward);
        // A coin best reward is typed COINS_LARGE, so only the BALL check separates the two kinds
        // of display.
        bool ball = best.type == ChestRoom.RewardType.BALL;
        bestRewardBallContainer.SetActive(ball);
        bestRewardCoinContainer.SetActive(!ball);
        if (ball)
            ballThumbnail.ApplyBallVisual(GetBallForReward(best));
        else
            bestRewardCoinsAmountText.text = best.currencyAmount.ToString();
        bestRewardCheckmark.localScale = UnityEngine.Vector3.zero;
    }
    private void UpdateKeys(bool animated = false) {
        for (int i = 0; i < keysList.childCount; i++) {
            UnityEngine.Transform key = keysList.GetChild(i);
            // Icons fill from the left: with 2 keys, icons 0 and 1 are full. When ads push the
            // count above the slot count, every icon shows full.
            key.GetComponent<UnityEngine.UI.Image>().sprite = (i < availableKeys) ? keySpriteFull : keySpriteEmpty;
            if (animated)
                key.DOPunchScale(UnityEngine.Vector3.one * 0.2f, 0.3f);
        }
    }
    public void PlayBestRewardClaimedAnimation() {
        bestRewardCheckmark.gameObject.SetActive(true);
        bestRewardCheckmark.localScale = UnityEngine.Vector3.zero;
        bestRewardCheckmark.DOScale(UnityEngine.Vector3.one, 0.3f).SetEase(Ease.OutBack);
    }
    private void GiveKeysForWatchingAd() {
        // Each successful ad adds 3 keys to the local count.
        availableKeys += KEYS_FOR_VIDEO_AD;
        UpdateKeys(true);
    }
    private void Close() {
        Hide();
    }
    public override void OnHideFinished() {
        base.OnHideFinished();
        // Hiding the room leads straight into the next level.
        StaticHelper.levelController.StartLevel();
    }
    private void Update() {
        // The beams behind the best reward turn slowly.
        beams.transform.Rotate(0f, 0f, 20f * UnityEngine.Time.deltaTime);
    }
    private void ShowNewBallPopup(ChestRoom.ChestReward reward) {
        newBallPopup.gameObject.SetActive(true);
        newBallPopup.SetupVisual(GetBallForReward(reward));
        newBallPopup.Show();
        StaticHelper.audio.newBallPopup.Play();
    }
    public bool TryConsumeKey() {
        // With no key left, the locked sound plays and nothing is spent.
        if (availableKeys <= 0) {
            StaticHelper.audio.chestLocked.Play();
            return false;
        }
        availableKeys--;
        chestsOpened++;
        KeyController keyController = StaticHelper.keyController;
        // The saved count is decremented separately and clamped at zero, then saved.
        keyController.data.keys = UnityEngine.Mathf.Max(0, keyController.data.keys - 1);
        keyController.SaveData();
        UpdateKeys(true);
        // The ad offer appears only if chests remain. Example: with 3 keys and 9 chests, the third
        // opening leaves 0 keys and 3 < 9, so the offer shows.
        if (availableKeys == 0 && chestsOpened < allChestItems.Count)
            OnLastKeyConsumed();
        return true;
    }
    private void OnLastKeyConsumed() {
        // Out of keys: more for an ad, or leave.
        watchAdButton.gameObject.SetActive(true);
        watchAdButton.interactable = true;
        watchAdButton.DOFade(1f, FADE_DURATION);
        noThanksButton.gameObject.SetActive(true);
    }
    private void OnAllChestsOpened() {
        watchAdButton.gameObject.SetActive(false);
        noThanksButton.gameObject.SetActive(false);
        nextButton.gameObject.SetActive(true);
    }
    public ChestRoom.ChestReward GetNextChestReward() {
        // The index wraps with modulo: with 9 rewards, the tenth call returns reward 0 again.
        return currentChestRewards[nextRewardIndex++ % currentChestRewards.Count];
    }
    public void ClaimChestReward(ChestRoom.ChestReward reward) {
        if (reward.type == ChestRoom.RewardType.BALL) {
            // Ball rewards are unlocked and equipped at once.
            BallVisualData ball = GetBallForReward(reward);
            StaticHelper.unlockController.SetUnlocked(ball, false);
            StaticHelper.unlockController.SetSelected(ball);
            ShowNewBallPopup(reward);
            StaticHelper.audio.chestOpenBall.Play();
        } else {
            StaticHelper.gameController.AddCoins(reward.currencyAmount);
            StaticHelper.audio.chestOpenCoins.Play();
        }
        // The checkmark plays on the best reward no matter which chest held it.
        if (reward.isBestReward)
            PlayBestRewardClaimedAnimation();
        // This check comes after the reward is given, so the last chest's reward is granted before
        // the next button appears.
        if (chestsOpened >= allChestItems.Count)
            OnAllChestsOpened();
    }
    public System.Collections.Generic.List<ChestRoom.ChestReward> GetChestRewards(int numTimesPlayed) {
        // One best reward (a ball of the chest-room pages while any is locked, else many coins),
        // the rest coin piles, in random order.
        System.Collections.Generic.List<ChestRoom.ChestReward> rewards = new System.Collections.Generic.List<ChestRoom.ChestReward>();
        // A null result means no ball is left for this page type, and the best reward becomes 250
        // coins.
        BallVisualData ball = StaticHelper.unlockController.balls.GetUnlockForPageType(UnlockPageType.ChestRoom, numTimesPlayed);
        ChestRoom.ChestReward best = new ChestRoom.ChestReward();
        best.isBestReward = true;
        if (ball != null) {
            best.type = ChestRoom.RewardType.BALL;
            best.ballID = ball.id;
        } else {
            best.type = ChestRoom.RewardType.COINS_LARGE;
            best.currencyAmount = COINS_BEST;
        }
        rewards.Add(best);
        // This loop fills the other 8 chests.
        for (int i = 1; i < CHEST_COUNT; i++) {
            ChestRoom.ChestReward r = new ChestRoom.ChestReward();
            // Indices 1–4 get small piles, 5–7 medium and 8 large. That is 4 × 25 + 3 × 50 + 100 =
            // 350 coins besides the best reward.
            r.type = (i <= 4) ? ChestRoom.RewardType.COINS_SMALL : (i <= 7) ? ChestRoom.RewardType.COINS_MEDIUM : ChestRoom.RewardType.COINS_LARGE;
            r.currencyAmount = (r.type == ChestRoom.RewardType.COINS_SMALL) ? COINS_SMALL : (r.type == ChestRoom.RewardType.COINS_MEDIUM) ? COINS_MEDIUM : COINS_LARGE;
            rewards.Add(r);
        }
        for (int i = rewards.Count - 1; i > 0; i--) {
            // The integer Range excludes its maximum, so j runs from 0 to i. Swapping from the end
            // is a Fisher–Yates shuffle, which gives every order equal odds.
            int j = UnityEngine.Random.Range(0, i + 1);
            ChestRoom.ChestReward t = rewards[i];
            rewards[i] = rewards[j];
            rewards[j] = t;
        }
        return rewards;
    }
    public enum RewardType : int {
        /// <summary>
        /// COINS_LARGE labels both the 100-coin pile and a coin best reward, so the amount is read
        /// from currencyAmount rather than from the type.
        /// </summary>
        COINS_SMALL = 0, COINS_MEDIUM = 1, COINS_LARGE = 2, BALL = 3,
    }
    public struct ChestReward {
        public ChestRoom.RewardType type;
        public int currencyAmount;
        public bool isBestReward;
        public string ballID;
        public override string ToString() {
            // Gives text such as "COINS_SMALL 25", or, for a ball best reward, the type, 0, the
            // ball id and " (best)".
            return type + " " + currencyAmount + (ballID != null ? " " + ballID : "") + (isBestReward ? " (best)" : "");
        }
    }
}
