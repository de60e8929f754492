/*
 * Drives the scene from the command line: after Play, each argument names one action on the
 * scene's managers, and 0.1 s of game time then passes so that delayed SDK answers and reward
 * coroutines can fire before the next word. When all words are done, the scene's visible state is
 * printed.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays Unity's part: builds the scene, runs frames and presses the buttons named on the command line.
/// </summary>
public static class Program
{
    const string Words = "wait, interstitial, rewarded, reward, video, gameover, greedy-click, greedy-refresh, noads, provider=Unity|GoogleMobileAds|YouAppi, quit";

    public static void Main(string[] args)
    {
        Scene scene = new Scene();
        scene.Play();
        foreach (string word in args)
        {
            Console.WriteLine("> " + word);
            switch (word)
            {
                case "wait":
                    // Sixty frames of 1/60 s, enough for any pending half-second stub load to
                    // answer.
                    Engine.RunFor(1f);
                    break;
                case "interstitial":
                    scene.ads.ShowInterstitial();
                    break;
                case "rewarded":
                    scene.ads.ShowRewardedAds();
                    break;
                case "reward":
                    scene.ads.ShowRewardedAds(result => Console.WriteLine("Reward result: " + result));
                    break;
                case "video":
                    scene.ads.ShowVideoAds(result => Console.WriteLine("Video result: " + result));
                    break;
                case "gameover":
                    // Both flags are set so that a rewarded ad watched next continues the run
                    // instead of paying coins.
                    scene.game.isGameOver = true;
                    scene.ui.IsWatchAdToContinue = true;
                    break;
                case "greedy-click":
                    scene.greedy.AdsClick();
                    break;
                case "greedy-refresh":
                    scene.greedy.RefreshGreedyAds();
                    break;
                case "noads":
                    scene.ads.PurchasedNoAds();
                    break;
                case "quit":
                    Engine.Quit();
                    break;
                default:
                    // Substring(9) drops "provider="; the rest must match an AdsProvider name case
                    // for case, so "provider=unity" prints the word list instead.
                    if (word.StartsWith("provider=") && Enum.TryParse(word.Substring(9), out AdsProvider provider))
                    {
                        FenvitixAdsManagers.currentActiveProvider = provider;
                    }
                    else
                    {
                        Console.WriteLine("Words: " + Words);
                    }
                    break;
            }
            // Six frames after every word, unknown ones included.
            Engine.RunFor(0.1f);
        }
        Console.WriteLine(scene);
    }
}
