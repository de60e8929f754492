/*
 * Wraps the InMobi plugin: Awake sets the static Instance, creates the plugin and starts a banner
 * load. OnEnable then creates and loads the interstitial and rewarded ads and attaches handlers to
 * all three. Load-success and display handlers keep two static ready flags in step; Update shows
 * them as green or red indicators, and FenvitixAdsManagers reads both the flags and the readiness
 * methods. A completed reward either continues the game or spawns coins, then reloads the rewarded
 * ad.
 */
using UnityEngine;
using UnityEngine.UI;
using InMobiAds.Api;

public class FenvitixInMobiWrapper : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; FenvitixAdsManagers calls through it without a null check.
    /// </summary>
    public static FenvitixInMobiWrapper Instance = null;
    public Text _debugText;
    public Image _interstitialReadyImage;
    public Image _videoAdsReadyImage;


    #region Secret Keys

    /// <summary>
    /// Serialized placement ids; the Inspector value replaces these defaults.
    /// </summary>
    public string _InMobi_placementId_Banner= "YOUR_INMOBI_BANNER_PLACEMENT_ID";
    public string _InMobi_placementId_Interstitial= "YOUR_INMOBI_INTERSTITIAL_PLACEMENT_ID";
    public string _InMobi_placementId_RewardedAds= "YOUR_INMOBI_REWARDED_PLACEMENT_ID";
    public float _cd=10f;

    #endregion

    /// <summary>
    /// Created in Awake through Init, before OnEnable subscribes to its events.
    /// </summary>
    private BannerAd _InMobi_bannerAd = null;
    private InterstitialAd _InMobi_interstitialAd = null;
    private RewardedVideoAd _InMobi_rewardedVideoAd = null;

    float deltaTime;

    /// <summary>
    /// Static flags shown by the indicators and read by FenvitixAdsManagers.ShowVideoAds.
    /// </summary>
    public static bool _inMobi_RewardedAdsReady = false;
    public static bool _inMobi_InterstitialAdsReady = false;

    public void Awake()
    {
        Instance = this;
        // Init must run before OnEnable because OnEnable attaches handlers to the banner that Init
        // creates.
        Init();
    }

    public Text _tInmobiDebug;

    /// <summary>
    /// Repaints both indicators every frame from the static flags, so _videoAdsReadyImage and
    /// _interstitialReadyImage must be assigned.
    /// </summary>
    public void Update()
    {
        if (_inMobi_RewardedAdsReady)
        {
            _videoAdsReadyImage.color = Color.green;
        }
        else
        {
            _videoAdsReadyImage.color = Color.red;
        }

        if (_inMobi_InterstitialAdsReady)
        {
            _interstitialReadyImage.color = Color.green;
        }
        else
        {
            _interstitialReadyImage.color = Color.red;
        }
    }

    void OnEnable()
    {
        // The interstitial and rewarded objects are created and start loading before their
        // handlers are attached below.
        RequestInterstitial();
        RequestRewardBasedVideo();

        _InMobi_bannerAd.OnAdLoadSucceeded += HandleOnAdLoadSucceeded;
        _InMobi_bannerAd.OnAdLoadFailed += HandleAdLoadFailed;
        _InMobi_bannerAd.OnAdDisplayed += HandleAdDisplayed;
        _InMobi_bannerAd.OnAdDismissed += HandleAdDismissed;
        _InMobi_bannerAd.OnAdInteraction += HandleAdInteraction;
        _InMobi_bannerAd.OnUserLeftApplication += HandleUserLeftApplication;

        _InMobi_interstitialAd.OnAdLoadSucceeded += HandleOnAdInterstitialLoadSucceeded;
        _InMobi_interstitialAd.OnAdLoadFailed += HandleAdLoadFailed;
        _InMobi_interstitialAd.OnAdDisplayed += HandleAdDisplayed;
        _InMobi_interstitialAd.OnAdDismissed += HandleAdDismissed;
        _InMobi_interstitialAd.OnAdInteraction += HandleAdInteraction;
        _InMobi_interstitialAd.OnUserLeftApplication += HandleUserLeftApplication;
        _InMobi_interstitialAd.OnAdReceived += HandleAdReceived;
        _InMobi_interstitialAd.OnAdDisplayFailed += HandleAdDisplayFailed;
        _InMobi_interstitialAd.OnAdWillDisplay += HandleAdWillDisplay;

        _InMobi_rewardedVideoAd.OnAdLoadSucceeded += HandleOnAdRewardedAdsLoadSucceeded;
        _InMobi_rewardedVideoAd.OnAdLoadFailed += HandleAdLoadFailed;
        _InMobi_rewardedVideoAd.OnAdDisplayed += HandleAdDisplayed;
        _InMobi_rewardedVideoAd.OnAdDismissed += HandleAdDismissed;
        _InMobi_rewardedVideoAd.OnAdInteraction += HandleAdInteraction;
        _InMobi_rewardedVideoAd.OnUserLeftApplication += HandleUserLeftApplication;
        _InMobi_rewardedVideoAd.OnAdReceived += HandleAdReceived;
        _InMobi_rewardedVideoAd.OnAdDisplayFailed += HandleAdDisplayFailed;
        _InMobi_rewardedVideoAd.OnAdWillDisplay += HandleAdWillDisplay;
        _InMobi_rewardedVideoAd.OnAdRewardActionCompleted += HandleRewardActionCompleted;
    }

    void OnDisable()
    {
    }

    public void Init()
    {
        // The plugin object is constructed before any ad object is created and is not stored.
        new InMobiPlugin("YOUR_INMOBI_ACCOUNT_ID");
        RequestBanner();

        _debugText.text = "Inmobi Init";
    }

    public void RequestBanner()
    {
        _InMobi_bannerAd = new BannerAd(_InMobi_placementId_Banner, 320, 50, 5);
        _InMobi_bannerAd.LoadAd();
    }

    public void ShowBanner()
    {
    }

    public void DestroyBanner()
    {
        _InMobi_bannerAd.DestroyAd();
    }

    public void RequestInterstitial()
    {
        _InMobi_interstitialAd = new InterstitialAd(_InMobi_placementId_Interstitial);
        _InMobi_interstitialAd.LoadAd();
    }

    public void ShowInterstitial()
    {
        // Shows nothing when the ad is not ready; callers get no signal that nothing was shown.
        if (_InMobi_interstitialAd.isReady())
        {
            _InMobi_interstitialAd.Show();
        }
        else
        {
        }
    }

    public void RequestRewardBasedVideo()
    {
        _InMobi_rewardedVideoAd = new RewardedVideoAd(_InMobi_placementId_RewardedAds);
        _InMobi_rewardedVideoAd.LoadAd();
    }

    public void ShowRewardedAds()
    {
        if (_InMobi_rewardedVideoAd.isReady())
        {
            _InMobi_rewardedVideoAd.Show();
        }
        else
        {
        }
    }

    public bool isRewardedAdsReady()
    {
        // The null guard covers calls made before OnEnable has created the rewarded ad.
        if (_InMobi_rewardedVideoAd != null)
        {
            return _InMobi_rewardedVideoAd.isReady();
        }
        return false;
    }

    public bool isInterstitialReady()
    {
        if (_InMobi_interstitialAd != null)
        {
            return _InMobi_interstitialAd.isReady();
        }
        return false;
    }

    //BannerAd callback 
    public void HandleOnAdLoadSucceeded(object sender, System.EventArgs args)
    {
        _tInmobiDebug.text += " Banner Load Success \n";
        // A successful InMobi banner load hides the banner managed by DranoVel.AdManager.
        DranoVel.AdManager.Instance.HideBanner();
    }

    public void HandleOnAdInterstitialLoadSucceeded(object sender, System.EventArgs args)
    {
        _tInmobiDebug.text += " InterStitial Load Success \n";
        // The load-success handlers are the only code that sets the two ready flags to true.
        _inMobi_InterstitialAdsReady = true;
    }

    public void HandleOnAdRewardedAdsLoadSucceeded(object sender, System.EventArgs args)
    {
        _tInmobiDebug.text += " Rewarded Video Load Success \n";

        _inMobi_RewardedAdsReady = true;
        
    }

    public void HandleAdLoadFailed(object sender, AdLoadFailedEventArgs args)
    {
        
    }

    /// <summary>
    /// Shared by all three ad types: a shown interstitial clears its flag and is reloaded, a shown
    /// rewarded ad clears its flag.
    /// </summary>
    public void HandleAdDisplayed(object sender, System.EventArgs args)
    {
        // Matches the sender by reference against the current ad fields; a displayed interstitial
        // is reloaded on the same object right away.
        if (sender == _InMobi_interstitialAd)
        {
            _inMobi_InterstitialAdsReady = false;
            _InMobi_interstitialAd.LoadAd();
        }
        else if (sender == _InMobi_rewardedVideoAd)
        {
            // The rewarded ad is not reloaded here; that waits for HandleRewardActionCompleted.
            _inMobi_RewardedAdsReady = false;
        }
    }

    public void HandleAdDismissed(object sender, System.EventArgs args)
    {
        
    }

    public void HandleAdInteraction(object sender, AdInteractionEventArgs args)
    {
    }

    public void HandleUserLeftApplication(object sender, System.EventArgs args)
    {

    }

    public void HandleAdReceived(object sender, System.EventArgs args)
    {
    }

    public void HandleAdWillDisplay(object sender, System.EventArgs args)
    {
    }

    public void HandleAdDisplayFailed(object sender, System.EventArgs args)
    {
    }

    /// <summary>
    /// Runs when InMobi reports the reward: either continues the game or grants coins, then reloads
    /// the same rewarded object, the only reload after the first request.
    /// </summary>
    public void HandleRewardActionCompleted(object sender, AdRewardActionCompletedEventArgs args)
    {
        _inMobi_RewardedAdsReady = false;

            if (UIManager.Instance.IsWatchAdToContinue)
            {
                GameManager.Instance.SetContinueGame();
            }
            else
            {
                // Integer division rounds the random amount down to a multiple of 5; for example,
                // with a range of 10 to 50, a roll of 37 gives 37 / 5 = 7, then 7 * 5 = 35.
                int coins = Random.Range(DranoVel.AdManager.Instance.minRewardedCoins, DranoVel.AdManager.Instance.maxRewardedCoins) / 5 * 5;
                GameManager.Instance.CreateCoinsForReward(coins, DranoVel.AdManager.Instance.rewardDelay);
            }

            _InMobi_rewardedVideoAd.LoadAd();

    }
}
