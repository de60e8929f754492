/*
 * Checks the rules that the ad jobs depend on: the size and timing of rewards, the
 * watch-to-continue case, loads with empty ids, Zapr readiness flags, and a GreedyGame wrapper
 * that has been destroyed. It uses the same SceneTest helpers, with ZaprFlag reading a named Zapr
 * flag.
 */
using GreedyGame.Runtime;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void RewardCoinsAreMultiplesOfFiveInRangeAndArriveOnlyAfterTheDelay()
    {
        PlayAndLoad();
        for (int i = 0; i < 5; i++)
        {
            int before = scene.game.coins;
            // Each reward is checked on its own: after 0.9 s the coins are unchanged, and by 1.1 s
            // they have risen by a multiple of five that is at least 10 and below 50, so from 10
            // to 45.
            scene.ads.ShowRewardedAds();
            Engine.RunFor(0.9f);
            Assert.Equal(before, scene.game.coins);
            Engine.RunFor(0.2f);
            int coins = scene.game.coins - before;
            Assert.True(coins % 5 == 0 && coins >= 10 && coins < 50, "coins " + coins);
        }
    }

    [Fact]
    public void WatchingToContinueContinuesTheRunAndGivesNoCoins()
    {
        PlayAndLoad();
        // With IsWatchAdToContinue set, both the manager's rewarded call and a direct YouAppi show
        // clear isGameOver at once, and two seconds later the coins are still zero.
        scene.ui.IsWatchAdToContinue = true;
        scene.game.isGameOver = true;
        scene.ads.ShowRewardedAds();
        Assert.False(scene.game.isGameOver);
        scene.game.isGameOver = true;
        scene.youappi.showYouAppiRewardedVideoAd();
        Assert.False(scene.game.isGameOver);
        Engine.RunFor(2f);
        Assert.Equal(0, scene.game.coins);
    }

    [Fact]
    public void AnEmptyAdUnitIdFailsTheLoad()
    {
        // Empty ids for the InMobi banner, the InMobi interstitial and the Google banner make
        // adFailed fire; the interstitial indicator stays red while the video indicator, whose
        // placement is left as it was, turns green.
        scene.inMobi._InMobi_placementId_Banner = "";
        scene.inMobi._InMobi_placementId_Interstitial = "";
        scene.ads.bannerAdUnitID = "";
        bool failed = false;
        FenvitixAdsManagers.adFailed = () => failed = true;
        PlayAndLoad();
        Assert.True(failed);
        Assert.Equal(Color.red, scene.inMobi._interstitialReadyImage.color);
        Assert.Equal(Color.green, scene.inMobi._videoAdsReadyImage.color);
    }

    [Fact]
    public void ZaprFlagsFollowAlreadyLoadedForTheirOwnUnitAndClearOnErrorsThatRequestAgain()
    {
        scene.Play();
        // Each already-loaded callback sets only the flag of the unit whose id it names.
        scene.ads.onAdAlreadyLoaded("zapr-rewarded");
        Assert.True(ZaprFlag("isZaprRewardedVideoReady"));
        Assert.False(ZaprFlag("isZaprInterstitialAdsReady"));
        scene.ads.onAdAlreadyLoaded("zapr-interstitial");
        Assert.True(ZaprFlag("isZaprInterstitialAdsReady"));
        Said();
        // Both errors clear their flags, and one frame later both units are requested again.
        scene.ads.onInterstitialAdError("no fill");
        scene.ads.onRewardVideoError("no fill");
        Assert.False(ZaprFlag("isZaprInterstitialAdsReady") || ZaprFlag("isZaprRewardedVideoReady"));
        Engine.Step(1f / 60);
        string again = Said();
        Assert.Contains("Request Interstitial Ads Zapr", again);
        Assert.Contains("Request Rewarded Ads Zapr", again);
    }

    [Fact]
    public void ADestroyedGreedyWrapperGetsNoCallbackAfterARefresh()
    {
        scene.Play();
        // After the wrapper is destroyed, a refresh must not reach it, so the non-clickable sprite
        // keeps its start name txNCA.
        Object.Destroy(scene.greedy);
        GreedyGameAgent.Instance.startEventRefresh();
        Assert.Equal("txNCA", scene.greedy.NonClickAbleAds.sprite.name);
    }
}
