// Stand-in for the Google Mobile Ads plugin (an ad service): there is no ad network. An ad loads at
// once; Show writes a line that the ad showed and unloads it. Also the plain event argument types
// that the plugin files in src/ name.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class MobileAds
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

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            Debug.Log("Interstitial ad shown (" + adUnitId + ")");
            loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        string loadedUnitId;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public void LoadAd(AdRequest request, string adUnitId) => loadedUnitId = adUnitId;
        public bool IsLoaded() => loadedUnitId != null;

        public void Show()
        {
            Debug.Log("Rewarded video ad shown (" + loadedUnitId + ")");
            loadedUnitId = null;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
