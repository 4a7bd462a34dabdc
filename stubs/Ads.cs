// Plain stand-ins for the four ad networks that src/AdCaller.cs and src/UIController.cs call (Chartboost, Unity Ads,
// AdMob, Heyzap), not their SDKs. There is no network: each load, show or destroy logs one line.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default"), HomeScreen = new CBLocation("HomeScreen");
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location) => Debug.Log("[ad] Chartboost interstitial cached at " + location);
        public static void showInterstitial(CBLocation location) => Debug.Log("[ad] Chartboost interstitial shown at " + location);
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;
        public static void Initialize(string gameId, bool testMode) { initialized = true; Debug.Log("[ad] Unity Ads initialized"); }
        /// <summary>
        /// True as soon as Initialize has run; the real Unity Ads reports ready only once an ad has
        /// loaded.
        /// </summary>
        public static bool IsReady() => initialized;
        public static void Show() => Debug.Log("[ad] Unity ad shown");
    }
}

namespace GoogleMobileAds.Api
{
    public enum AdSize { SmartBanner }
    public enum AdPosition { Top }

    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }
        public void LoadAd(AdRequest request) => Debug.Log("[ad] AdMob banner loaded");
        public void Destroy() => Debug.Log("[ad] AdMob banner destroyed");
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        /// <summary>
        /// Loads at once; the real AdMob loads over the network, and IsLoaded stays false until the
        /// ad arrives.
        /// </summary>
        public void LoadAd(AdRequest request) { loaded = true; Debug.Log("[ad] AdMob interstitial loaded"); }
        public bool IsLoaded() => loaded;
        // Single-use: once shown it must be loaded again.
        public void Show() { loaded = false; Debug.Log("[ad] AdMob interstitial shown"); }
    }
}

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 1;
    public static void start(string publisherId, int flags) => Debug.Log("[ad] Heyzap started");
}

public static class HZVideoAd
{
    static readonly HashSet<string> fetched = new HashSet<string>();
    public static void fetch(string tag) { fetched.Add(tag); Debug.Log("[ad] Heyzap video fetched"); }
    public static bool isAvailable(string tag) => fetched.Contains(tag);
    public static void show(string tag) => Debug.Log("[ad] Heyzap video shown");
}

public static class HZInterstitialAd
{
    public static void show(string tag) => Debug.Log("[ad] Heyzap interstitial shown");
}
