/*
 * Holds the saved coin balance and connects level events to the game's reactions. Awake loads the
 * saved Data and adjusts the quality level. It then subscribes to the rewarded-ad event and to the
 * loaded, completed and failed events of LevelController. Those handlers clear spawned balls on
 * load, show the win screen after a delay on completion, and show game over on failure. Every coin
 * change goes through AddCoins or RemoveCoins, which save the whole Data struct right away.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;
using System;
using Random = UnityEngine.Random;

public class GameController : Singleton<GameController> {
    const string DATA_KEY = "GAMECONTROLLER_DATA_KEY";
    public const float DEFAULT_WIN_EFFECTS_TIME = 2.5f;
    public static bool canDoMenu = true;
    /// <summary>
    /// Shown 1-based: a stored levelIndex of 0 reads as level 1.
    /// </summary>
    public static int LevelIndex => StaticHelper.levelController.data.levelIndex + 1;
    /// <summary>
    /// 1 for a challenge level, 0 for any other level.
    /// </summary>
    public static int levelHardType => StaticHelper.levelController.currentLevel.IsChallenge() ? 1 : 0;
    /// <summary>
    /// Also 1-based, like subLevelIndex below: with no sets completed, this reads as group 1.
    /// </summary>
    public static int levelGroupIndex => StaticHelper.challengeController.data.setsCompleted + 1;
    public static int subLevelIndex => StaticHelper.challengeController.data.indexInSet + 1;
    public HeaderCoins pCoinUI;
    public GameObject ballPrefab;
    public Transform ballsParent;
    public int continuesAvailable;
    public Data data;
    public Font localizedFont;
    public Font localizedFontCondensed;
    public AudioMixer audioMixer;
    public bool fastLevelComplete = false;

    /// <summary>
    /// Killed when a level completes, before the win screen is scheduled.
    /// </summary>
    public Tween winTween;

    void Awake() {
        // Restores the Data that SaveData wrote under DATA_KEY.
        PersistentData.TryLoadJsonData(DATA_KEY, out data);
        // Quality levels 0 and 4 are kept as they are. Any other level is replaced by the device
        // index, which is always 1 as GetQualitySettingsIndexForDevice is written.
        if (QualitySettings.GetQualityLevel() != 0 && QualitySettings.GetQualityLevel() != 4) {
            QualitySettings.SetQualityLevel(GetQualitySettingsIndexForDevice());
        }
        SetupQualitySettings();
        

        // Adding zero leaves the balance unchanged, but it writes the loaded data back through
        // SaveData and leaves the coin header alone.
        AddCoins(0, false);

        // The ad event is static and outlives this controller, so OnDestroy removes the handler again.
        MaxSdkManager.OnRewardedAdWatched += MaxSdkManager_OnRewardedAdWatched;
        // These handlers tie the level flow to this controller: balls are cleared on load, and the
        // win or game-over UI is shown on completion or failure.
        LevelController.Instance.OnLevelLoaded += LevelController_OnLevelLoaded;
        LevelController.Instance.OnLevelCompleted += LevelController_OnLevelCompleted;
        LevelController.Instance.OnLevelFailed += LevelController_OnLevelFailed;
        
    }

    protected override void OnDestroy() {
        base.OnDestroy();
        MaxSdkManager.OnRewardedAdWatched -= MaxSdkManager_OnRewardedAdWatched;
    }

    void MaxSdkManager_OnRewardedAdWatched(int amount) {
        AddCoins(amount);
    }

    public void Restart() {
        LevelController.Instance.StartLevel();
    }

    public void SaveData() {
        PersistentData.SaveJsonData(data, DATA_KEY);
    }

    /// <summary>
    /// Creates a new ball under ballsParent on every call and registers it with the current level
    /// when one exists. DestroyAllBalls removes these balls when the next level loads.
    /// </summary>
    public Ball RetrieveBall() {
        var ball = Instantiate(ballPrefab, ballsParent).GetComponent<Ball>();
        ball.gameObject.SetActive(true);
        if (LevelController.Instance.currentLevel != null) LevelController.Instance.currentLevel.AddBall(ball);
        return ball;
    }

    /// <summary>
    /// The optional UI update sends the new total to the coin header. The data is saved on every
    /// call, even when amount is 0.
    /// </summary>
    public void AddCoins(int amount, bool updateUI = true) {
        data.coins += amount;
        if (updateUI) pCoinUI.NumCoins = data.coins;
        SaveData();
    }

    public void RemoveCoins(int amount, bool updateUI = true) {
        data.coins -= amount;
        if (updateUI) pCoinUI.NumCoins = data.coins;
        SaveData();
    }

    void Update() {
    }


    public void DebugPrevLevel() {
        LevelController.Instance.data.levelIndex--;
        // Changing levelIndex alone is not enough: currentLevelId is recomputed from it before
        // StartLevel loads the level.
        LevelController.Instance.data.currentLevelId = LevelController.Instance.GetNormalLevelId();
        LevelController.Instance.StartLevel();
    }

    public void DebugNextLevel() {
        LevelController.Instance.data.levelIndex++;
        LevelController.Instance.data.currentLevelId = LevelController.Instance.GetNormalLevelId();
        LevelController.Instance.StartLevel();
    }

    public void DebugPrevChallengelevel() {
        // The challenge index is not lowered below the first challenge level.
        if (LevelController.Instance.data.challengeIndex > 0) {
            LevelController.Instance.data.challengeIndex--;
            LevelController.Instance.StartLevel();
        }
    }

    public void DebugNextChallengeLevel() {
        // Upper bound: the index only moves forward while another challenge level exists, so it
        // stays below challengeLevels.levels.Length.
        if (LevelController.Instance.data.challengeIndex + 1 < LevelController.Instance.challengeLevels.levels.Length) {
            LevelController.Instance.data.challengeIndex++;
            LevelController.Instance.StartLevel();
        }
    }


    public void LoadMainMenuAfterGame(bool levelCompleted) {
        UIDirector.instance.ShowMainMenu(false);
    }

    public void Respawn() {
        UIDirector.instance.ShowGameOver();
    }

    void RefreshContinueCount() {
        
    }

    public void OnPlayerUsedInput() {
    }

    void LevelController_OnLevelLoaded() {
        fastLevelComplete = false;
    
        DestroyAllBalls();
    }

    

    void LevelController_OnLevelCompleted() {
        winTween.Kill();

        // The win UI is called by method name through Invoke, after the delay from
        // GetLevelFinishUIDelay. With the default 2.5 s the delay is 1.5 s, while the gameplay UI
        // is hidden at once.
        Invoke("LevelCompletedDelayedMethod", GetLevelFinishUIDelay(DEFAULT_WIN_EFFECTS_TIME));
        UIDirector.instance.gameplay.Hide();
    }


    public void LevelCompletedDelayedMethod() {
        UIDirector.instance.ShowGameWin();
        UIDirector.instance.LaunchGameReviewPopup();
    }

    /// <summary>
    /// One second shorter than maxDelay, clamped at zero: 2.5 gives 1.5, and 0.6 gives 0.
    /// </summary>
    private float GetLevelFinishUIDelay(float maxDelay) {
        return ((maxDelay - 1) < 0 ? 0 : maxDelay - 1);
    }

    void LevelController_OnLevelFailed() {
        UIDirector.instance.ShowGameOver();
    }

    /// <summary>
    /// Spawns up to maxVisualCoins coin particles in world space, at random points near the middle
    /// of the viewport, zPos units in front of the camera. The amount is credited across them as
    /// each one lands.
    /// </summary>
    public void SpawnUICoins(int amount, int maxVisualCoins = 100, float zPos = 10, float totalDelay = 1, float flightAccel = 1) {
        var viewportMin = new Vector2(0.46f, 0.46f);
        var viewportMax = new Vector2(0.54f, 0.54f);
        

        var cam = StaticHelper.cameraController.GetOrFindMainCamera();

        // The split keeps the total exact. 250 coins shown as 100 gives 2 per coin plus a
        // remainder of 50, which the last coin pays: 99×2 + 52 = 250. For an amount of 50, each
        // coin pays 0 and the last coin pays all 50.
        var rewardAmountPerCoin = amount / maxVisualCoins;
        var rewardLeft = amount % maxVisualCoins;
        var visualCoins = Mathf.Min(maxVisualCoins, amount);
        for (int i = 2; i < visualCoins+2; i++) {
            // index runs from 0 to visualCoins-1. Copying it into a local gives each closure its
            // own value.
            var index = i-2;
            var target = cam.ViewportToWorldPoint(new Vector3(
                   Random.Range(viewportMin.x, viewportMax.x),
                   Random.Range(viewportMin.y, viewportMax.y),
                   zPos)
               );
               // Launches are staggered. Index 0 starts at 0.15 s, and with 100 coins and a
               // totalDelay of 1 the last coin starts near 0.15 + 99/101 ≈ 1.13 s.
               DOVirtual.DelayedCall(0.15f + ((float)index/(float)(visualCoins+1))*totalDelay, () => {
                CoinParticles.SpawnCoinParticleWorld(target, flightAccel, () => {
                    this.AddCoins(index == visualCoins-1 ? rewardAmountPerCoin + rewardLeft : rewardAmountPerCoin); pCoinUI.Bump(1.15f, 0.25f);
                }, MaxSdkManager.IsRewardRV);
            });
        }
        
    }

    public void SpawnUICoins(int amount, RectTransform inRect, int maxVisualCoins = 100, float totalDelay = 1f, bool inbounds = false, float scale = 1) {
        var cam = StaticHelper.cameraController.GetOrFindMainCamera();
        // Same split as the world-space overload, but here index runs from 2 to visualCoins+1. The
        // remainder goes to the coin whose index is visualCoins+1, and the stagger starts at
        // 2/(visualCoins+1) of totalDelay.
        var rewardAmountPerCoin = amount / maxVisualCoins;
        var rewardLeft = amount % maxVisualCoins;
        var visualCoins = Mathf.Min(maxVisualCoins, amount);
        for (int i = 2; i < visualCoins+2; i++) {
            var index = i;
            var target = cam.ViewportToWorldPoint(new Vector3(
                   Random.Range(pCoinUI.transform.position.x - (pCoinUI.transform as RectTransform).sizeDelta.x/2, pCoinUI.transform.position.x + (pCoinUI.transform as RectTransform).sizeDelta.x/2),
                   Random.Range(pCoinUI.transform.position.y - (pCoinUI.transform as RectTransform).sizeDelta.y/2, pCoinUI.transform.position.y + (pCoinUI.transform as RectTransform).sizeDelta.y/2),
                   28
               ));
            DOVirtual.DelayedCall(0.15f + ((float)index/(float)(visualCoins+1))*totalDelay, () => {
                CoinParticles.SpawnCoinParticleUI(inRect, scale, () => {
                    this.AddCoins(index == visualCoins+1 ? rewardAmountPerCoin + rewardLeft : rewardAmountPerCoin); pCoinUI.Bump(1.15f, 0.25f);
                },inbounds: inbounds);
            });
        }
    }

    [Button]
    public void CoinTest() {
        SpawnUICoins(100);
    }

    public void DestroyAllBalls() {
        // Children without a Ball component are left in place.
        for(int i = ballsParent.childCount-1; i >= 0; i--) {
            var ball = ballsParent.GetChild(i).GetComponent<Ball>();
            if(ball != null) Destroy(ball.gameObject);
        }
    }

    public bool WillUnlockNewCannon() {
        // True when adding the configured minimum progress step would take cannonUnlockProgress
        // past 1: 0.7 + 0.4 gives 1.1.
        return data.cannonUnlockProgress + SayKitConfigAccess.GetCannonUnlockProgressMin() > 1;
    }
    // ------------------------------ QUALITY SETTINGS ------------------------------

    private void SetupQualitySettings() {

    }

    int GetQualitySettingsIndexForDevice() {
        return 1;
    }

    /// <summary>
    /// Saved and loaded as one JSON value by PersistentData under DATA_KEY.
    /// </summary>
    [System.Serializable]
    public struct Data {
        public int coins;
        public int numCannonsSeen;
        public float cannonUnlockProgress;
        public int numLuckyBoxesOpened;
    }
}
