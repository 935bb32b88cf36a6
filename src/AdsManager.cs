using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using System;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour {

	public static AdsManager Instance { get; set; }	//and this code to show interstitial ad
	private InterstitialAd interstitialAd;
	public bool intersitialLoaded, intersititalClosed;
	private const string interstitalAdId = "YOUR_INTERSTITIAL_AD_UNIT_ID"; 	//thes are the two ID FOR THE github project in play store
	private const string bannerADid = "YOUR_BANNER_AD_UNIT_ID";
	private AdRequest request;

	private BannerView bannerview;

	/// <summary>
	/// Singleton kept across scenes that shows a bottom banner and an interstitial, both honouring
	/// the stored consent value.
	/// </summary>
	void Awake() {
		if (Instance == null) {
			Instance = this;
		} else {
			Destroy (gameObject);
			return;
		}
			DontDestroyOnLoad (gameObject);

			interstitialAd = new InterstitialAd (interstitalAdId);

			Showbanner ();	//it is mandatory to call this function to show the bannerads,since its in the builder Class


		interstitialAd.LoadAd(request);
		
			}

	
	public  void RequestBanner ()	//so this banner request function is called over the player
	{	

		// A missing key reads as 0, so banners default to non-personalised until consent is stored
		// as 1.
		if (PlayerPrefs.GetInt("PR#1#GDPR23") == 1)
		{
			bannerview = new BannerView(bannerADid, AdSize.Banner, AdPosition.Bottom);
			request = new AdRequest.Builder().Build();
		}

		else
		{
			bannerview = new BannerView(bannerADid, AdSize.Banner, AdPosition.Bottom);
			request = new AdRequest.Builder()
				.AddExtra("npa", "1")
				.Build();
		}


		bannerview.LoadAd (request);
		bannerview.Show ();
	}



		public void Showbanner()

	{
			// Only the first call creates and loads a banner; later calls just log.
			if (bannerview == null) {
			RequestBanner();
		}

			print("the banner is Shown ");

			}


		/// <summary>
		/// The request is rebuilt on every call so it reflects the current consent value.
		/// </summary>
		public void ShowIintertitial()
	{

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
		interstitialAd.LoadAd(request);
		// Loading is asynchronous, so IsLoaded reports an ad loaded before this call, not the one
		// just requested.
		if (interstitialAd.IsLoaded())
		{
			intersitialLoaded = true;
			interstitialAd.Show();
			print("loaded and showed interstitial ");
		} else {
			print ("Not Ready Yet ");
		}

		interstitialAd.OnAdClosed -= InterstitalAd_onAdClosed;
		interstitialAd.OnAdClosed += new EventHandler<EventArgs> (InterstitalAd_onAdClosed);

	}

	void InterstitalAd_onAdClosed (object sender, EventArgs e)
	{
		print ("succes, the ad is closed now");
		intersitialLoaded = false;
		intersititalClosed = true;

	}

}
