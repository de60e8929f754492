/*
 * Test base whose constructor resets the engine, the static ad flags and callbacks, and captures
 * the console, so each test starts fresh; parallelization is off because these statics and
 * Console.Out are shared.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene at time zero, with the console captured.
/// </summary>
public abstract class SceneTest
{
    readonly StringWriter output = new StringWriter();
    protected readonly Scene scene;

    protected SceneTest()
    {
        Engine.Reset();
        FenvitixInMobiWrapper._inMobi_InterstitialAdsReady = false;
        FenvitixInMobiWrapper._inMobi_RewardedAdsReady = false;
        FenvitixAdsManagers.currentActiveProvider = AdsProvider.YouAppi;
        FenvitixAdsManagers.adLoaded = null;
        FenvitixAdsManagers.adFailed = null;
        FenvitixAdsManagers.interClosed = null;
        Console.SetOut(output);
        scene = new Scene();
    }

    protected void PlayAndLoad()
    {
        scene.Play();
        // One second of game time outlasts the half-second answer of a StubAd load.
        Engine.RunFor(1f);
    }

    /// <summary>
    /// The console since the last call.
    /// </summary>
    protected string Said()
    {
        string said = output.ToString();
        // Clearing makes the next call return only newer output.
        output.GetStringBuilder().Clear();
        return said;
    }

    protected static bool ZaprFlag(string name)
    {
        // A wrong name makes GetField return null and this line throw.
        return (bool)typeof(FenvitixAdsManagers).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }
}
