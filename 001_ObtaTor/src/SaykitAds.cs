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

    public static void ShowDoubleGemVideo(Action onOK, Action onFail)
    {
    }
}
