/*
 * Keeps the challenge progress, saved as JSON under DATA_KEY and reloaded in Awake: sets of boss
 * ids, the position in the current set and counters. Completing a normal level builds a new set.
 * Completing a challenge level counts the beaten boss and moves indexInSet on; after the last boss
 * it builds the next set and raises OnBossSetCompleted. GetBossForChallenge resolves the current
 * id to a BossData, rebuilding from empty history when the set is empty or the index has run past
 * it. Bosses are drawn at random from those never picked whose parLevel is below a threshold tied
 * to setsCompleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChallengeController : MonoBehaviour
{
    private const string DATA_KEY = "CHALLENGECONTROLLER_DATA_KEY";

    [System.Serializable]
    public struct Data
    {
        public int setsCompleted, indexInSet, giveUpCount;
        public List<string> currentSetBosses;
        /// <summary>
        /// Holds at most the three latest picks.
        /// </summary>
        public List<string> recentPickedBosses;
        /// <summary>
        /// Every id picked since the lists were last cleared. PickNextBoss excludes these.
        /// </summary>
        public List<string> allPickedBosses;
    }

    public BossData[] bosses;
    public Data data;

    public bool debugChallengeLevels = false;
    /// <summary>
    /// The par-level threshold for each number of completed sets. Past the end of the table it
    /// grows by 100 for each further set.
    /// </summary>
    int[] challengeLevelsPerSetData = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };

    public event Action OnBossSetCompleted;

    /// <summary>
    /// The Keys of the loaded level.
    /// </summary>
    public List<Key> list = new List<Key>();

    private void Awake()
    {
        // The saved sets and position; lists missing from the save start empty.
        PersistentData.TryLoadJsonData(DATA_KEY, out data);
        if (data.currentSetBosses == null) data.currentSetBosses = new List<string>();
        if (data.recentPickedBosses == null) data.recentPickedBosses = new List<string>();
        if (data.allPickedBosses == null) data.allPickedBosses = new List<string>();

        LevelController.Instance.OnLevelLoaded += LevelController_OnLevelLoaded;
        LevelController.Instance.OnLevelCompleted += LevelController_OnLevelCompleted;
    }

    public void ApplyBossData(BossData bossData)
    {
        if (bossData == null) return;
        // Pushes the boss's multiplier into every challenge bucket in the scene.
        foreach (ChallengeBucket bucket in FindObjectsOfType<ChallengeBucket>()) bucket.ApplyBossData(bossData);
    }

    public void GiveUpChallenge()
    {
        if (!LevelController.Instance.currentLevel.IsChallenge())
        {
            Debug.Log("Is not boss fight.");

            return;
        }

        BossData bossData = GetBossForChallenge();

        // This count changes the boss object only; data.giveUpCount is the value that is saved.
        bossData.giveUpCount++;

        data.giveUpCount++;

        SaveData();

        // The boss is left for now and the next normal level starts.
        LevelController.Instance.GiveUpChallengeLevel();
    }

    private void LevelController_OnLevelLoaded()
    {
        list = new List<Key>(FindObjectsOfType<Key>());
        if (LevelController.Instance.currentLevel.IsChallenge())
        {
            BossData bossData = GetBossForChallenge();
        }
    }

    private void LevelController_OnLevelCompleted()
    {
        if(LevelController.Instance.currentLevel.IsChallenge())
        {
            // The boss just beaten is counted before the set moves on to the next one.
            BossData bossData = GetBossForChallenge();

            // CheckGenerateNewSet may replace the set, so the boss is read before it runs.
            CheckGenerateNewSet();

            bossData.completedAmount++;

            SaveData();
        }
        else
        {
            GoogleAnalyticsV4.getInstance().LogEvent(ANALYTICS.EVENT.DESIGN, ANALYTICS.CHALLENGE.UNLOCKED);

            // Each completed normal level replaces the set but keeps indexInSet. If the index lies
            // past the new set, GetBossForChallenge rebuilds it.
            GenerateNewSet();
        }
    }

    public void DebugRandomizeCurrentSetBosses()
    {
        data.currentSetBosses.Clear();
        data.recentPickedBosses.Clear();
        // Clearing allPickedBosses makes every boss eligible again.
        data.allPickedBosses.Clear();

        CompletedSet();
        GenerateNewSet();
    }

    private void CompletedSet()
    {
        OnBossSetCompleted?.Invoke();
    }

    private void CheckGenerateNewSet()
    {
        // Example: with three bosses and indexInSet 2, 2 + 1 ≥ 3. So setsCompleted rises,
        // listeners hear that the set is done, and a new set starts at index 0.
        if(data.indexInSet + 1 >= data.currentSetBosses.Count)
        {
            data.setsCompleted += 1;
            CompletedSet();
            GenerateNewSet();

            data.indexInSet = 0;
        }
        else
        {
            data.indexInSet++;
        }
    }

    public void SaveData()
    {
        PersistentData.SaveJsonData(data, DATA_KEY);
    }

    public BossData GetBossForChallenge()
    {
        // An empty set and an index past its end both lead to a full rebuild.
        if(data.currentSetBosses.Count == 0)
        {
            DebugRandomizeCurrentSetBosses();
        }

        if(data.indexInSet >= data.currentSetBosses.Count)
        {
            DebugRandomizeCurrentSetBosses();
            data.indexInSet = 0;
        }

        // An id not found among bosses yields null.
        BossData bossData = GetBossWithId(data.currentSetBosses[data.indexInSet]);

        return bossData;
    }

    public BossData[] GetCurrentSetBosses()
    {
        List<BossData> array = new List<BossData>();

        for (int i = 0; i < data.currentSetBosses.Count; i++)
        {
            array.Add(GetBossWithId(data.currentSetBosses[i]));
        }

        return array.ToArray();
    }

    private void GenerateNewSet()
    {
        List<string> newIDs = new List<string>();

        // The set size is setsCompleted + 1, capped at 5. So the first set has 1 boss and every
        // set from the fifth on has 5; debug mode uses 2.
        int numberOfBossesForChallenge = debugChallengeLevels ? 2 : Mathf.Min(5, data.setsCompleted + 1);

        for (int i = 0; i < numberOfBossesForChallenge; i++)
        {
            BossData boss = PickNextBoss();

            newIDs.Add(boss.id);

            AddToRecentPickedBoss(boss);

            // Because allPickedBosses grows inside the loop, later picks in the same set exclude
            // this boss unless the pool runs empty.
            if (!HasPickedBoss(boss))
                data.allPickedBosses.Add(boss.id);
        }

        data.currentSetBosses = newIDs;

        SaveData();
    }

    private BossData PickNextBoss()
    {
        HashSet<BossData> allowedBosses = new HashSet<BossData>();

        List<BossData> pickedBosses = data.allPickedBosses.Select(x => GetBossWithId(x)).ToList();

        for (int i = 0; i < bosses.Length; i++)
        {
            if (pickedBosses.Contains(bosses[i]))
            {
                continue;
            }

            allowedBosses.Add(bosses[i]);
        }

        if (!debugChallengeLevels)
        {
            int parLevel;

            // Example: setsCompleted 3 gives 4 and 18 gives 100. Then 19 gives 100 × 1 + 100 =
            // 200, and 20 gives 300.
            if(data.setsCompleted < challengeLevelsPerSetData.Length)
                parLevel = challengeLevelsPerSetData[data.setsCompleted];
            else
                parLevel = challengeLevelsPerSetData[challengeLevelsPerSetData.Length - 1] * (data.setsCompleted - (challengeLevelsPerSetData.Length - 1)) + challengeLevelsPerSetData[challengeLevelsPerSetData.Length - 1];

            // Only bosses with parLevel strictly below the threshold remain.
            allowedBosses.RemoveWhere(x => x.parLevel >= parLevel);
        }
        
        // With nothing left, any boss may be picked, including bosses picked before.
        if (allowedBosses.Count == 0)
            allowedBosses.UnionWith(bosses);

        BossData boss = allowedBosses.ElementAt(UnityEngine.Random.Range(0, allowedBosses.Count));

        return boss;
    }

    private bool HasPickedBoss(BossData bossData)
    {
        return data.allPickedBosses.Contains(bossData.id);
    }

    private bool HasRecentlyPickedBoss(BossData bossData)
    {
        return data.recentPickedBosses.Contains(bossData.id);
    }

    private void AddToRecentPickedBoss(BossData bossData)
    {
        data.recentPickedBosses.Add(bossData.id);

        // Drops the oldest entry so only the three latest remain.
        if (data.recentPickedBosses.Count > 3)
            data.recentPickedBosses.RemoveAt(0);
    }

    private BossData GetBossWithId(string id)
    {
        for (int i = 0; i < bosses.Length; i++)
        {
            if (bosses[i].id.Equals(id))
                return bosses[i];
        }

        return null;
    }
}
