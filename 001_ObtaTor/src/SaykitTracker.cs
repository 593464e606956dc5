/*
 * Sends SayKit analytics events for level start, completion and failure, and for Android ratings.
 * Each method builds a string-to-string dictionary of parameters and passes it with the matching
 * SayKit event key. The stage and car upgrade methods accept their arguments and send nothing.
 * Numbers are sent as strings produced by ToString.
 */
using System.Collections.Generic;
using SayKit;

public static class SaykitTracker
{
    public static void LevelStarted(int level)
    {
        Dictionary<string, string> paramDic = new Dictionary<string, string>();
        paramDic.Add("level", level.ToString());
        // Difficulty is sent as the fixed string "5" for every level.
        paramDic.Add("difficulty", "5");
        SayKit.Analytics.SendEventWithParams(Analytics.kSayKitAnalyticsKeyOnLevelStarted, paramDic);
    }

    public static void LevelCompleted(int level, int score = 0)
    {
        Dictionary<string, string> paramDic = new Dictionary<string, string>();
        paramDic.Add("level", level.ToString());
        // A score of 0 is treated the same as no score and is left out of the event.
        if(score != 0)
        {
            paramDic.Add("score", score.ToString());
        }
        SayKit.Analytics.SendEventWithParams(Analytics.kSayKitAnalyticsKeyOnLevelCompleted, paramDic);
    }

    public static void LevelFailed(int level, int score = 0)
    {
        Dictionary<string, string> paramDic = new Dictionary<string, string>();
        paramDic.Add("level", level.ToString());
        if(score != 0)
        {
            paramDic.Add("score", score.ToString());
        }
        // This event passes an extra false argument that the other events do not.
        SayKit.Analytics.SendEventWithParams(Analytics.kSayKitAnalyticsKeyOnLevelFailed, paramDic, false);
    }
    
    /// <summary>
    /// Accepts the call and sends nothing, as do StageFailed, StageCompleted and CarUpgrade.
    /// </summary>
    public static void StageStarted(int stageID, int levelNum)
    {
    }

    public static void StageFailed(int stageID, int levelNum)
    {
    }

    public static void StageCompleted(int stageID, int levelNum)
    {
    }
    
    public static void CarUpgrade(string carName, int tier)
    {
    }

    public static void GameRateAndroid(int rating)
    {
        Dictionary<string, string> paramDic = new Dictionary<string, string>();
        paramDic.Add("rating", rating.ToString());
        SayKit.Analytics.SendEventWithParams(Analytics.kSayKitAnalyticsKeyOnGameRatingButtonClicked, paramDic);
    }
}
