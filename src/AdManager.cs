/*
 * Keeps one ad object alive across scenes; it loads an interstitial and a rewarded video in Awake
 * and shows them on request. Each request adds the npa extra set to 1 unless the stored preference
 * equals 1. Showing either ad starts a new load at once, so a later call can find one ready. The
 * interstitial also reloads when it closes, and public flags record its state and any granted
 * reward for other scripts to read.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using System;

public class AdManager : MonoBehaviour { 

	public static AdManager Instance { get; set; }
		//this was to code to show ad 
	public bool InterstitialLoaded, IntersititialClosed, Givehim;
	private const string InterstitialAdId = "";
	//ID for SuperJungleRun
	private const string RewardVideoAdId = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

	private InterstitialAd interstitialAd;


	private RewardBasedVideoAd rewardBasedVideo;

	private AdRequest request;
	private AdRequest rewardRequest;


	 // Use this for initialization
	 void Awake ()
	{
		// Only the first instance registers itself; any later copy destroys its own object and
		// returns before loading ads or subscribing.
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad(gameObject);

        interstitialAd = new InterstitialAd(InterstitialAdId);

			// PlayerPrefs.GetInt returns 0 for a missing key, so requests carry npa=1 until the
			// preference is stored as 1.
			request = PlayerPrefs.GetInt("PR#1#GDPR23") == 1 ? new AdRequest.Builder().Build() : new AdRequest.Builder().AddExtra("npa", "1").Build();

		interstitialAd.LoadAd(request);

		rewardBasedVideo = RewardBasedVideoAd.Instance;

		if (PlayerPrefs.GetInt("PR#1#GDPR23") == 1)
		{
			rewardRequest = new AdRequest.Builder().Build();
		}
		else
		{
			rewardRequest = new AdRequest.Builder()
				.AddExtra("npa", "1")
				.Build();
		}

		rewardBasedVideo.LoadAd(rewardRequest, RewardVideoAdId);

		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
	}
	void Update()
	{
		if (Givehim) {
			print ("player is rewarded");
		}
	}
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{

		Givehim = true;
	}
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
	}

	public void ShowRewardVideo ()
	{
		if (rewardBasedVideo.IsLoaded ()) {
			rewardBasedVideo.Show ();
			rewardBasedVideo.LoadAd(rewardRequest, RewardVideoAdId);
		}
	}

	public void ShowInterstitial()
	{
		if (interstitialAd.IsLoaded())
		{
			InterstitialLoaded = true;
			interstitialAd.Show();
			print ("Interstitial Loaded and Showed");

				request = PlayerPrefs.GetInt("PR#1#GDPR23") == 1 ? new AdRequest.Builder().Build() : new AdRequest.Builder().AddExtra("npa", "1").Build();

			interstitialAd.LoadAd(request);

		} else {
			print ("not Loaded yet");
		}
		
		// Removing before adding keeps a single close handler however many times this runs.
		interstitialAd.OnAdClosed -= Interstitial_onAdClosed;
		interstitialAd.OnAdClosed += new EventHandler<EventArgs> (Interstitial_onAdClosed);

	}

	private void Interstitial_onAdClosed (object sender, EventArgs e)
	{
		interstitialAd.LoadAd(request);
		print ("interstitial is closed");
		InterstitialLoaded = false;
		IntersititialClosed = true;

    }

    
}
