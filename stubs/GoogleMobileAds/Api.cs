// Stand-in for Google's mobile ads SDK: no ad is fetched or shown. A banner logs its state. The
// rewarded video is loaded by LoadAd, and Show plays it to its end: OnAdRewarded, then OnAdClosed.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show() => UnityEngine.Debug.Log("Banner " + adUnitId + " shown");
        public void Hide() => UnityEngine.Debug.Log("Banner " + adUnitId + " hidden");
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        bool loaded;

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public static RewardBasedVideoAd Instance => instance = instance ?? new RewardBasedVideoAd();

        /// <summary>A fresh stand-in, for a fresh world.</summary>
        public static void Reset()
        {
            instance = null;
        }

        public void LoadAd(AdRequest request, string adUnitId) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            UnityEngine.Debug.Log("Rewarded video played");
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 500 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
