/*
 * On Start, requests a bottom banner and an interstitial, each with the npa extra set to 1 unless
 * the stored preference equals 1. The banner is shown only when its load event fires, and it is
 * destroyed along with this object. The interstitial is shown through show() only once it has
 * loaded.
 */
using UnityEngine;
using GoogleMobileAds.Common;
using GoogleMobileAds.Api;
using System;
using UnityEngine.UI;

public class Banner : MonoBehaviour
{

    #region admob
    BannerView bannerView;
    AdRequest request;
    #endregion
    InterstitialAd interstitial;
    void Start()
    {




        RequestBanner();
        RequestInterstitial();
    }


    public void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        // Create a 320x50 banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        if (PlayerPrefs.GetInt("PR#1#GDPR23") == 1)
        {
            request = new AdRequest.Builder().Build();
        }
        else
        {
            request = new AdRequest.Builder()
                .AddExtra("npa", "1")
                .Build();
        }


        // Load a banner ad.

        bannerView.LoadAd(request);
        // Show runs from this load handler rather than right after LoadAd.
        bannerView.OnAdLoaded += (HandleOnAdLoaded);
    }

    private void HandleOnAdLoaded(object a , EventArgs args)
    {
        print("loaded");
        bannerView.Show();
    }

    void OnDestroy()
    {
        bannerView.Destroy();
    }

    public void RequestInterstitial()
    {
        string adUnitId = "your interstial ad id here";
        // Create an interstitial.
        interstitial = new InterstitialAd(adUnitId);

        // Load an interstitial ad.
        AdRequest request = PlayerPrefs.GetInt("PR#1#GDPR23") == 1 ? new AdRequest.Builder().Build() : new AdRequest.Builder().AddExtra("npa", "1").Build();
        interstitial.LoadAd(request);

    }

    /// <summary>
    /// Does nothing when no interstitial has loaded, and loads no replacement after showing.
    /// </summary>
    public void show()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

}
