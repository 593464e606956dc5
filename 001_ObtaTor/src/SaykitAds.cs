using System;

public static class SaykitAds
{
    /// <summary>
    /// Always returns false, so callers guarding on it never show the video.
    /// </summary>
    public static bool IsDoubleGemAvailable()
    {
        return false;
    }

    public const string AD_PLACE_DOUBLE_GEM = "double_gem";

    /// <summary>
    /// Shows a rewarded video. onOK runs when it was watched to the end, onFail when no video
    /// could be shown; both come later, from the ad SDK, never inside this call.
    /// </summary>
    public static void ShowDoubleGemVideo(Action onOK, Action onFail)
    {
        SayKit.AdsAPI.ShowRewarded(AD_PLACE_DOUBLE_GEM, watched =>
        {
            if (watched)
            {
                ManualAdSystem.instance.OnRewarded();
                if (onOK != null) onOK();
            }
            else if (onFail != null)
            {
                onFail();
            }
        });
    }
}
