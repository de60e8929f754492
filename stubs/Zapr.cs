// Stand-in for the Zapr plugins: the data service, and interstitial and rewarded ads that load and
// show as StubAd describes, answering their listeners. A load of an ad already loaded answers
// onAdAlreadyLoaded; a load while one is still on its way is blocked until that one answers.
// Only the members that src/ calls.
using System;
using UnityEngine;

public interface IZaprInterstitialAdListener
{
    void onInterstitialAdReady();
    void onInterstitialAdShown();
    void onInterstitialAdClosed();
    void onInterstitialAdError(string error);
}

public interface IZaprRewardedVideoAdListener
{
    void onRewardVideoReady(string vastXML);
    void onRewardVideoStarted();
    void onRewardVideoFinished();
    void onRewardVideoGratified(string rewardType, double rewardAmount);
    void onRewardVideoPlayerClosed();
    void onRewardVideoError(string error);
}

public interface IZaprAdStatusListener
{
    void onAdAlreadyLoaded(string adUnitId);
    void onAdRequestBlocked(int seconds, string adUnitId);
}

public class ZaprUiUtils
{
    public void updateUi()
    {
        Console.WriteLine("Zapr UI updated");
    }
}

public class ZaprDataSdkPlugin : MonoBehaviour
{
    public void enableRuntimePermissionRequest(bool enable)
    {
    }

    public void startZaprService()
    {
        Console.WriteLine("Zapr data service started");
    }
}

public class ZaprAdPlugin : MonoBehaviour
{
    internal StubAd ad;
    IZaprAdStatusListener statusListener;

    public void enableRuntimePermissionRequest(bool enable)
    {
    }

    public void setAdStatusListener(IZaprAdStatusListener listener)
    {
        statusListener = listener;
    }

    internal void Load(string what, string adUnitId, Action succeeded, Action<string> failed)
    {
        if (ad != null && ad.id == adUnitId && ad.loaded)
        {
            statusListener?.onAdAlreadyLoaded(adUnitId);
        }
        else if (ad != null && Time.time < ad.answersAt)
        {
            statusListener?.onAdRequestBlocked((int)Math.Ceiling(ad.answersAt - Time.time), adUnitId);
        }
        else
        {
            ad = new StubAd(what, adUnitId);
            ad.Load(succeeded, () => failed("No fill for " + adUnitId));
        }
    }

    public void destroy()
    {
        ad?.Destroy();
    }
}

public class ZaprInterstitialAdPlugin : ZaprAdPlugin
{
    IZaprInterstitialAdListener listener;

    public void setInterstitialAdBackgroundColor(string argb)
    {
    }

    public void loadInterstitialAd(string adUnitId, IZaprInterstitialAdListener listener)
    {
        this.listener = listener;
        Load("Zapr interstitial", adUnitId, listener.onInterstitialAdReady, listener.onInterstitialAdError);
    }

    /// <summary>
    /// Shown and closed fire together within this call, where the plugin raises closed when the
    /// user dismisses the ad.
    /// </summary>
    public void showInterstitialAd()
    {
        if (ad != null && ad.Show())
        {
            listener.onInterstitialAdShown();
            listener.onInterstitialAdClosed();
        }
    }
}

public class ZaprRewardedVideoAdPlugin : ZaprAdPlugin
{
    IZaprRewardedVideoAdListener listener;

    public void loadVideoAd(string adUnitId, IZaprRewardedVideoAdListener listener)
    {
        this.listener = listener;
        Load("Zapr rewarded video", adUnitId, () => listener.onRewardVideoReady("<VAST/>"), listener.onRewardVideoError);
    }

    /// <summary>
    /// Started, finished, gratified with a fixed reward of 1 "coins", and closed all fire within
    /// this call, where the plugin reports them as the video plays.
    /// </summary>
    public void showVideoAd()
    {
        if (ad != null && ad.Show())
        {
            listener.onRewardVideoStarted();
            listener.onRewardVideoFinished();
            listener.onRewardVideoGratified("coins", 1);
            listener.onRewardVideoPlayerClosed();
        }
    }
}
