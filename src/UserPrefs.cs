using UnityEngine;

/// <summary>
/// The player's saved progress and settings, kept in PlayerPrefs.
/// </summary>
public static class UserPrefs
{
    public static int UnlockedLevels = 1;
    public static bool isRatesUS;
    public static bool isTutorialFinished;
    public static bool isSoundMute;
    public static bool isMusicMute;
    public static bool isExploreModeUnlocked;

    /// <summary>
    /// The remove-ads purchase, which is not part of this code: never saved or loaded, so it stays
    /// false unless a test sets it.
    /// </summary>
    public static bool isIgnoreAds;

    /// <summary>
    /// Build setting: true only in a build for the Amazon store.
    /// </summary>
    public static bool isAmazonBuild = false;

    public static void Load()
    {
        UnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels", 1);
        isRatesUS = PlayerPrefs.GetInt("isRatesUS", 0) == 1;
        isTutorialFinished = PlayerPrefs.GetInt("isTutorialFinished", 0) == 1;
        isSoundMute = PlayerPrefs.GetInt("isSoundMute", 0) == 1;
        isMusicMute = PlayerPrefs.GetInt("isMusicMute", 0) == 1;
        isExploreModeUnlocked = PlayerPrefs.GetInt("isExploreModeUnlocked", 0) == 1;
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("UnlockedLevels", UnlockedLevels);
        PlayerPrefs.SetInt("isRatesUS", isRatesUS ? 1 : 0);
        PlayerPrefs.SetInt("isTutorialFinished", isTutorialFinished ? 1 : 0);
        PlayerPrefs.SetInt("isSoundMute", isSoundMute ? 1 : 0);
        PlayerPrefs.SetInt("isMusicMute", isMusicMute ? 1 : 0);
        PlayerPrefs.SetInt("isExploreModeUnlocked", isExploreModeUnlocked ? 1 : 0);
        PlayerPrefs.Save();
    }
}
