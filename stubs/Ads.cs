// Stand-ins for the ad SDKs: Unity Ads (UnityEngine.Advertisements) and Google Mobile Ads (GoogleMobileAds.Api).
// No ad network here: no video is ever ready and nothing ever loads; Show answers on the next frame, after it has returned.
// Only a test's own call may set the next Show's answer.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static ShowResult next = ShowResult.Failed;

        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId) { isInitialized = true; }
        public static bool IsReady() => false;
        public static void Show() { }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            var result = next;
            next = ShowResult.Failed;
            StandIn.World.nextFrame.Add(() => showOptions.resultCallback?.Invoke(result));
        }

        /// <summary>For tests only: the answer of the next Show(placement, options); afterwards it is Failed again.</summary>
        public static void SetNextResultForTest(ShowResult result) { next = result; }
    }
}

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(), Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom, TopRight }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) { }
        public void Show() { }
        public void Hide() { }
    }

    public class InterstitialAd
    {
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { }
        public bool IsLoaded() => false;
        public void Show() { }
    }

    public class NativeExpressAdView { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public void LoadAd(AdRequest request, string adUnitId) { }
        public bool IsLoaded() => false;
        public void Show() { }
    }
}
