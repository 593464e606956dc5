/*
 * Gates device vibration behind the saved haptic setting and a rate limit. Emit reads the
 * preference, drops any call made less than 0.1 s after the last accepted one, and then calls
 * Handheld.Vibrate. The static fields hold state that every caller in the app shares.
 */
using UnityEngine;

public class HapticFeedback
{
    public enum Place { Button, Collectible, Crash, StopIntersection, IllegalSwipe }

    const float MIN_INTERVAL = 100 / 1000f;

    static bool testedForSupport = false;
    static bool isSupportediOS = false;
    /// <summary>
    /// Starting one interval in the past lets the first call through: at time 0, 0 - (-0.1) = 0.1,
    /// which is not below MIN_INTERVAL.
    /// </summary>
    static float lastHapticTime = -MIN_INTERVAL;
    static int hapticKeyboardTapKey = 1519;
    static int hapticVirtualKey = 1109;
    static int ignoreGlobalSettingsFlag = 0x10_00_00_00;
    static AndroidJavaObject unityPlayer;
    static bool initialized;

    public static void Emit(int strength, Place place)
    {
        Emit(strength);
    }

    public static void Emit(int strength)
    {
        if (!PersistentData.LoadHapticState())
            return;
        // Vibrations closer together than MIN_INTERVAL are dropped.
        float now = Time.realtimeSinceStartup;
        // Example: a call at 2.05 s after one accepted at 2.00 s is dropped. A call at 2.10 s
        // vibrates and becomes the new reference time.
        if (now >= lastHapticTime && now - lastHapticTime < MIN_INTERVAL)
            return;
        lastHapticTime = now;
        Handheld.Vibrate();
    }

    static bool EmitAndroid(int strength)
    {
        return true;
    }

    public static void InitAndroid()
    {
        initialized = true;
    }
}
