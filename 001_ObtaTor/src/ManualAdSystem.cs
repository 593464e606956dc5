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
        get { return null; }
    }

    private void Init()
    {
    }

    private void SaveData()
    {
    }

    public void OnWin()
    {
    }

    public void OnRestart()
    {
    }

    public void OnLose()
    {
    }

    public void OnRewarded()
    {
    }

    public void ShowInterstitial(string key)
    {
    }

    /// <summary>
    /// Serializable lets Unity serializers write the public fields, and adValue is the only one.
    /// </summary>
    [Serializable]
    private struct Data
    {
        public float adValue;

        public void Clamp()
        {
        }
    }

    /// <summary>
    /// Not marked Serializable, so unlike Data it is skipped by Unity serializers.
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
