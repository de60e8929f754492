/*
 * Builds the game's objects the way a loaded Unity scene presents them: each is created inactive,
 * its components get their Inspector-style fields and references, and only Play turns them on, so
 * every Awake finds its settings already in place. The ads object carries both FenvitixAdsManagers
 * and AdManager; the wrappers write to Texts and Images on objects of their own, which ToString
 * reads back as the report Program prints at the end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DranoVel;

/// <summary>
/// The scene the game's scripts live in, as Unity would load it: its objects are built inactive so
/// that their fields can be set first, as the Inspector's are, then Play activates them.
/// </summary>
public class Scene
{
    public FenvitixAdsManagers ads;
    public AdManager adManager;
    public FenvitixInMobiWrapper inMobi;
    public YouappiWrapper youappi;
    public FenvitixGreedyWrapper greedy;
    public MiscManager misc;
    public GameManager game;
    public UIManager ui;
    /// <summary>
    /// Every object made by NewObject, in creation order; Play activates them in this order, so
    /// Awakes run in it too, and on the ads object FenvitixAdsManagers wakes and is enabled before
    /// AdManager.Instance is set.
    /// </summary>
    readonly List<GameObject> objects = new List<GameObject>();

    public Scene()
    {
        // Turned on so that log lines guarded by isDebugBuild, such as GameManager's, are printed.
        Debug.isDebugBuild = true;
        GameObject adsObject = NewObject("Ads");
        ads = adsObject.AddComponent<FenvitixAdsManagers>();
        // Non-empty ids, so the stub SDKs' loads succeed; an empty id makes a load fail.
        ads.bannerAdUnitID = "google-banner";
        ads.interstitialAdUnitId = "google-interstitial";
        ads.rewardedVideoAdUnitID = "google-rewarded";
        ads.testDeviceID = "test-device";
        ads.zaprInterstitialId = "zapr-interstitial";
        ads.zaprRewardedVideoAdsId = "zapr-rewarded";
        adManager = adsObject.AddComponent<AdManager>();
        adManager.minRewardedCoins = 10;
        adManager.maxRewardedCoins = 50;
        // With 10 and 50, a YouAppi reward is 10 to 45 coins in steps of five, added one second of
        // game time after the video ends.
        adManager.rewardDelay = 1f;

        inMobi = NewObject("InMobi").AddComponent<FenvitixInMobiWrapper>();
        inMobi._debugText = NewObject("DebugText").AddComponent<Text>();
        inMobi._tInmobiDebug = NewObject("InmobiDebugText").AddComponent<Text>();
        inMobi._interstitialReadyImage = NewObject("InterstitialReady").AddComponent<Image>();
        inMobi._videoAdsReadyImage = NewObject("VideoAdsReady").AddComponent<Image>();

        youappi = NewObject("YouAppi").AddComponent<YouappiWrapper>();
        youappi.youappiInterstitialId = "youappi-interstitial";
        youappi.youappiInterstitialVideoId = "youappi-interstitial-video";
        youappi.youappiRewardedVideoId = "youappi-rewarded";

        greedy = NewObject("Greedy").AddComponent<FenvitixGreedyWrapper>();
        greedy.ClickAbleAds = NewObject("ClickAbleAds").AddComponent<Image>();
        greedy.NonClickAbleAds = NewObject("NonClickAbleAds").AddComponent<Image>();
        // The 64 by 64 size is copied to the campaign textures the GreedyGame stub hands back on a
        // refresh.
        greedy.txCA = new Texture2D(64, 64) { name = "txCA" };
        greedy.txNCA = new Texture2D(64, 64) { name = "txNCA" };
        greedy.txNCAb = new Texture2D(64, 64) { name = "txNCAb" };

        misc = NewObject("Misc").AddComponent<MiscManager>();
        misc.fpsLabel = NewObject("FpsLabel").AddComponent<Text>();
        misc.isFPS = true;

        game = NewObject("Game").AddComponent<GameManager>();
        ui = NewObject("UI").AddComponent<UIManager>();
    }

    GameObject NewObject(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        objects.Add(go);
        return go;
    }

    /// <summary>
    /// Activates every object and runs one frame, so that every Start has run, as in Unity.
    /// </summary>
    public void Play()
    {
        foreach (GameObject go in objects)
        {
            go.SetActive(true);
        }
        Engine.Step(1f / 60);
    }

    public override string ToString()
    {
        // Texts and sprites stay null until a wrapper writes them; the null-conditional operators
        // and string concatenation turn that into an empty entry.
        return "DebugText: " + inMobi._debugText.text + "\nInmobiDebugText:" + inMobi._tInmobiDebug.text?.TrimEnd()
            + "\nFPS label: " + misc.fpsLabel.text
            + "\nInterstitial indicator: " + inMobi._interstitialReadyImage.color + "\nRewarded indicator: " + inMobi._videoAdsReadyImage.color
            + "\nGreedy clickable: " + greedy.ClickAbleAds.sprite?.name + "\nGreedy non-clickable: " + greedy.NonClickAbleAds.sprite?.name
            + "\nCoins: " + game.coins + "\nRun over: " + game.isGameOver;
    }
}
