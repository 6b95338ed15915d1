// Stand-in for the Google Mobile Ads API: a requested ad loads at once; a shown rewarded video plays to its end at once. No network.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) { }
    }

    public class InterstitialAd
    {
        bool loaded;

        /// <summary>Stand-in only: true once a loaded ad was shown.</summary>
        public bool Shown;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            Shown = true;
            loaded = false;
        }
    }

    public class Reward : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;

        bool loaded;

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null) instance = new RewardBasedVideoAd();
                return instance;
            }
        }

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        /// <summary>Stand-in only: how many videos were played to their end.</summary>
        public int Played { get; private set; }

        /// <summary>Stand-in only: forgets the shared instance with its handlers (for tests).</summary>
        public static void Reset() { instance = null; }

        public void LoadAd(AdRequest request, string adUnitId) { loaded = true; }
        public bool IsLoaded() { return loaded; }

        /// <summary>Plays a loaded video to its end: started, then rewarded; then nothing is loaded until the next LoadAd.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Played++;
            if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
        }
    }
}
