/*
 * Holds the app's store identifiers and ad placement names. Before the first scene loads, it
 * starts the SDK runtime with the Android app key and a callback that raises the server time's
 * config-updated flag.
 */
using UnityEngine;

public class SayKitApp {
    /// <summary>
    /// Both flags start false. Nothing in this class sets them.
    /// </summary>
    public static bool notificationsEnabled = false;
    public static bool purchasesEnabled = false;

    // iOS
    public const string APP_KEY_IOS = "YOUR_IOS_APP_KEY";
    public const string APP_SECRET_IOS = "YOUR_IOS_APP_SECRET";

    public const string APP_NAME_CHINA_IOS = "大炮";
    public const string APP_NAME_IOS = "Cannon Shot!";

    public const string APP_BUNDLE_CHINA_IOS = "com.cannonshot.game.cn";
    public const string APP_BUNDLE_IOS = "com.cannonshot.game";

    // Android
    public const string APP_KEY_ANDROID = "YOUR_ANDROID_APP_KEY";
    public const string APP_SECRET_ANDROID = "YOUR_ANDROID_APP_SECRET";

    // Interstitials
    public const string AD_INTERSTITIAL_LEVEL_COMPLETED     = "ad_interstitial_level_completed";
    public const string AD_INTERSTITIAL_LEVEL_FAILED        = "ad_interstitial_level_failed";
    public const string AD_INTERSTITIAL_LEVEL_RESTARTED     = "ad_interstitial_level_restarted";
    public const string AD_INTERSTITIAL_LEVEL_BOSS_START    = "ad_interstitial_level_boss_start";

    // Rewarded
    public const string AD_VIDEO_CONTINUE       = "ad_rewarded_continue";
    public const string AD_VIDEO_SKIP_LEVEL     = "ad_rewarded_skip_level";
    public const string AD_VIDEO_UNLOCK_CANNON  = "ad_rewarded_unlock_cannon";
    public const string AD_VIDEO_LUCKY_BOX      = "ad_rewarded_lucky_box";

    public const string AD_VIDEO_GET_KEYS_1 = "ad_rewarded_get_keys_1";
    public const string AD_VIDEO_GET_KEYS_2 = "ad_rewarded_get_keys_2";

    public const string AD_VIDEO_REMATCH_CHALLENGE = "ad_rewarded_rematch_challenge";

    // Promo
    public const string PROMO_KEY_IOS = "YOUR_IOS_PROMO_KEY";

    /// <summary>
    /// SubsystemRegistration runs this before the first scene loads, ahead of any Awake or Start,
    /// so the runtime is set up before scene code runs.
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
    static void init() {
        SayKitConfig config = new SayKitConfig();
        // The Android key is used whatever the platform.
        config.appKey = APP_KEY_ANDROID;
        // The callback only sets SayKitServerTime.configUpdated to true. Code that reads that flag
        // sees the change after the remote config has updated.
        config.remoteConfigUpdated = () => SayKitServerTime.configUpdated = true;
        SayKit.RuntimeAPI.Init(config.appKey, config.remoteConfigUpdated);
    }
}
