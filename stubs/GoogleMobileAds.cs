// Stand-in for the Google Mobile Ads service: only the members that src/ calls. Like the service
// it answers later: loads complete, and the player's answers come, when the host calls
// AdService.DeliverPending(), once a frame. Every ad unit id is accepted.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public static class AdService
	{
		static List<Action> pending = new List<Action>();

		internal static void Later(Action answer) { pending.Add(answer); }

		public static void DeliverPending()
		{
			List<Action> due = pending;
			pending = new List<Action>();
			due.ForEach(answer => answer());
		}

		internal static void Log(string kind, string adUnitId, string what, AdRequest request)
		{
			string npa;
			request.extras.TryGetValue("npa", out npa);
			Console.WriteLine("ads: " + kind + " '" + adUnitId + "' " + what + (npa == "1" ? " (non-personalised)" : " (personalised)"));
		}
	}

	public class AdRequest
	{
		internal readonly Dictionary<string, string> extras = new Dictionary<string, string>();

		public class Builder
		{
			readonly AdRequest request = new AdRequest();

			public Builder AddExtra(string key, string value)
			{
				request.extras[key] = value;
				return this;
			}

			public AdRequest Build() { return request; }
		}
	}

	public enum AdSize { Banner }

	public enum AdPosition { Bottom }

	public class Reward : EventArgs { }

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition position;
		AdRequest loaded;
		bool shown;
		public event EventHandler<EventArgs> OnAdLoaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			AdService.Log("banner", adUnitId, "loading", request);
			AdService.Later(() => {
				loaded = request;
				Appear();
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		// A banner asked to show appears once it has loaded.
		public void Show()
		{
			shown = true;
			Appear();
		}

		// The banner leaves the screen for good.
		public void Destroy()
		{
			shown = false;
			OnAdLoaded = null;
			Console.WriteLine("ads: banner '" + adUnitId + "' destroyed");
		}

		void Appear()
		{
			if (shown && loaded != null)
				AdService.Log("banner", adUnitId, "shown at " + position, loaded);
		}
	}

	// What an interstitial and a rewarded video share: a shown ad is used up, and the player's
	// answer comes at the next frame.
	public class FullScreenAd
	{
		internal string kind, adUnitId;
		AdRequest loaded;

		internal void Load(AdRequest request)
		{
			AdService.Log(kind, adUnitId, "loading", request);
			AdService.Later(() => loaded = request);
		}

		public bool IsLoaded() { return loaded != null; }

		internal void Show(Action answer)
		{
			if (loaded == null) return;
			AdService.Log(kind, adUnitId, "shown", loaded);
			loaded = null;
			AdService.Later(answer);
		}
	}

	public class InterstitialAd : FullScreenAd
	{
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId)
		{
			kind = "interstitial";
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) { Load(request); }

		// The player closes the ad.
		public void Show() { Show(() => OnAdClosed?.Invoke(this, EventArgs.Empty)); }
	}

	public class RewardBasedVideoAd : FullScreenAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd { kind = "rewarded video" };
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			this.adUnitId = adUnitId;
			Load(request);
		}

		// The player watches the video to the end and is rewarded.
		public void Show() { Show(() => OnAdRewarded?.Invoke(this, new Reward())); }
	}
}

namespace GoogleMobileAds.Common { }
