using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time over the stand-ins' and singletons' static state.
public class Jobs
{
	/// <summary>
	/// Collects only what is printed after the constructor's cleanup, so output left over from
	/// earlier tests never matches.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public Jobs()
	{
		// The first call delivers answers queued by an earlier test; the second delivers any
		// answers those answers queued in turn.
		AdService.DeliverPending();
		AdService.DeliverPending();
		// The rewarded video is one shared instance, so a video loaded by an earlier test is used
		// up here. Show returns early when nothing is loaded, and the next DeliverPending delivers
		// the reward.
		RewardBasedVideoAd.Instance.Show();
		AdService.DeliverPending();
		// Consent 0 makes every request in a test non-personalised unless the test stores 1.
		PlayerPrefs.SetInt("PR#1#GDPR23", 0);
		AdManager.Instance = null;
		AdsManager.Instance = null;
		// Redirected last, so nothing the cleanup prints is captured.
		Console.SetOut(output);
	}

	string Printed => output.ToString();

	/// <summary>
	/// Counts non-overlapping occurrences: "a x a" split on "a" gives three parts, so the count is
	/// 2.
	/// </summary>
	int Count(string text) => Printed.Split(text).Length - 1;

	static T Send<T>(T script, string message) where T : MonoBehaviour
	{
		// Looks only for a non-public instance method on T. If there is none, GetMethod returns
		// null and Invoke throws, failing the test.
		typeof(T).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
		// Returning the script lets a test chain a button press onto the lifecycle call.
		return script;
	}

	[Fact]
	public void AdManagerStartUp()
	{
		AdManager first = Send(new AdManager(), "Awake");
		Assert.Contains("interstitial '' loading", Printed);
		Assert.Contains("rewarded video 'YOUR_REWARDED_VIDEO_AD_UNIT_ID' loading", Printed);
		Assert.DoesNotContain("destroyed", Printed);
		// A second instance's Awake must leave the first as Instance, print "destroyed" and start
		// no second load.
		Send(new AdManager(), "Awake");
		Assert.Same(first, AdManager.Instance);
		Assert.Contains("destroyed", Printed);
		Assert.Equal(1, Count("interstitial '' loading"));
	}

	[Fact]
	public void AdManagerInterstitial()
	{
		AdManager ads = Send(new AdManager(), "Awake");
		ads.ShowInterstitial();
		Assert.Contains("not Loaded yet", Printed);
		Assert.False(ads.InterstitialLoaded);
		AdService.DeliverPending();
		ads.ShowInterstitial();
		Assert.Contains("interstitial '' shown", Printed);
		Assert.Contains("Interstitial Loaded and Showed", Printed);
		// Two non-personalised loads means the test expects one more request after the Awake load,
		// before this point.
		Assert.Equal(2, Count("interstitial '' loading (non-personalised)"));
		Assert.True(ads.InterstitialLoaded);
		Assert.False(ads.IntersititialClosed);
		AdService.DeliverPending();
		Assert.Equal(1, Count("interstitial is closed"));
		Assert.False(ads.InterstitialLoaded);
		Assert.True(ads.IntersititialClosed);
	}

	[Fact]
	public void AdManagerRewardedVideo()
	{
		AdManager ads = Send(new AdManager(), "Awake");
		ads.ShowRewardVideo();
		AdService.DeliverPending();
		// The press before the load completed showed nothing, because Show returns early on an
		// unloaded ad.
		Assert.DoesNotContain("shown", Printed);
		ads.ShowRewardVideo();
		Assert.Contains("rewarded video 'YOUR_REWARDED_VIDEO_AD_UNIT_ID' shown", Printed);
		Assert.False(ads.Givehim);
		AdService.DeliverPending();
		Assert.True(ads.Givehim);
		Send(ads, "Update");
		Assert.Contains("player is rewarded", Printed);
		ads.ShowRewardVideo();
		Assert.Equal(2, Count("rewarded video 'YOUR_REWARDED_VIDEO_AD_UNIT_ID' shown"));
	}

