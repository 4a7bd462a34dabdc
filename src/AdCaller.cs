/*
 * Shows ads from several networks in a Unity game. Start initializes each network and loads an
 * AdMob banner and interstitial. Update polls the PlayerPrefs flags "Pause" and "ShowAd" and shows
 * the AdMob interstitial when one is set, while public methods show a chosen network's ad on
 * demand.
 */
using UnityEngine;
using ChartboostSDK;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using GoogleMobileAds;

public class AdCaller : MonoBehaviour {

    private InterstitialAd interstitial;
    private BannerView bannerView;

    void Start()
    {
        Chartboost.cacheInterstitial(CBLocation.Default);
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

        HZVideoAd.fetch("default");

        // Create a smart banner at the top of the screen.
        bannerView = new BannerView("YOUR_ADMOB_BANNER_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Top);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);

        // Start must run this so interstitial is set before Update, AdmobInt or any IsLoaded call
        // reads it.
        RequestInterstitial();
        
    }

    /// <summary>
    /// Replaces the interstitial field with a new object and starts loading it; a shown AdMob
    /// interstitial is swapped out this way after every Show.
    /// </summary>
    void RequestInterstitial()
    {
        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

        // Update is called once per frame
        void Update () {

        if (PlayerPrefs.GetInt("Pause") == 1)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                RequestInterstitial();
            }
            // The flag is cleared even when nothing was loaded, so that request is dropped instead
            // of retried next frame.
            PlayerPrefs.SetInt("Pause",0);
        }

        if (PlayerPrefs.GetInt("ShowAd") == 1)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                RequestInterstitial();
            }
            PlayerPrefs.SetInt("ShowAd",0);
        }

    }

    void OnDestroy()
    {
        bannerView.Destroy();
    }

    public void HeyzapVdo()
    {
        if (HZVideoAd.isAvailable("default"))
        {
            HZVideoAd.show("default");
        }
        // This runs whether or not the Heyzap video was shown, so one call can show both.
        Chartboost.showInterstitial(CBLocation.HomeScreen);

    }

    public void HeyzapInt()
    {
        HZInterstitialAd.show("default");
    }

    public void AdmobInt()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial();
        }
    }

    public void ChartboostAd()
    {
        Chartboost.showInterstitial(CBLocation.Default);
    }

    public void UintyAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

}
