using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using LevelStops;
using System.Linq;
using Esper.ESave;

public class LevelController : MonoBehaviour
{
    /// <summary>
    /// Upper bound on retry loops when skipping disabled levels, so a bad id list cannot spin
    /// forever.
    /// </summary>
    private const int MAX_DISABLED_SAFETY_LOOPS = 50;
    /// <summary>
    /// Save key for the Data struct; changing it orphans existing player progress.
    /// </summary>
    private const string DATA_KEY = "LEVEL_DATA";

    public Data data;

    public LevelsData levelsData;
    public LevelsData challengeLevels;

    public Level currentLevel;

    public event Action OnLevelLoaded = delegate{};
    public event Action OnLevelCompleted = delegate{};
    public event Action OnLevelFailed = delegate{};


    public bool currentLevelCompleted = false;
    public bool currentLevelFailed = false;

    /// <summary>
    /// Kept separate from completed and failed so a skip can be told apart from a real result.
    /// </summary>
    public bool currentLevelSkipped = false; // Tracks if the current level was skipped.

    // local data for analytics
    public int currentLevelTries = 0;
    public int completedLevelTries = 0;
    public int completedLevelId = 0;

    private string testLevelName;




    private int[] tutorialLevelIds;

    private int[] startingLevelIds;

    private int[] disabledLevelIds;

    private int[] challengeLevelIds;

    /// <summary>
    /// Serialized progress state; every List field must be non-null before ToString or the Contains
    /// lookups run, or they throw.
    /// </summary>
    [Serializable]
    public struct Data
    {
        public int levelIndex;
        public int currentLevelId;
        public int disabledLevelSkipIndex;

        /// <summary>
        /// playedLevels keeps every level id ever played; recentLevels and recentChallengeLevels
        /// hold the ids checked to avoid repeats.
        /// </summary>
        public List<int> playedLevels;
        public List<int> recentLevels;
        public List<int> recentChallengeLevels;
        public int numLevelsAfterChest;

        public int challengeIndex;
        public int levelsWithoutChallenge;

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

    }

    [Button]
    private void CheckNullLevels()
    {

    }

    void Start ()
    {


    }





    /// <summary>
    /// Reading this property can reset data.disabledLevelSkipIndex as a side effect, so the wrapped
    /// value is what gets saved next.
    /// </summary>
    private int SkippedLevelIndex 
    {
        get 
        {
            // Wraps the rotation index back to 0 once it runs past the end, so the disabled id
            // list is cycled in order; an empty disabledLevelIds still throws here.
            if (data.disabledLevelSkipIndex >= disabledLevelIds.Length)
                data.disabledLevelSkipIndex = 0;

            return disabledLevelIds[data.disabledLevelSkipIndex];
        }   
    }
    /// <summary>
    /// Assumes currentLevel is set and has at least one skin; otherwise this throws.
    /// </summary>
    public int GetSaykitTrackingLevelIndex() => currentLevel.skins[0].levelIndex;


    /// <summary>
    /// Not serialized, so it resets to false on every load.
    /// </summary>
    [NonSerialized]
    public bool debuggingLevels;
    public void StartLevel()
    {

    }

    public bool ShouldLoadChallengeLevel()
    {
        return false;
    }

    public void LevelCompleted(bool forceFast = false)
    {

    }

    public void LevelFailed()
    {

    }

    public void RestartCompletedLevel()
    {

    }



    [Button]
    public void SkipLevel()
    {



    }


    [Button]
    public void GiveUpChallengeLevel()
    {

    }


    public void ShowStars()
    {

    }


    [Button]
    public void SaveData()
    {

    }



    //////////////////////////////////////////////////////////////////////////
    // GETTERS
    // 
    // 


    
    Level GetNormalLevel()
    {
        return null;
    }
    

    
    Level GetChallengeLevel()
    {
        return null;
    }



    /// <summary>
    /// Checks the played levels for this level id.
    /// </summary>
    /// <returns><c>true</c>, if played level id was hassed, <c>false</c> otherwise.</returns>
    /// <param name="levelId">Level identifier.</param>
    bool HasPlayedLevelId(int levelId) => data.playedLevels.Contains(levelId);



    bool HasPlayedRecentlyLevelId(int levelId) => data.recentLevels.Contains(levelId);
    


    bool HasPlayedRecentlyChallengeId(int levelId) => data.recentChallengeLevels.Contains(levelId);


    int GetRandomNonRecentLevelId()
    {
        return 0;
    }

    int GetRandomNonRecentChallengeId()
    {
        return 0;
    }

    int GetLevelId(Level level)
    {
        return 0;
    }


    public int GetNormalLevelId()
    {
        return 0;
    }




    public int GetChallengeLevelId()
    {
        return 0;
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
        return 0;
    }


    public float GetStarsInCurrentLevel()
    {
        return 0;
    }








    // Gets a level from levelData using it's id
    Level GetLevelFromId(int levelId)
    {
        return null;
    }









    void AddLevelToPlayedLists(Level level)
    {

    }













    /// <summary>
    /// tutorialLevelIds and disabledLevelIds must be assigned before these lookups run, or they
    /// throw.
    /// </summary>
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
        return null;
    }
}
