/*
 * Collects shared constant strings: a player tag, several preference key names and a store page
 * address.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Fields are static readonly rather than const, so callers read each value from this class at run
/// time instead of copying it into their own code.
/// </summary>
public static class StringManager //For all Constant string
{
    //Tags
    public static readonly String PlayerTag = "Player";

    public static readonly string RatePrefs = "Rate";
    public static readonly string AudioPrefs = "Audio";
    public static readonly string MusicPrefs = "Music";
    public static readonly string NotificationPrefs = "Notification";
    public static readonly string NoAdsPurchased = "NoAds";

    public static readonly string TutorialPrefs = "TutorialTap";
    public static readonly string AdsTutorialPrefs = "AdsTut";
    public static readonly string AchievementTutPrefs = "AchievementTut";
    public static readonly string UnlockCarTutPrefs = "UnlockTut";
    public static readonly string UpgradeCarTutPrefs = "UpgradeTut";
    public static readonly string AchievementMenuTutPrefs = "AchieveMenuTut";
    public static readonly string OptMenuTutPrefs = "OptMenuTut";

    /// <summary>
    /// Used as a full address string, and kept with the other constants rather than built at run
    /// time.
    /// </summary>
    public static readonly string PlayStoreLink = "https://play.google.com/store/apps/details?id=com.VeltaRo.ZiggyZag&hl=en";
}
