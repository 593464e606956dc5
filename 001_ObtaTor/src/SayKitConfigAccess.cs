/*
 * Thin static accessors over remote config. Each method reads its ConfigParams entry through
 * Value<T> on every call, with no caching here, so a config update shows up on the next read.
 * Callers get the type the entry is read as. Arrays come back however the config holds them, so
 * their length is set by the config and not by this code.
 */
using System.Collections.Generic;
using SayKit;

public static class SayKitConfigAccess
{
    private static float[] starsRequirements;
    private static Dictionary<int, int> requiredBallsForStars;

    public static int GetRateUsAfterLevel()
    {
        return ConfigParams.RateUsAfterLevel.Value<int>();
    }

    // Cannon unlock
    public static float GetCannonUnlockProgressMin()
    {
        // The min, max and critical mass values are returned as stored; this code does not check
        // that min is at most max.
        return ConfigParams.CannonUnlockProgressMin.Value<float>();
    }

    public static float GetCannonUnlockProgressMax()
    {
        return ConfigParams.CannonUnlockProgressMax.Value<float>();
    }

    public static float GetCannonUnlockProgressCriticalMass()
    {
        return ConfigParams.CannonUnlockProgressCriticalMass.Value<float>();
    }

    public static bool GetCannonUnlockEnabled()
    {
        return ConfigParams.CannonUnlockEnabled.Value<bool>();
    }

    // Stars
    public static bool IsStarsEnabled()
    {
        return ConfigParams.StarsRewardEnabled.Value<bool>();
    }

    public static bool IsStarsGameWinFilledEnabled()
    {
        return ConfigParams.StarsGameWinFilledEnabled.Value<bool>();
    }

    // Customize menu
    public static int[] GetCustomizeCoins1Prices()
    {
        // Both price lists are read straight from config, so the number of prices follows whatever
        // the config holds.
        return ConfigParams.CustomizeCoins1Prices.Value<int[]>();
    }

    public static int[] GetCustomizeCoins2Prices()
    {
        return ConfigParams.CustomizeCoins2Prices.Value<int[]>();
    }

    // Stars
    public static float[] GetStarsRequirements()
    {
        // The stars requirements come from the StarsRewardSetting entry.
        return ConfigParams.StarsRewardSetting.Value<float[]>();
    }

    public static float[] GetCannonUnlockProgressForStars()
    {
        return ConfigParams.CannonUnlockProgressForStars.Value<float[]>();
    }

    public static int[] GetEnabledVisualPresets()
    {
        return ConfigParams.EnabledVisualPresets.Value<int[]>();
    }

    public static int[] GetEnabledChallengeVisualPresets()
    {
        return ConfigParams.EnabledChallengeVisualPresets.Value<int[]>();
    }

    public static int GetRequiredBallsForStars(int requiredBalls)
    {
        // Returns requiredBalls unchanged; no config entry is read.
        return requiredBalls;
    }

    // Game over
    public static bool GetChallengeRematchEnabled()
    {
        return ConfigParams.ChallengeRematchEnabled.Value<bool>();
    }

    public static int GetSkipLoseReq()
    {
        // The challenge variant below reads its own entry, so the two limits are configured
        // separately.
        return ConfigParams.SkipLoseReq.Value<int>();
    }

    public static int GetSkipChallengeLoseReq()
    {
        return ConfigParams.SkipChallengeLoseReq.Value<int>();
    }

    // No ads button
    public static int GetNoAdsButtonMinLevel()
    {
        return ConfigParams.NoAdsButtonMinLevel.Value<int>();
    }

    public static float GetNoAdsButtonChance()
    {
        // The chance comes back as stored; no range is enforced here.
        return ConfigParams.NoAdsButtonChance.Value<float>();
    }
}
