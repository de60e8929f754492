// Shared by the ad SDK stand-ins in this folder (Google Mobile Ads, InMobi, Zapr, YouAppi); no real
// SDK. A load answers after half a second of game time, as a network would: success for a non-empty
// ad unit id, failure for an empty one. A show takes the loaded ad and prints that it is on screen.
// A destroyed ad answers nothing.
using System;
using UnityEngine;

internal class StubAd
{
    readonly string what;
    internal string id;
    internal bool loaded;
    internal bool destroyed;
    internal float answersAt = -1;

    internal StubAd(string what, string id)
    {
        this.what = what;
        this.id = id;
    }

    internal void Load(Action succeeded, Action failed)
    {
        answersAt = Time.time + 0.5f;
        Engine.After(0.5f, delegate
        {
            if (!destroyed)
            {
                loaded = !string.IsNullOrEmpty(id);
                (loaded ? succeeded : failed)?.Invoke();
            }
        });
    }

    internal bool Show()
    {
        if (!loaded || destroyed)
        {
            return false;
        }
        loaded = false;
        Say("on screen");
        return true;
    }

    internal void Destroy()
    {
        Say("destroyed");
        destroyed = true;
        loaded = false;
    }

    internal void Say(string state)
    {
        if (!destroyed)
        {
            Console.WriteLine(what + " " + id + " " + state);
        }
    }
}
