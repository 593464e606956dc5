/*
 * Decides when to show interstitials by keeping a running ad value. Win, restart and lose each add
 * their configured step. Once the value reaches the threshold, an interstitial is requested and
 * the value drops back to the reset value. A rewarded video sets the value to its own figure. The
 * instance is created lazily, and Init reads the remote settings once, so later config changes do
 * not reach it. When persistData is on, the value is kept in PlayerPrefs as JSON and reloaded
 * before every change.
 */
using System;
using UnityEngine;
using SayKit;

public class ManualAdSystem
{
    private static ManualAdSystem _instance;
    private const string KEY_DATA = "MANUAL_AD_SYSTEM_DATA";
    private const bool logEnabled = true;

    private Config cfg;
    private Data data;

    public static ManualAdSystem instance
    {
        get
        {
            // Init runs before the instance is handed out, so cfg and data are always filled when
            // any public method runs.
            if (_instance == null)
            {
                _instance = new ManualAdSystem();
                _instance.Init();
            }
            return _instance;
        }
    }

    private void Init()
    {
        cfg.enabled = ConfigParams.MadsEnabled.Value<bool>();
        cfg.persistData = ConfigParams.MadsPersistData.Value<bool>();
        cfg.resetValue = ConfigParams.MadsResetValue.Value<float>();
        cfg.threshold = ConfigParams.MadsThreshold.Value<float>();
        cfg.restartStep = ConfigParams.MadsRestart.Value<float>();
        cfg.winStep = ConfigParams.MadsWin.Value<float>();
        cfg.loseStep = ConfigParams.MadsLose.Value<float>();
        cfg.rewardedResetTo = ConfigParams.MadsRewardedResetTo.Value<float>();
        cfg.rewardedResetEnabled = ConfigParams.MadsRewardedResetEnabled.Value<bool>();

        LoadData();
        Log("init: enabled " + cfg.enabled + ", value " + data.adValue + " of " + cfg.threshold);
    }

    /// <summary>
    /// With persistData the saved value is the one that counts (a new save starts from the reset
    /// value); without it the value lives only as long as this instance.
    /// </summary>
    private void LoadData()
    {
        // The default is set first, so a missing save, or persistence being off, starts the value
        // at resetValue.
        data.adValue = cfg.resetValue;
        // A stored save replaces the whole struct, including the default just set.
        if (cfg.persistData && PlayerPrefs.HasKey(KEY_DATA))
            data = PersistentData.LoadJsonData<Data>(KEY_DATA);
        // NaN and negative values become 0. For example, a resetValue of -1 ends up as 0.
        data.Clamp();
    }

    private void SaveData()
    {
        if (cfg.persistData)
            PersistentData.SaveJsonData(data, KEY_DATA);
    }

    public void OnWin()
    {
        Step(cfg.winStep, SayKitApp.AD_INTERSTITIAL_LEVEL_COMPLETED);
    }

    public void OnRestart()
    {
        Step(cfg.restartStep, SayKitApp.AD_INTERSTITIAL_LEVEL_RESTARTED);
    }

    public void OnLose()
    {
        Step(cfg.loseStep, SayKitApp.AD_INTERSTITIAL_LEVEL_FAILED);
    }

    /// <summary>
    /// A watched rewarded video counts as an ad seen, so the next interstitial is pushed back.
    /// </summary>
    public void OnRewarded()
    {
        // Both the system and the rewarded reset must be enabled; otherwise the value is left
        // untouched.
        if (!cfg.enabled || !cfg.rewardedResetEnabled)
            return;
        if (cfg.persistData)
            LoadData();
        data.adValue = cfg.rewardedResetTo;
        data.Clamp();
        SaveData();
        Log("rewarded: value " + data.adValue);
    }

    public void ShowInterstitial(string key)
    {
        // The value has already been reset by Step when this skip happens, so buying no ads still
        // restarts the count.
        if (UIDirector.no_ads)
        {
            Log("no ads bought, skipping interstitial " + key);
            return;
        }
        Log("showing interstitial " + key);
        // No callback is passed, so nothing here waits for the ad to close.
        AdsAPI.ShowInterstitial(key, null);
    }

    /// <summary>
    /// Each step adds to the ad value; once it reaches the threshold an interstitial is shown and
    /// the value starts again from the reset value.
    /// </summary>
    private void Step(float step, string key)
    {
        if (!cfg.enabled)
            return;
        // With persistence, the stored value is reloaded, so the saved figure is the one that gets
        // stepped.
        if (cfg.persistData)
            LoadData();
        data.adValue += step;
        data.Clamp();
        Log(key + ": value " + data.adValue + " of " + cfg.threshold);
        // Example: resetValue 0, winStep 1, threshold 3. The third win makes the value 3, which
        // meets the threshold. An interstitial is requested, the value goes back to 0, and that is
        // saved.
        if (data.adValue >= cfg.threshold)
        {
            // The reset comes before the request and is saved either way, so the count restarts
            // whether or not an ad is actually shown.
            data.adValue = cfg.resetValue;
            ShowInterstitial(key);
        }
        SaveData();
    }

    private void Log(string message)
    {
        if (logEnabled)
            Debug.Log("ManualAdSystem: " + message);
    }

    /// <summary>
    /// Serializable so that PersistentData can round-trip it through its JSON key.
    /// </summary>
    [Serializable]
    private struct Data
    {
        public float adValue;

        public void Clamp()
        {
            if (float.IsNaN(adValue) || adValue < 0f)
                adValue = 0f;
        }
    }

    /// <summary>
    /// Not saved; it is refilled from ConfigParams by Init.
    /// </summary>
    private struct Config
    {
        public bool enabled;
        public bool persistData;

        public float resetValue;
        public float threshold;

        public float restartStep;
        public float winStep;
        public float loseStep;

        public float rewardedResetTo;
        public bool rewardedResetEnabled;
    }
}
