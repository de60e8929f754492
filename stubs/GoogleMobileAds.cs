// Stand-in for the Google Mobile Ads plugin: ads load and show as StubAd describes, raising the
// plugin's events. Only the members that src/ calls.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class AdRequest
    {
        internal string testDevice;

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddTestDevice(string deviceId)
            {
                // Keeps only the last device id, where the plugin's builder collects every test
                // device added.
                request.testDevice = deviceId;
                return this;
            }

            public AdRequest Build()
            {
                return request;
            }
        }
    }

    public class GoogleAd
    {
        internal readonly StubAd ad;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        internal GoogleAd(string what, string adUnitId)
        {
            ad = new StubAd(what, adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            ad.Load(delegate
            {
                Loaded(request);
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }, () => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill for " + ad.id }));
        }

        internal virtual void Loaded(AdRequest request)
        {
        }

        public bool IsLoaded()
        {
            return ad.loaded;
        }

        /// <summary>
        /// OnAdClosed fires within Show, as soon as the ad is taken, where the plugin raises it
        /// when the user closes the ad.
        /// </summary>
        public void Show()
        {
            if (ad.Show())
            {
                ad.Say("closed");
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            ad.Destroy();
        }
    }

    /// <summary>
    /// A loaded banner is on screen at once; the test device the request names is printed with it.
    /// </summary>
    public class BannerView : GoogleAd
    {
        /// <summary>
        /// Size and position are ignored here.
        /// </summary>
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base("Google banner", adUnitId)
        {
        }

        internal override void Loaded(AdRequest request)
        {
            ad.Say("on screen for test device " + request.testDevice);
        }

        public void Hide()
        {
            ad.Say("hidden");
        }
    }

    public class InterstitialAd : GoogleAd
    {
        public InterstitialAd(string adUnitId) : base("Google interstitial", adUnitId)
        {
        }
    }

    public class RewardBasedVideoAd : GoogleAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        RewardBasedVideoAd() : base("Google rewarded video", null)
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            ad.id = adUnitId;
            LoadAd(request);
        }
    }
}
