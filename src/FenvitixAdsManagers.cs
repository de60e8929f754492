/*
 * Routes banner, interstitial and rewarded ad requests across several ad libraries from one
 * component that survives scene loads and is reached through the static Instance. Start boots the
 * Zapr data service and adds the Zapr interstitial and rewarded plugin components to this object.
 * It then starts coroutines that load those plugins once the components exist, and loads a Google
 * banner, interstitial and rewarded video. Each Show method walks a fixed chain, asking the InMobi
 * and YouAppi wrappers whether they are ready; most then fall back to Unity Ads or Google
 * according to the static currentActiveProvider. Zapr listener callbacks update static ready
 * flags, invoke stored result callbacks and start a fresh load after an interstitial close or
 * error and after a rewarded reward or error.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using GoogleMobileAds.Api;

using DranoVel;


/// <summary>
/// Implements the three Zapr listener interfaces so the Zapr plugins can call back into this
/// object, which the request coroutines pass to them as both ad listener and status listener.
/// </summary>
public class FenvitixAdsManagers : MonoBehaviour, IZaprInterstitialAdListener, IZaprRewardedVideoAdListener, IZaprAdStatusListener
{
    /// <summary>
    /// Assigned in Awake with no check for an existing value, so the object that wakes last is the
    /// one other scripts reach.
    /// </summary>
    public static FenvitixAdsManagers Instance;

    /// <summary>
    /// Replaced by every RequestBanner call; HideBannerAds and HideAds act on whichever view is
    /// stored here at the time.
    /// </summary>
    private BannerView bannerView;
    /// <summary>
    /// Points at the most recently requested Google interstitial, which ShowInterstitial replaces
    /// right after showing the current one.
    /// </summary>
    private InterstitialAd interstitial;

    /// <summary>
    /// Static reference to the Google library's shared RewardBasedVideoAd instance, filled by
    /// RequestGoogleRewardedAds.
    /// </summary>
    private static RewardBasedVideoAd googleRewardedVideoAds;

    public string bannerAdUnitID;
    public string interstitialAdUnitId;
    public string rewardedVideoAdUnitID;

    /// <summary>
    /// Added to the Google banner and interstitial requests; the rewarded request is built without
    /// it.
    /// </summary>
    public string testDeviceID;
    public int interstitialLimit;
    int interstitialCount;

    public delegate void InterstitialClosedEventHandler();
    /// <summary>
    /// Raised from HandleOnAdClosed after a Google interstitial closes.
    /// </summary>
    public static InterstitialClosedEventHandler interClosed;

    public delegate void AdLoadedEventHandler();
    /// <summary>
    /// Raised only by the Google banner's load event, since HandleOnAdLoaded is attached to nothing
    /// else.
    /// </summary>
    public static AdLoadedEventHandler adLoaded;
    public delegate void AdFailedEventHandler();
    /// <summary>
    /// Raised only by the Google banner's failed-load event.
    /// </summary>
    public static AdFailedEventHandler adFailed;

    public AdPosition adPosition;

    
    //Mediator Ads Switch
    [Space(10)]
    public static AdsProvider currentActiveProvider = AdsProvider.YouAppi;
    public REWARDEDADS_TYPE _rewardedAds;

    public Text adDebug;


    // Zapr Ads
    private static bool created = false; // zapr

    /// <summary>
    /// Compared with the id passed to onAdAlreadyLoaded to decide which Zapr ready flag to set.
    /// </summary>
    public string zaprInterstitialId;
    public string zaprRewardedVideoAdsId;

    private static ZaprInterstitialAdPlugin interstitialPlugin;
    private static bool isZaprInterstitialAdsReady = false;
    /// <summary>
    /// Holds the last non-null callback passed to showZaprInterstitialAds; it is never cleared
    /// after use, so later close or error events report to it again.
    /// </summary>
    private static System.Action<ShowResult> zaprInterstitialCallback;


    private static ZaprRewardedVideoAdPlugin rewardedVideoPlugin;
    private static bool isZaprRewardedVideoReady = false;
    /// <summary>
    /// Holds the last non-null callback passed to showZaprRewardedVideoAds; it receives Finished on
    /// reward and Failed on error.
    /// </summary>
    private static System.Action<ShowResult> zaprRewardedAdsCallback;

    private ZaprDataSdkPlugin zaprDataPlugin;



    private void Awake()
    {
        Instance = this;
        // Keeps this object across scene loads, so the ad objects created in Start and the static
        // Zapr state stay in use after a scene change.
        DontDestroyOnLoad(this.gameObject);
    }

    private void Start()
    {
        // The Zapr components are added synchronously here, while the coroutines that use them
        // wait at least until the end of the frame before touching them.
        InitZaprSDK();
        initZaprInterstitialAds();
        initZaprRewardedAds();
        // Google requests are issued after the Zapr setup, on the same frame.
        RequestBanner();
        RequestInterstitial();
        RequestGoogleRewardedAds();
    }

    #region Interstitial & Banner Ads
    public void RequestBanner()
    {
        this.bannerView = new BannerView(bannerAdUnitID, AdSize.Banner, this.adPosition);
        // Banner load results are forwarded to the static adLoaded and adFailed delegates.
        this.bannerView.OnAdLoaded += this.HandleOnAdLoaded;
        this.bannerView.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;

        AdRequest request = new AdRequest.Builder().AddTestDevice(testDeviceID).Build();

        this.bannerView.LoadAd(request);
    }

    public void RequestInterstitial()
    {
        this.interstitial = new InterstitialAd(interstitialAdUnitId);
        // Each call builds a new InterstitialAd, so the handler is attached to the new object only;
        // the previous one is destroyed when it closes.
        this.interstitial.OnAdClosed += this.HandleOnAdClosed;

        AdRequest request = new AdRequest.Builder().AddTestDevice(testDeviceID).Build();
        this.interstitial.LoadAd(request);
    }

    public void ShowInterstitial()
    {
        // Network order for interstitials is InMobi, then Google, then YouAppi; when none is ready
        // the call shows nothing.
        if (FenvitixInMobiWrapper.Instance.isInterstitialReady())
        {
            FenvitixInMobiWrapper.Instance.ShowInterstitial();
        }
        else if(interstitial.IsLoaded())
        {
            interstitial.Show();
            // A new Google interstitial starts loading while the current one is on screen, so the
            // field no longer refers to the ad being shown.
            RequestInterstitial();
            // Also queues a Zapr interstitial load, even though this method never shows a Zapr ad.
            StartCoroutine(RequestZaprInterstitial());
        }
        else if (YouappiWrapper.Instance.IsInterstitialReady())
        {
            YouappiWrapper.Instance.showYouAppiInterstitialAd();
        }
        

    }


    #endregion

    /// <summary>
    /// Result handler for the parameterless ShowRewardedAds; in every case it only logs in debug
    /// builds and grants nothing.
    /// </summary>
    public void HandleShowRewardedVideoAdsResult(ShowResult result)
    {
        switch (result)
        {

            case ShowResult.Failed:// when the ad failed
                if (UnityEngine.Debug.isDebugBuild)
                    Debug.Log("Rewarded Ads Failed");
                break;
            case ShowResult.Finished:
                if (UnityEngine.Debug.isDebugBuild)
                    Debug.Log("Rewarded Ads Finished");
                break;
            case ShowResult.Skipped:
                if (UnityEngine.Debug.isDebugBuild)
                    Debug.Log("Rewarded Ads Skipped");
               
                break;
        }

    }


    public void ShowRewardedAds()
    {
        // InMobi is tried first; otherwise the provider switch decides, so with the default
        // YouAppi provider and InMobi not ready the call shows nothing.
        if (FenvitixInMobiWrapper.Instance.isRewardedAdsReady())
        {
            FenvitixInMobiWrapper.Instance.ShowRewardedAds();
        }
        else if(currentActiveProvider == AdsProvider.Unity)
        {
            ShowOptions _options = new ShowOptions
            {
                resultCallback = HandleShowRewardedVideoAdsResult
            };
            // Shown without an Advertisement.IsReady check, unlike the callback overload.
            Advertisement.Show("rewardedVideo", _options);
            // Queues a Zapr rewarded load alongside the Unity Ads show.
            StartCoroutine(requestZaprRewardedAds());

        }
        else if (currentActiveProvider == AdsProvider.GoogleMobileAds)
        {
            // googleRewardedVideoAds is null unless RequestGoogleRewardedAds has run.
            googleRewardedVideoAds.Show();
        }


    }

    /// <summary>
    /// Checks the same three networks, in the same order, as the first three branches of the
    /// callback overload of ShowRewardedAds, so a true result means one of those branches will run;
    /// Zapr and Google readiness are not consulted.
    /// </summary>
    public bool IsRewardedVideoAdReady()
    {
        
        if (YouappiWrapper.Instance.IsVideoRewardedReady())
        {
            return true;
        }
        else if (FenvitixInMobiWrapper.Instance.isRewardedAdsReady())
        {
            return true;
        }
        else if (Advertisement.IsReady("rewardedVideo"))
        {
            return true;
        }
        else 
        {
            return false;
        }
    }

    /// <summary>
    /// The callback reaches only the Unity Ads branches; YouAppi, InMobi and Google shows are
    /// started without it, so the caller gets no result from them here.
    /// </summary>
    public void ShowRewardedAds(System.Action<ShowResult> callback)
    {
        if (YouappiWrapper.Instance.IsVideoRewardedReady())
        {
            YouappiWrapper.Instance.showYouAppiRewardedVideoAd();
        }
        else if (FenvitixInMobiWrapper.Instance.isRewardedAdsReady())
        {
            FenvitixInMobiWrapper.Instance.ShowRewardedAds();
        }
        else if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions _options = new ShowOptions
            {
                resultCallback = callback
            };
            Advertisement.Show("rewardedVideo", _options);
        }
        else if (currentActiveProvider == AdsProvider.Unity)
        {
            ShowOptions _options = new ShowOptions
            {
                resultCallback = callback
            };
            Advertisement.Show("rewardedVideo", _options);
            StartCoroutine(requestZaprRewardedAds());

        }
        else if (currentActiveProvider == AdsProvider.GoogleMobileAds)
        {
            // Google is used only when YouAppi, InMobi and Unity Ads all report not ready and the
            // provider is set to GoogleMobileAds.
            googleRewardedVideoAds.Show();
        }
    }

    public void ShowVideoAds(System.Action<ShowResult> callback)
    {

        // Reads the wrappers' static ready flags rather than calling their readiness methods.
        if (YouappiWrapper._youappiRewardedAdsReady)
        {
            YouappiWrapper.Instance.showYouAppiRewardedVideoAd();
        }
        else if (FenvitixInMobiWrapper._inMobi_RewardedAdsReady)
        {
            FenvitixInMobiWrapper.Instance.ShowRewardedAds();
        }
        else if (currentActiveProvider == AdsProvider.Unity)
        {
            ShowOptions _options = new ShowOptions
            {
                resultCallback = callback
            };
            // Uses the "video" placement, not "rewardedVideo", and queues a Zapr interstitial
            // rather than a rewarded load.
            Advertisement.Show("video", _options);
            StartCoroutine(RequestZaprInterstitial());
        }
        else if (currentActiveProvider == AdsProvider.GoogleMobileAds)
        {
            // With the Google provider, falls back to ShowInterstitial, which may again choose
            // InMobi or YouAppi before Google.
            ShowInterstitial();
        }
    }

    public void RequestGoogleRewardedAds()
    {
        googleRewardedVideoAds = RewardBasedVideoAd.Instance;

        // Built without the test device id used for the banner and interstitial requests.
        AdRequest request = new AdRequest.Builder().Build();

        googleRewardedVideoAds.LoadAd(request, rewardedVideoAdUnitID);
    }

    void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        // The null check is needed because invoking a delegate with no subscribers throws a
        // NullReferenceException.
        if (adLoaded != null)
        {
            adLoaded();
        }
    }

    void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (adFailed != null)
            adFailed();
    }

    /// <summary>
    /// Destroys the InterstitialAd that raised the event, which after ShowInterstitial is no longer
    /// the one stored in the field, then notifies interClosed subscribers.
    /// </summary>
    void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        ((InterstitialAd)sender).Destroy();
        if (interClosed != null)
            interClosed();
    }

    public void PurchasedNoAds()
    {
        // Destroys only the Google banner and current Google interstitial; the other networks are
        // not touched here.
        HideAds();
    }

    public void HideBannerAds()
    {
        this.bannerView.Hide();
        // After Destroy the stored view is unusable, so showing a banner again requires
        // RequestBanner to build a new one.
        this.bannerView.Destroy();
    }

    void HideAds()
    {
        this.bannerView.Hide();
        this.bannerView.Destroy();
        this.interstitial.Destroy();
    }

    private void initZaprInterstitialAds()
    {
        // Flags and callback are reset before the plugin component is added, so stale state from
        // an earlier run does not survive.
        isZaprInterstitialAdsReady = false;
        zaprInterstitialCallback = null;
        interstitialPlugin = gameObject.AddComponent<ZaprInterstitialAdPlugin>();
        StartCoroutine(RequestZaprInterstitial());
    }

    /// <summary>
    /// The callback is stored only when non-null, so passing null keeps whatever callback an
    /// earlier show left behind.
    /// </summary>
    private static void showZaprInterstitialAds(System.Action<ShowResult> callback)
    {
        interstitialPlugin.showInterstitialAd();
        if (callback != null)
        {
            zaprInterstitialCallback = callback;
        }
    }

    IEnumerator RequestZaprInterstitial()
    {
        // Waits at least one end of frame, then keeps waiting until the plugin component is
        // available, before configuring and loading.
        yield return new WaitForEndOfFrame();
        while (interstitialPlugin == null)
        {
            yield return new WaitForEndOfFrame();
        }
        interstitialPlugin.enableRuntimePermissionRequest(false);
        if (UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("Request Interstitial Ads Zapr");
        }
        interstitialPlugin.setInterstitialAdBackgroundColor("#AAFFFFFF");
        // Registering this object as status listener routes onAdAlreadyLoaded and
        // onAdRequestBlocked here.
        interstitialPlugin.setAdStatusListener(this);
        interstitialPlugin.loadInterstitialAd(zaprInterstitialId, this);

    }


    public void onInterstitialAdReady()
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("onInterstitialAdReady");
        }
        // Set here or in onAdAlreadyLoaded; cleared when the ad is shown or fails.
        isZaprInterstitialAdsReady = true;
    }

    public void onInterstitialAdShown()
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("onInterstitialAdShown");
        }
        isZaprInterstitialAdsReady = false;
    }

    public void onInterstitialAdClicked()
    {
    }

    public void onInterstitialAdClosed()
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("onInterstitialAdClosed");
        }
        // ZaprUiUtils.updateUi is called before the stored callback receives Finished and before
        // the next interstitial load starts.
        ZaprUiUtils zaprUiUtils = new ZaprUiUtils();
        zaprUiUtils.updateUi();
        if (zaprInterstitialCallback != null)
        {
            zaprInterstitialCallback(ShowResult.Finished);
        }
        StartCoroutine(RequestZaprInterstitial());
    }

    public void onInterstitialAdError(string error)
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("onInterstitialAdError");
        }
        // The reload is started before the callback hears Failed and before the ready flag is
        // cleared.
        StartCoroutine(RequestZaprInterstitial());
        if (zaprInterstitialCallback != null)
        {
            zaprInterstitialCallback(ShowResult.Failed);
        }
        isZaprInterstitialAdsReady = false;
    }



    private void initZaprRewardedAds()
    {
        // Unlike the interstitial setup, the component is added before the flags and callback are
        // reset; both finish before the request coroutine's first step.
        rewardedVideoPlugin = gameObject.AddComponent<ZaprRewardedVideoAdPlugin>();
        isZaprRewardedVideoReady = false;
        zaprRewardedAdsCallback = null;
        StartCoroutine(requestZaprRewardedAds());
    }

    IEnumerator requestZaprRewardedAds()
    {
        // Same wait pattern as RequestZaprInterstitial: at least one end of frame, then until the
        // plugin exists.
        yield return new WaitForEndOfFrame();
        while (rewardedVideoPlugin == null)
        {
            yield return new WaitForEndOfFrame();
        }
        rewardedVideoPlugin.enableRuntimePermissionRequest(false);
        if (UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("Request Rewarded Ads Zapr");
        }
        rewardedVideoPlugin.setAdStatusListener(this);
        rewardedVideoPlugin.loadVideoAd(zaprRewardedVideoAdsId, this);
    }

    private static void showZaprRewardedVideoAds(System.Action<ShowResult> callback)
    {
        // As with the interstitial, a null callback leaves the previously stored one in place.
        rewardedVideoPlugin.showVideoAd();
        if (callback != null)
        {
            zaprRewardedAdsCallback = callback;
        }

    }

    public void onRewardVideoResponseReceived(string vastXML)
    {

    }

    public void onRewardVideoReady(string vastXML)
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("onRewardVideoReady ");
        }
        // Cleared again when playback starts, on reward and on error.
        isZaprRewardedVideoReady = true;
    }

    public void onRewardVideoStarted()
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("onRewardVideoStarted ");
        }
        isZaprRewardedVideoReady = false;
    }

    public void onRewardVideoClicked()
    {
    }

    /// <summary>
    /// Only logs; completion is reported to the caller from onRewardVideoGratified, not here.
    /// </summary>
    public void onRewardVideoFinished()
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("onRewardVideoClosed ");
        }
    }

    public void onRewardVideoPlayerClosed()
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("onRewardVideoClosed ");
        }
    }

    /// <summary>
    /// The only place a Zapr rewarded success reaches the stored callback; it clears the ready flag
    /// and starts the next load before invoking it.
    /// </summary>
    public void onRewardVideoGratified(string rewardType, double rewardAmount)
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("onRewardVideoGratified ");
        }
        isZaprRewardedVideoReady = false;
        StartCoroutine(requestZaprRewardedAds());
        if (zaprRewardedAdsCallback != null)
        {
            zaprRewardedAdsCallback(ShowResult.Finished);
        }
    }

    public void onRewardVideoError(string error)
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("onRewardVideoError ");
        }
        // Flag is cleared and Failed reported before the next load is started.
        isZaprRewardedVideoReady = false;
        if (zaprRewardedAdsCallback != null)
        {
            zaprRewardedAdsCallback(ShowResult.Failed);
        }
        StartCoroutine(requestZaprRewardedAds());
    }




    private void InitZaprSDK()
    {
        // Added here and used by StartZaprSDK after at least one end of frame.
        zaprDataPlugin = gameObject.AddComponent<ZaprDataSdkPlugin>();
        StartCoroutine(StartZaprSDK());


    }

    IEnumerator StartZaprSDK()
    {
        yield return new WaitForEndOfFrame();
        while (zaprDataPlugin == null)
        {
            yield return new WaitForEndOfFrame();
        }
        zaprDataPlugin.enableRuntimePermissionRequest(false);
        if (UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("Start ZaprSDK");
        }
        // Already guaranteed non-null by the wait loop above, so startZaprService always runs once
        // the loop exits.
        if (zaprDataPlugin != null)
        {
            zaprDataPlugin.startZaprService();
        }
    }

    /// <summary>
    /// Sets the ready flag matching the reported ad unit id; an id matching neither is only logged,
    /// and if both configured ids are equal the interstitial flag wins.
    /// </summary>
    public void onAdAlreadyLoaded(string adUnitId)
    {
        if (adUnitId == zaprInterstitialId)
        {
            isZaprInterstitialAdsReady = true;
        }
        else if (adUnitId == zaprRewardedVideoAdsId)
        {
            isZaprRewardedVideoReady = true;
        }
        if (UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("onAdAlreadyLoaded " + adUnitId);
        }

    }

    /// <summary>
    /// Only logs the block duration; no retry is scheduled from here.
    /// </summary>
    public void onAdRequestBlocked(int seconds, string adUnitId)
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("onAdRequestBlocked for " + seconds + " seconds, adunitid:" + adUnitId);
        }
    }

    /// <summary>
    /// Tears down the two Zapr ad plugins on quit; the Google ad objects and the data plugin are
    /// not destroyed here.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (interstitialPlugin != null)
        {
            interstitialPlugin.destroy();
        }
        if (rewardedVideoPlugin != null)
        {
            rewardedVideoPlugin.destroy();
        }
    }


}
