/*
 * Drives a scene through SceneTest's engine and checks each job by what it visibly changes: label
 * text, sprite names, indicator colours, ready flags, coins and the log text that Said() returns.
 * Most tests start the scene with Play or PlayAndLoad, then use Engine.Step or Engine.RunFor so
 * that time-based work finishes before the assertions run. Said() is called just before an action
 * so that the next assertion checks only the output of that action. Several tests set static
 * fields or delegates, such as currentActiveProvider, adLoaded or interClosed, to choose which
 * provider path runs and to observe its callbacks.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// One test for each job of shared/JOBS.md (3, the constants, is checked by the build).
/// </summary>
public class JobTests : SceneTest
{
    [Fact]
    public void FpsCounterShowsTheFramesPerSecondOfEachWindowWhileOn()
    {
        scene.Play();
        // A quarter second of play is expected to leave a measured rate of 60.00 in the label.
        Engine.RunFor(0.25f);
        Assert.Equal("FPS: 60.00", scene.misc.fpsLabel.text);
        // Turning isFPS off and then stepping half a second must leave the label as it was, so the
        // counter stops updating without clearing its text.
        scene.misc.isFPS = false;
        for (int i = 0; i < 5; i++)
        {
            Engine.Step(0.1f);
        }
        Assert.Equal("FPS: 60.00", scene.misc.fpsLabel.text);
    }

    [Fact]
    public void DebugLogWritesByTypeInDebugBuildsOnly()
    {
        // In the default debug build each log type gets its own prefix (none for plain, Warning:
        // or Error: for the others), and every line ends in a newline.
        MiscManager.DebugLog("plain");
        MiscManager.DebugLog("careful", eLogType.TYPE_WARNING);
        MiscManager.DebugLog("broken", eLogType.TYPE_ERROR);
        Assert.Equal("plain\nWarning: careful\nError: broken\n", Said());
        // Once isDebugBuild is false, even the error type writes nothing.
        Debug.isDebugBuild = false;
        MiscManager.DebugLog("hidden", eLogType.TYPE_ERROR);
        Assert.Equal("", Said());
    }

    [Fact]
    public void GreedyUnitsShowTheirSpritesAndAnswerRefreshesAndClicks()
    {
        scene.Play();
        Assert.Equal("txCA", scene.greedy.ClickAbleAds.sprite.name);
        Assert.Equal("txNCA", scene.greedy.NonClickAbleAds.sprite.name);
        // A refresh swaps both sprites: the clickable unit takes the campaign's name and the
        // non-clickable one takes the b variant of its start sprite.
        scene.greedy.RefreshGreedyAds();
        Assert.Equal("campaign float-3509", scene.greedy.ClickAbleAds.sprite.name);
        Assert.Equal("txNCAb", scene.greedy.NonClickAbleAds.sprite.name);
        // The output is read here so that the next assertion sees only the line that the click
        // writes.
        Said();
        // The click opens the engagement window of the campaign that the refresh loaded.
        scene.greedy.AdsClick();
        Assert.Equal("GreedyGame engagement window of float-3509 opened\n", Said());
    }

    [Fact]
    public void InMobiInitsLoadsColoursItsIndicatorsAndHidesTheGoogleBanner()
    {
        scene.Play();
        // Before any time passes, the debug text reads Inmobi Init and both indicators are red
        // because nothing has loaded yet.
        Assert.Equal("Inmobi Init", scene.inMobi._debugText.text);
        Assert.Equal(Color.red, scene.inMobi._interstitialReadyImage.color);
        Assert.Equal(Color.red, scene.inMobi._videoAdsReadyImage.color);
        // After one second all three InMobi placements report success, both wrapper ready flags
        // are set and both indicators turn green.
        Engine.RunFor(1f);
        Assert.Equal(" Banner Load Success \n InterStitial Load Success \n Rewarded Video Load Success \n", scene.inMobi._tInmobiDebug.text);
        Assert.True(FenvitixInMobiWrapper._inMobi_InterstitialAdsReady && FenvitixInMobiWrapper._inMobi_RewardedAdsReady);
        Assert.Equal(Color.green, scene.inMobi._interstitialReadyImage.color);
        Assert.Equal(Color.green, scene.inMobi._videoAdsReadyImage.color);
        // Contains is used instead of Equal because start-up writes other lines too; once the
        // InMobi banner is loaded, the Google banner is hidden and then destroyed.
        Assert.Contains("Google banner google-banner hidden\nGoogle banner google-banner destroyed\n", Said());
        scene.inMobi.DestroyBanner();
        Assert.Equal("InMobi banner YOUR_INMOBI_BANNER_PLACEMENT_ID destroyed\n", Said());
        // Showing a rewarded ad must leave the interstitial ready flag set, so the rewarded path
        // does not use up the interstitial.
        scene.inMobi.ShowRewardedAds();
        Assert.True(FenvitixInMobiWrapper._inMobi_InterstitialAdsReady);
    }

    [Fact]
    public void GoogleBannerLoadsForTheTestDeviceAndHides()
    {
        // With no InMobi banner placement, the Google banner is expected to stay on screen and
        // adLoaded must fire.
        scene.inMobi._InMobi_placementId_Banner = "";
        bool loaded = false;
        FenvitixAdsManagers.adLoaded = () => loaded = true;
        PlayAndLoad();
        Assert.True(loaded);
        Assert.Contains("Google banner google-banner on screen for test device test-device\n", Said());
        scene.ads.HideBannerAds();
        Assert.Equal("Google banner google-banner hidden\nGoogle banner google-banner destroyed\n", Said());
    }

    [Fact]
    public void ShowInterstitialFallsFromInMobiToGoogleToYouAppiToNothing()
    {
        int closed = 0;
        FenvitixAdsManagers.interClosed = () => closed++;
        PlayAndLoad();
        Said();
        // The first call uses InMobi and clears its ready flag, which sends the second call down
        // to Google.
        scene.ads.ShowInterstitial();
        Assert.StartsWith("InMobi interstitial YOUR_INMOBI_INTERSTITIAL_PLACEMENT_ID on screen", Said());
        Assert.False(FenvitixInMobiWrapper._inMobi_InterstitialAdsReady);
        scene.ads.ShowInterstitial();
        // One frame lets the Google interstitial close, fire interClosed once and be destroyed,
        // after which a Zapr interstitial request is logged.
        Engine.Step(1f / 60);
        Assert.StartsWith("Google interstitial google-interstitial on screen\nGoogle interstitial google-interstitial closed\nGoogle interstitial google-interstitial destroyed\nRequest Interstitial Ads Zapr", Said());
        Assert.Equal(1, closed);
        // With InMobi and Google used up, the third call reaches YouAppi, and the fourth finds
        // nothing ready and writes nothing.
        scene.ads.ShowInterstitial();
        Assert.Equal("YouAppi interstitial youappi-interstitial on screen\n", Said());
        scene.ads.ShowInterstitial();
        Assert.Equal("", Said());
        // One second of time reloads the InMobi interstitial, so the chain can start again from
        // the top.
        Engine.RunFor(1f);
        Assert.True(FenvitixInMobiWrapper._inMobi_InterstitialAdsReady);
    }

    [Fact]
    public void RewardedWithCallbackFallsFromYouAppiToInMobiToUnityAdsToGoogle()
    {
        ShowResult? result = null;
        PlayAndLoad();
        Said();
        // Rewarded ads try YouAppi first and InMobi second, and neither passes a result here, so
        // result is still null after two calls.
        scene.ads.ShowRewardedAds(r => result = r);
        Assert.StartsWith("YouAppi rewarded video", Said());
        scene.ads.ShowRewardedAds(r => result = r);
        Assert.StartsWith("InMobi rewarded video", Said());
        Assert.Null(result);
        // The third call reaches Unity Ads, which passes Finished to the callback.
        scene.ads.ShowRewardedAds(r => result = r);
        Assert.Equal("Unity Ads rewardedVideo on screen\n", Said());
        Assert.Equal(ShowResult.Finished, result);
        // With Unity Ads not ready and Unity as the active provider, the callback receives Failed.
        Advertisement.ready = false;
        FenvitixAdsManagers.currentActiveProvider = AdsProvider.Unity;
        scene.ads.ShowRewardedAds(r => result = r);
        Assert.Equal(ShowResult.Failed, result);
        // When Google is the active provider, the Google rewarded video is shown instead.
        FenvitixAdsManagers.currentActiveProvider = AdsProvider.GoogleMobileAds;
        scene.ads.ShowRewardedAds(r => result = r);
        Assert.StartsWith("Google rewarded video google-rewarded on screen", Said());
    }

    [Fact]
    public void ShowVideoAdsFallsFromYouAppiToInMobiToTheActiveProvider()
    {
        ShowResult? result = null;
        PlayAndLoad();
        Said();
        scene.ads.ShowVideoAds(r => result = r);
        Assert.Equal("YouAppi rewarded video youappi-rewarded on screen\n", Said());
        scene.ads.ShowVideoAds(r => result = r);
        Assert.StartsWith("InMobi rewarded video", Said());
        // Once YouAppi and InMobi are used, the active provider decides the path: with Unity a
        // video is shown and Finished is passed, while with Google the call falls to an InMobi
        // interstitial.
        FenvitixAdsManagers.currentActiveProvider = AdsProvider.Unity;
        scene.ads.ShowVideoAds(r => result = r);
        Assert.Equal("Unity Ads video on screen\n", Said());
        Assert.Equal(ShowResult.Finished, result);
        FenvitixAdsManagers.currentActiveProvider = AdsProvider.GoogleMobileAds;
        scene.ads.ShowVideoAds(r => result = r);
        Assert.StartsWith("InMobi interstitial", Said());
    }

    [Fact]
    public void ZaprStartsLoadsAnswersItsListenersAndIsDestroyedOnQuit()
    {
        PlayAndLoad();
        // The start-up output is kept in a local so that three Contains checks can run on the same
        // text.
        string started = Said();
        Assert.Contains("Zapr data service started", started);
        Assert.Contains("onInterstitialAdReady", started);
        Assert.Contains("onRewardVideoReady", started);
        Assert.True(ZaprFlag("isZaprInterstitialAdsReady") && ZaprFlag("isZaprRewardedVideoReady"));
        // The listener methods are called directly here; a closed interstitial updates the UI and
        // requests a new Zapr interstitial one frame later.
        scene.ads.onInterstitialAdClosed();
        Engine.Step(1f / 60);
        Assert.StartsWith("onInterstitialAdClosed\nZapr UI updated\nRequest Interstitial Ads Zapr\n", Said());
        // The blocked callback logs the delay in seconds and the ad unit id.
        scene.ads.onAdRequestBlocked(3, "zapr-interstitial");
        Assert.Equal("onAdRequestBlocked for 3 seconds, adunitid:zapr-interstitial\n", Said());
        // Quitting destroys both Zapr units, the interstitial first.
        Engine.Quit();
        Assert.Equal("Zapr interstitial zapr-interstitial destroyed\nZapr rewarded video zapr-rewarded destroyed\n", Said());
    }

    [Fact]
    public void NoAdsPurchaseDestroysTheGoogleBannerAndInterstitial()
    {
        scene.Play();
        Said();
        // Buying no-ads hides and destroys the Google banner and destroys the Google interstitial,
        // and a further second of play must write nothing about Google.
        scene.ads.PurchasedNoAds();
        Assert.Equal("Google banner google-banner hidden\nGoogle banner google-banner destroyed\nGoogle interstitial google-interstitial destroyed\n", Said());
        Engine.RunFor(1f);
        Assert.DoesNotContain("Google", Said());
    }

    [Fact]
    public void YouAppiLoadsShowsAndGrantsTheReward()
    {
        scene.Play();
        // Nothing is ready at Play; after one second both YouAppi units and the wrapper's rewarded
        // flag are ready.
        Assert.False(scene.youappi.IsInterstitialReady() || scene.youappi.IsVideoRewardedReady() || YouappiWrapper._youappiRewardedAdsReady);
        Engine.RunFor(1f);
        Assert.True(scene.youappi.IsInterstitialReady() && scene.youappi.IsVideoRewardedReady() && YouappiWrapper._youappiRewardedAdsReady);
        Said();
        scene.youappi.showYouAppiInterstitialAd();
        // Showing both ads clears the interstitial readiness and the wrapper's rewarded flag.
        scene.youappi.showYouAppiRewardedVideoAd();
        Assert.Equal("YouAppi interstitial youappi-interstitial on screen\nYouAppi rewarded video youappi-rewarded on screen\n", Said());
        Assert.False(scene.youappi.IsInterstitialReady() || YouappiWrapper._youappiRewardedAdsReady);
        // The 1.1 seconds cover both the reward delay and the reload, so coins land between 10 and
        // 45 and the rewarded flag is set again.
        Engine.RunFor(1.1f);
        Assert.InRange(scene.game.coins, 10, 45);
        Assert.True(YouappiWrapper._youappiRewardedAdsReady);
    }
}
