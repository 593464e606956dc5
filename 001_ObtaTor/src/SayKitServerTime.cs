/*
 * Keeps the last config timestamp in PlayerPrefs as a string. IsTimeFresh compares the SDK's
 * config timestamp with the saved one. GetLiveServerTime saves a new value on each call, so
 * calling it changes what IsTimeFresh compares against.
 */
using System;
using SayKit;
using UnityEngine;

public static class SayKitServerTime
{
    public static bool configUpdated;
    private static string key = "saykit_lastconfigtimestamp";

    private static int LoadLastConfigTimestamp()
    {
        int timestamp = 0;
        if (PlayerPrefs.HasKey(key))
        {
            // TryParse leaves 0 on failure, so an unreadable saved value counts as 0.
            Int32.TryParse(PlayerPrefs.GetString(key), out timestamp);
        }
        return timestamp;
    }

    private static void SaveLastConfigTimestamp(int timestamp)
    {
        PlayerPrefs.SetString(key, timestamp.ToString());
    }

    public static bool IsTimeFresh()
    {
        int serverTime = ConfigAPI.GetLastConfigTimestamp();
        return serverTime > LoadLastConfigTimestamp();
    }

    public static int GetLiveServerTime()
    {
        var _time = ConfigAPI.GetLastConfigTimestamp();
        if(configUpdated == false)
        {
            // Until configUpdated is set, the device's current UTC Unix seconds are used instead
            // of the config timestamp, and that is what gets saved.
            _time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        SaveLastConfigTimestamp(_time);
        return _time;
    }
}
