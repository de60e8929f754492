/*
 * Wraps three YouAppi ads, an interstitial, an interstitial video and a rewarded video, for the
 * other managers. Awake builds them from the Inspector ids, so those must be set before the object
 * activates, and starts loading all three. The rewarded video's events drive the static ready flag
 * and the reward, which reads the UIManager and AdManager singletons, so their Awakes must have
 * run before a video completes.
 */
using UnityEngine;
using DranoVel;
using YouAppi;

public class YouappiWrapper : MonoBehaviour
{
    public static YouappiWrapper Instance;

    public string youappiInterstitialId;
    public string youappiInterstitialVideoId;
    public string youappiRewardedVideoId;

    /// <summary>
    /// Raised when the rewarded video loads, cleared when it is watched; read by
    /// FenvitixAdsManagers.ShowVideoAds.
    /// </summary>
    public static bool _youappiRewardedAdsReady = false;

    private YouAppiAd interstitialAd;
    private YouAppiAd interstitialVideoAd;
    private YouAppiAd rewardedVideoAd;

    void Awake()
    {
        Instance = this;
        // The flag is static and outlives any one wrapper, so a new wrapper clears it until its
        // own video loads.
        _youappiRewardedAdsReady = false;

        interstitialAd = new YouAppiAd("interstitial", youappiInterstitialId);
        interstitialVideoAd = new YouAppiAd("interstitial video", youappiInterstitialVideoId);
        rewardedVideoAd = new YouAppiAd("rewarded video", youappiRewardedVideoId);
        rewardedVideoAd.OnLoaded += HandleRewardedVideoLoaded;
        rewardedVideoAd.OnCompleted += HandleRewardedVideoCompleted;

        interstitialAd.Load();
        interstitialVideoAd.Load();
        rewardedVideoAd.Load();
    }

    public bool IsInterstitialReady()
    {
        return interstitialAd.IsReady();
    }

    public bool IsVideoRewardedReady()
    {
        return rewardedVideoAd.IsReady();
    }

    public void showYouAppiInterstitialAd()
    {
        interstitialAd.Show();
    }

    public void showYouAppiInterstitialVideoAd()
    {
        interstitialVideoAd.Show();
    }

    public void showYouAppiRewardedVideoAd()
    {
        rewardedVideoAd.Show();
    }

    void HandleRewardedVideoLoaded()
    {
        _youappiRewardedAdsReady = true;
    }

    /// <summary>
    /// Grants the reward as FenvitixInMobiWrapper does: continues the run if the player chose to
    /// watch to continue, otherwise coins; then loads the next rewarded video.
    /// </summary>
    void HandleRewardedVideoCompleted()
    {
        _youappiRewardedAdsReady = false;
        if (UIManager.Instance.IsWatchAdToContinue)
        {
            GameManager.Instance.SetContinueGame();
        }
        else
        {
            // Random.Range(10, 50) gives 10 to 49; integer division then rounds down to a multiple
            // of five, so 37 becomes 35 and 49 becomes 45.
            int coins = Random.Range(AdManager.Instance.minRewardedCoins, AdManager.Instance.maxRewardedCoins) / 5 * 5;
            GameManager.Instance.CreateCoinsForReward(coins, AdManager.Instance.rewardDelay);
        }
        // A shown ad is spent, so the next one is loaded here; the flag rises again only when
        // OnLoaded fires.
        rewardedVideoAd.Load();
    }
}
