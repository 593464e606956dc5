/*
 * Keeps the player's level progress, picks which normal or challenge level prefab to spawn next,
 * and reports starts, wins and losses to tracking and to listeners. Awake loads the saved Data and
 * the config id lists. StartLevel picks the challenge or normal template, records it in the played
 * and recent lists, saves, then spawns a copy. LevelCompleted and LevelFailed each act once per
 * spawned level, guarded by two flags that SpawnLevel resets. A win advances levelIndex for a
 * normal level or challengeIndex for a challenge, unless it is a replay, and every progress change
 * is followed by SaveData.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using System.Linq;
using SayKit;

public class LevelController : Singleton<LevelController>
{
    /// <summary>
    /// Caps how often GetNormalLevelId re-rolls a disabled id; after 50 tries the id is returned
    /// even if it is still disabled.
    /// </summary>
    private const int MAX_DISABLED_SAFETY_LOOPS = 50;
    private const string DATA_KEY = "LEVEL_DATA";

    /// <summary>
    /// Persisted progress, written as JSON under DATA_KEY by SaveData.
    /// </summary>
    public Data data;

    public LevelsData levelsData;
    public LevelsData challengeLevels;

    public Level currentLevel;

    public event Action OnLevelLoaded = delegate{};
    public event Action OnLevelCompleted = delegate{};
    public event Action OnLevelFailed = delegate{};


    public bool currentLevelCompleted = false;
    public bool currentLevelFailed = false;

    public bool displayDoneButton = true;
    /// <summary>
    /// Example: with 3 tutorial ids this turns true from levelIndex 3.
    /// </summary>
    public bool tutorialEnded => data.levelIndex >= tutorialLevelIds.Length;
    public bool CanFireCannons => currentLevel && !currentLevelCompleted && !currentLevelFailed;
    /// <summary>
    /// Each bucket counts at most its requiredBalls, so extra balls add nothing. Buckets at 5 of 3
    /// and 1 of 4 give (3+1)/(3+4), about 0.57; Max(1, …) keeps a level needing no balls at 0.
    /// </summary>
    public float ProgressValue => currentLevel && currentLevel.GetBuckets() != null ? (float)currentLevel.GetBuckets().Sum(b => Mathf.Min(b.balls.Count, b.requiredBalls)) / Mathf.Max(1, currentLevel.GetBuckets().Sum(b => b.requiredBalls)) : 0f;

    public bool currentLevelSkipped = false; // Tracks if the current level was skipped.

    // local data for analytics
    public int currentLevelTries = 0;
    public int completedLevelTries = 0;
    public int completedLevelId = 0;

    private string testLevelName;




    /// <summary>
    /// Indexes into levelsData.levels, read from config in Awake and played first, one per
    /// levelIndex.
    /// </summary>
    private int[] tutorialLevelIds;

    /// <summary>
    /// Played in order right after the tutorial ids.
    /// </summary>
    private int[] startingLevelIds;

    /// <summary>
    /// Never chosen by the unplayed or random picks in GetNormalLevelId.
    /// </summary>
    private int[] disabledLevelIds;

    /// <summary>
    /// Indexes into challengeLevels.levels; Awake fills this with 0..n-1 when config gives none.
    /// </summary>
    private int[] challengeLevelIds;

    [Serializable]
    public struct Data
    {
        public int levelIndex;
        public int currentLevelId;
        /// <summary>
        /// Cursor into disabledLevelIds read by SkippedLevelIndex, which wraps it back to 0.
        /// </summary>
        public int disabledLevelSkipIndex;

        /// <summary>
        /// Every normal level id ever started, each once; GetNormalLevelId prefers ids not in here.
        /// </summary>
        public List<int> playedLevels;
        /// <summary>
        /// Newest id last; AddLevelToPlayedLists trims it to half the normal level count.
        /// </summary>
        public List<int> recentLevels;
        public List<int> recentChallengeLevels;
        public int numLevelsAfterChest;

        public int challengeIndex;
        /// <summary>
        /// Normal advances since the last challenge was won or given up; compared with
        /// ChallengeCooldown.
        /// </summary>
        public int levelsWithoutChallenge;

        /// <summary>
        /// Debug text dump; lists print with a trailing comma, e.g. "[1,4,]". It needs the non-null
        /// lists that Awake guarantees.
        /// </summary>
        public override string ToString()
        {
            string s = "";
            s += $"levelIndex: {levelIndex}\n";
            s += $"currentLevelId: {currentLevelId}\n";
            s += $"disabledLevelSkipIndex: {disabledLevelSkipIndex}\n";

            string levels = "";
            foreach (var level in playedLevels)
                levels += $"{level},";

            string recents = "";
            foreach (var recent in recentLevels)
                recents += $"{recent},";

            string recentChallenges = "";
            foreach (var recentChallenge in recentChallengeLevels)
                recentChallenges += $"{recentChallenge},";

            s += $"playedLevels: [{levels}]\n";
            s += $"recentLevels: [{recents}]\n";
            s += $"recentChallengeLevels: [{recentChallenges}]\n";

            s += $"numLevelsAfterChest: {numLevelsAfterChest}\n";
            s += $"challengeIndex: {challengeIndex}\n";
            s += $"levelsWithoutChallenge: {levelsWithoutChallenge}";

            return s;
        }
    }

    private void Awake()
    {
        PersistentData.TryLoadJsonData(DATA_KEY, out data);
        // Saved JSON may lack the lists, so nulls become empty lists before any Contains or Add.
        if (data.playedLevels == null) data.playedLevels = new List<int>();
        if (data.recentLevels == null) data.recentLevels = new List<int>();
        if (data.recentChallengeLevels == null) data.recentChallengeLevels = new List<int>();
        tutorialLevelIds = ConfigParams.TutorialLevels.Value<int[]>();
        startingLevelIds = ConfigParams.StartingLevels.Value<int[]>();
        disabledLevelIds = ConfigParams.DisabledLevels.Value<int[]>();
        challengeLevelIds = ConfigParams.ChallengeLevels.Value<int[]>();
        // Example: 4 challenge prefabs and no config list give ids 0,1,2,3, played in that order.
        if (challengeLevelIds.Length == 0)
            challengeLevelIds = Enumerable.Range(0, challengeLevels ? challengeLevels.levels.Length : 0).ToArray();
    }

    [Button]
    private void CheckNullLevels()
    {

    }

    void Start ()
    {


    }





    private int SkippedLevelIndex 
    {
        get 
        {
            // An out-of-range cursor wraps to 0 before indexing.
            if (data.disabledLevelSkipIndex >= disabledLevelIds.Length)
                data.disabledLevelSkipIndex = 0;

            return disabledLevelIds[data.disabledLevelSkipIndex];
        }   
    }
    /// <summary>
    /// The 1-based number of the level being played.
    /// </summary>
    public int GetSaykitTrackingLevelIndex() => data.levelIndex + 1;


    [NonSerialized]
    public bool debuggingLevels;
    /// <summary>
    /// Tries count starts since the last win, skip or give-up. The level is added to the lists and
    /// saved before it is spawned.
    /// </summary>
    public void StartLevel()
    {
        // A normal level comes from data.currentLevelId, which AdvanceNormalLevel sets; it is not
        // recomputed here.
        Level template = ShouldLoadChallengeLevel() ? GetChallengeLevel() : GetNormalLevel();
        replaying = false;
        currentLevelTries++;
        AddLevelToPlayedLists(template);
        SaveData();
        SpawnLevel(template);
        if (template.IsChallenge() && StaticHelper.bossTransition) StaticHelper.bossTransition.PlayAnimation();
        SaykitTracker.LevelStarted(GetSaykitTrackingLevelIndex());
        OnLevelLoaded();
    }

    /// <summary>
    /// The prefab the live copy came from; GetCurrentLevelId looks this up, since the copy itself
    /// is in neither array.
    /// </summary>
    Level currentTemplate;
    // A replay of the completed level: winning it again moves no progress on.
    bool replaying;

    /// <summary>
    /// Resetting both outcome flags lets LevelCompleted or LevelFailed act again. The copy is
    /// parented to this object and activated in case the template is inactive.
    /// </summary>
    void SpawnLevel(Level template)
    {
        if (currentLevel != null) Destroy(currentLevel.gameObject);
        currentLevelCompleted = false;
        currentLevelFailed = false;
        currentTemplate = template;
        currentLevel = Instantiate(template, transform);
        currentLevel.gameObject.SetActive(true);
        currentLevel.Setup();
    }

    /// <summary>
    /// Example: ChallengeFromLevel 10 and cooldown 3 give a challenge at levelIndex 12 once 3
    /// normal levels have passed since the last one.
    /// </summary>
    public bool ShouldLoadChallengeLevel()
    {
        return challengeLevels != null && challengeLevels.levels.Length > 0
            && data.levelIndex >= ConfigParams.ChallengeFromLevel.Value<int>()
            && data.levelsWithoutChallenge >= ConfigParams.ChallengeCooldown.Value<int>();
    }

    public void LevelCompleted(bool forceFast = false)
    {
        // Whichever outcome comes first wins; both stay blocked until the next SpawnLevel.
        if (currentLevelCompleted || currentLevelFailed) return;
        currentLevelCompleted = true;
        currentLevelSkipped = false;
        completedLevelTries = currentLevelTries;
        currentLevelTries = 0;
        // Saved before any progress change so RestartCompletedLevel can respawn this exact level.
        completedLevelId = GetCurrentLevelId();
        StaticHelper.gameController.fastLevelComplete = forceFast;
        // Reported before levelIndex moves, so the number is the level just won.
        SaykitTracker.LevelCompleted(GetSaykitTrackingLevelIndex());
        // A replay changes no progress, but data is still saved and OnLevelCompleted still fires.
        if (replaying) { }
        else if (currentLevel.IsChallenge())
        {
            data.challengeIndex++;
            data.levelsWithoutChallenge = 0;
        }
        else
            AdvanceNormalLevel();
        SaveData();
        OnLevelCompleted();
    }

    void AdvanceNormalLevel()
    {
        data.levelIndex++;
        data.levelsWithoutChallenge++;
        data.numLevelsAfterChest++;
        // Computed after levelIndex is raised, so this is the next level, which StartLevel later
        // loads.
        data.currentLevelId = GetNormalLevelId();
    }

    public void LevelFailed()
    {
        if (currentLevelCompleted || currentLevelFailed) return;
        // A loss changes no saved data; only the flag, tracking and the event.
        currentLevelFailed = true;
        SaykitTracker.LevelFailed(GetSaykitTrackingLevelIndex());
        OnLevelFailed();
    }

    public void RestartCompletedLevel()
    {
        // The old copy is still alive here, so IsChallenge reads the level just finished. A
        // challenge id indexes challengeLevels directly.
        SpawnLevel(currentLevel.IsChallenge() ? challengeLevels.levels[completedLevelId] : GetLevelFromId(completedLevelId));
        // Set after SpawnLevel, which does not touch it, so the next win skips progress.
        replaying = true;
        OnLevelLoaded();
    }



    [Button]
    public void SkipLevel()
    {
        currentLevelSkipped = true;
        currentLevelTries = 0;
        AdvanceNormalLevel();
        SaveData();
        StartLevel();
    }


    [Button]
    public void GiveUpChallengeLevel()
    {
        currentLevelTries = 0;
        data.levelsWithoutChallenge = 0;
        SaveData();
        StartLevel();
    }

    /// <summary>
    /// Once every bucket is filled, the monster buckets of the level finish together.
    /// </summary>
    public void OnBallKilledBucket(BucketBase bucket)
    {
        // Runs on each kill and only continues once every bucket is filled; then each
        // MonsterBucket under the level is told.
        if (currentLevel == null || !currentLevel.GetBuckets().All(b => b.IsFilled())) return;
        foreach (var monster in currentLevel.GetComponentsInChildren<MonsterBucket>())
            monster.OnAllBucketsFilled();
    }


    public void ShowStars()
    {

    }


    [Button]
    public void SaveData()
    {
        PersistentData.SaveJsonData(data, DATA_KEY);
    }



    //////////////////////////////////////////////////////////////////////////
    // GETTERS
    // 
    // 


    
    Level GetNormalLevel()
    {
        // Out-of-range or null ids fall back to a random non-null level inside GetLevelFromId.
        return GetLevelFromId(data.currentLevelId);
    }
    

    
    Level GetChallengeLevel()
    {
        return challengeLevels.levels[GetChallengeLevelId()];
    }



    /// <summary>
    /// Checks the played levels for this level id.
    /// </summary>
    /// <returns><c>true</c>, if played level id was hassed, <c>false</c> otherwise.</returns>
    /// <param name="levelId">Level identifier.</param>
    bool HasPlayedLevelId(int levelId) => data.playedLevels.Contains(levelId);



    bool HasPlayedRecentlyLevelId(int levelId) => data.recentLevels.Contains(levelId);
    


    bool HasPlayedRecentlyChallengeId(int levelId) => data.recentChallengeLevels.Contains(levelId);


    /// <summary>
    /// Candidates skip tutorial, disabled and recent ids. If none are left, any index is possible,
    /// and GetNormalLevelId re-rolls the disabled ones.
    /// </summary>
    int GetRandomNonRecentLevelId()
    {
        var ids = Enumerable.Range(0, levelsData.levels.Length)
            .Where(id => !IsTutorialLevelID(id) && !IsDisabledLevelID(id) && !HasPlayedRecentlyLevelId(id)).ToList();
        return ids.Count > 0 ? ids[UnityEngine.Random.Range(0, ids.Count)] : UnityEngine.Random.Range(0, levelsData.levels.Length);
    }

    /// <summary>
    /// Falls back to any configured challenge id when all of them are recent.
    /// </summary>
    int GetRandomNonRecentChallengeId()
    {
        var ids = challengeLevelIds.Where(id => !HasPlayedRecentlyChallengeId(id)).ToList();
        return ids.Count > 0 ? ids[UnityEngine.Random.Range(0, ids.Count)] : challengeLevelIds[UnityEngine.Random.Range(0, challengeLevelIds.Length)];
    }

    int GetLevelId(Level level)
    {
        int id = Array.IndexOf(levelsData.levels, level);
        // The normal array is searched first, so a prefab in both arrays gets its normal index; -1
        // when it is in neither.
        return id >= 0 || challengeLevels == null ? id : Array.IndexOf(challengeLevels.levels, level);
    }


    public int GetNormalLevelId()
    {
        // Example with tutorial [0,1] and starting [5,7]: index 0→0, 1→1, 2→5, 3→7, 4→ the first
        // unplayed, non-tutorial, non-disabled index in array order.
        int index = data.levelIndex;
        int id;
        if (index < tutorialLevelIds.Length)
            id = tutorialLevelIds[index];
        else if (index - tutorialLevelIds.Length < startingLevelIds.Length)
            id = startingLevelIds[index - tutorialLevelIds.Length];
        else
        {
            // New levels in array order until every one has been played, then random ones.
            id = Enumerable.Range(0, levelsData.levels.Length)
                .FirstOrDefault(l => !HasPlayedLevelId(l) && !IsTutorialLevelID(l) && !IsDisabledLevelID(l), -1);
            if (id < 0) id = GetRandomNonRecentLevelId();
        }
        // Also catches disabled ids listed in the tutorial or starting config.
        for (int i = 0; IsDisabledLevelID(id) && i < MAX_DISABLED_SAFETY_LOOPS; i++)
            id = GetRandomNonRecentLevelId();
        return id;
    }




    public int GetChallengeLevelId()
    {
        // Configured order while challengeIndex is in range, then random non-recent picks.
        return data.challengeIndex < challengeLevelIds.Length ? challengeLevelIds[data.challengeIndex] : GetRandomNonRecentChallengeId();
    }



    /// <summary>
    /// Checks the challenge level ids if this level id exists.
    /// </summary>
    /// <returns><c>true</c>, if challenge level id was doesed, <c>false</c> otherwise.</returns>
    /// <param name="levelId">Level identifier.</param>
    bool DoesChallengeLevelExistInData(int levelId) => challengeLevelIds.Where(l => l == levelId).Any();




    /// <summary>
    /// Returns the id of the playing level (can be a challenge level)
    /// </summary>
    /// <returns>The current level identifier.</returns>
    public int GetCurrentLevelId()
    {
        return GetLevelId(currentTemplate);
    }


    public float GetStarsInCurrentLevel()
    {
        // The star count is an int, returned widened to float.
        return currentLevel.GetStarInt();
    }








    // Gets a level from levelData using it's id
    Level GetLevelFromId(int levelId)
    {
        return levelId >= 0 && levelId < levelsData.levels.Length && levelsData.levels[levelId] != null
            ? levelsData.levels[levelId] : GetRandomSuperSafetyLevel();
    }









    void AddLevelToPlayedLists(Level level)
    {
        int id = GetLevelId(level);
        bool challenge = level.IsChallenge();
        // Challenge levels get their own recent list and never enter playedLevels.
        List<int> recent = challenge ? data.recentChallengeLevels : data.recentLevels;
        if (!challenge && !HasPlayedLevelId(id)) data.playedLevels.Add(id);
        // Remove then Add moves a repeated id to the end, so it counts as newest without a
        // duplicate.
        recent.Remove(id);
        recent.Add(id);
        // Oldest ids drop from the front down to half the array length, at least 1; 20 normal
        // levels keep the last 10.
        int max = Mathf.Max(1, (challenge ? challengeLevels : levelsData).levels.Length / 2);
        while (recent.Count > max) recent.RemoveAt(0);
    }













    bool IsTutorialLevelID(int levelId) => tutorialLevelIds.Contains(levelId);
    
    bool IsDisabledLevelID(int levelId) => disabledLevelIds.Contains(levelId);











    [Button]
    void TestAddAllLevelsToPlayed()
    {
      

    }
    

    [Button]
    void TestAddStartingLevelsToPlayed()
    {

    }


    Level GetRandomSuperSafetyLevel()
    {
        // Picks uniformly among the non-null entries only.
        var levels = levelsData.levels.Where(l => l != null).ToArray();
        return levels[UnityEngine.Random.Range(0, levels.Length)];
    }
}