	[Fact]
	public void AdsManagerStartUp()
	{
		AdsManager first = Send(new AdsManager(), "Awake");
		Assert.Contains("the banner is Shown ", Printed);
		Assert.Contains("interstitial 'YOUR_INTERSTITIAL_AD_UNIT_ID' loading", Printed);
		AdService.DeliverPending();
		Assert.Contains("banner 'YOUR_BANNER_AD_UNIT_ID' shown at Bottom", Printed);
		first.Showbanner();
		Assert.Equal(2, Count("the banner is Shown "));
		Send(new AdsManager(), "Awake");
		Assert.Same(first, AdsManager.Instance);
		Assert.Contains("destroyed", Printed);
		Assert.Equal(1, Count("banner 'YOUR_BANNER_AD_UNIT_ID' loading"));
	}

	[Fact]
	public void AdsManagerInterstitial()
	{
		AdsManager ads = Send(new AdsManager(), "Awake");
		ads.ShowIintertitial();
		Assert.Contains("Not Ready Yet ", Printed);
		Assert.False(ads.intersitialLoaded);
		AdService.DeliverPending();
		ads.ShowIintertitial();
		Assert.Contains("interstitial 'YOUR_INTERSTITIAL_AD_UNIT_ID' shown", Printed);
		Assert.Contains("loaded and showed interstitial ", Printed);
		Assert.True(ads.intersitialLoaded);
		Assert.False(ads.intersititalClosed);
		AdService.DeliverPending();
		Assert.Contains("succes, the ad is closed now", Printed);
		Assert.False(ads.intersitialLoaded);
		Assert.True(ads.intersititalClosed);
	}

	[Fact]
	public void BannerPerScene()
	{
		Banner banner = Send(new Banner(), "Start");
		Assert.Contains("interstitial 'your interstial ad id here' loading", Printed);
		Assert.DoesNotContain("shown", Printed);
		AdService.DeliverPending();
		Assert.Contains("loaded", Printed);
		Assert.Contains("banner 'YOUR_BANNER_AD_UNIT_ID' shown at Bottom", Printed);
		Send(banner, "OnDestroy");
		Assert.Contains("banner 'YOUR_BANNER_AD_UNIT_ID' destroyed", Printed);
	}

	[Fact]
	public void BannerInterstitial()
	{
		Banner banner = Send(new Banner(), "Start");
		banner.show();
		AdService.DeliverPending();
		Assert.DoesNotContain("interstitial 'your interstial ad id here' shown", Printed);
		banner.show();
		Assert.Contains("interstitial 'your interstial ad id here' shown", Printed);
	}

	[Fact]
	public void RateOpensStorePage()
	{
		new Rate().RateUs();
		Assert.Contains("opening market://details?id=com.example.game", Printed);
	}

	[Theory]
	[InlineData(0, "(non-personalised)")]
	[InlineData(1, "(personalised)")]
	public void RequestsFollowStoredConsent(int consent, string kind)
	{
		// The "(personalised)" case cannot match "(non-personalised)", because the opening bracket
		// comes before "non".
		PlayerPrefs.SetInt("PR#1#GDPR23", consent);
		Send(new AdManager(), "Awake");
		Send(new AdsManager(), "Awake").ShowIintertitial();
		Send(new Banner(), "Start");
		Assert.Contains("rewarded video 'YOUR_REWARDED_VIDEO_AD_UNIT_ID' loading " + kind, Printed);
		// The test expects one banner load from AdsManager's Awake and one from Banner's Start.
		Assert.Equal(2, Count("banner 'YOUR_BANNER_AD_UNIT_ID' loading " + kind));
		// The second request is expected from pressing ShowIintertitial before any load completed.
		Assert.Equal(2, Count("interstitial 'YOUR_INTERSTITIAL_AD_UNIT_ID' loading " + kind));
		Assert.Equal(1, Count("interstitial '' loading " + kind));
		Assert.Equal(1, Count("interstitial 'your interstial ad id here' loading " + kind));
	}
}
