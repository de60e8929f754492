// Stand-in for the InMobi plugin: ads load and show as StubAd describes, raising the plugin's events.
// Only the members that src/ calls; the click events are never raised, as nobody clicks here.
using System;

namespace InMobiAds.Api
{
    public class InMobiPlugin
    {
        /// <summary>
        /// Only prints here, where the plugin starts the SDK for the account.
        /// </summary>
        public InMobiPlugin(string accountId)
        {
            Console.WriteLine("InMobi started for account " + accountId);
        }
    }

    public class AdLoadFailedEventArgs : EventArgs
    {
        public string Error;
    }

    public class AdInteractionEventArgs : EventArgs
    {
    }

    public class AdRewardActionCompletedEventArgs : EventArgs
    {
    }

    public class InMobiAd
    {
        internal readonly StubAd ad;

        public event EventHandler OnAdLoadSucceeded;
        public event EventHandler<AdLoadFailedEventArgs> OnAdLoadFailed;
        public event EventHandler OnAdReceived;
        public event EventHandler OnAdWillDisplay;
        public event EventHandler OnAdDisplayed;
        public event EventHandler OnAdDisplayFailed;
        public event EventHandler OnAdDismissed;
        public event EventHandler<AdInteractionEventArgs> OnAdInteraction;
        public event EventHandler OnUserLeftApplication;

        internal InMobiAd(string what, string placementId)
        {
            ad = new StubAd(what, placementId);
        }

        public void LoadAd()
        {
            ad.Load(delegate
            {
                OnAdReceived?.Invoke(this, EventArgs.Empty);
                OnAdLoadSucceeded?.Invoke(this, EventArgs.Empty);
            }, () => OnAdLoadFailed?.Invoke(this, new AdLoadFailedEventArgs { Error = "No fill for " + ad.id }));
        }

        public bool isReady()
        {
            return ad.loaded;
        }

        /// <summary>
        /// Every display event, the reward and the dismissal fire within this call, where the
        /// plugin raises them as the user watches and closes the ad.
        /// </summary>
        public void Show()
        {
            OnAdWillDisplay?.Invoke(this, EventArgs.Empty);
            if (!ad.Show())
            {
                OnAdDisplayFailed?.Invoke(this, EventArgs.Empty);
                return;
            }
            OnAdDisplayed?.Invoke(this, EventArgs.Empty);
            Completed();
            ad.Say("dismissed");
            OnAdDismissed?.Invoke(this, EventArgs.Empty);
        }

        internal virtual void Completed()
        {
        }
    }

    /// <summary>
    /// A loaded banner is on screen at once.
    /// </summary>
    public class BannerAd : InMobiAd
    {
        public BannerAd(string placementId, int width, int height, int refreshInterval) : base("InMobi banner", placementId)
        {
            OnAdLoadSucceeded += (sender, args) => ad.Say("on screen");
        }

        public void DestroyAd()
        {
            ad.Destroy();
        }
    }

    public class InterstitialAd : InMobiAd
    {
        public InterstitialAd(string placementId) : base("InMobi interstitial", placementId)
        {
        }
    }

    public class RewardedVideoAd : InMobiAd
    {
        public event EventHandler<AdRewardActionCompletedEventArgs> OnAdRewardActionCompleted;

        public RewardedVideoAd(string placementId) : base("InMobi rewarded video", placementId)
        {
        }

        internal override void Completed()
        {
            OnAdRewardActionCompleted?.Invoke(this, new AdRewardActionCompletedEventArgs());
        }
    }
}
