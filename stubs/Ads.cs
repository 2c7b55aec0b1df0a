// Stand-ins for the ad SDKs (Unity Ads, Chartboost, AdMob), which can't be had here. No ad is fetched or
// drawn: caching succeeds and raises the SDK's cached event, showing uses the ad up (Unity Ads, precaching,
// has the next one ready), and a rewarded video that is shown completes unless skipped. With noFill set by
// the host nothing loads or is ready.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		// noFill: nothing to show; skip: the player skips the video shown.
		public static bool noFill, skip;
		public static bool allowPrecache;
		static bool cached;
		public static bool isSupported { get { return true; } }
		public static void Initialize(string appId, bool testMode) { cached = true; }
		public static bool isReady(string zone = null) { return cached && !noFill; }
		/// <summary>
		/// Unity Ads calls resultCallback once the video closes; this stub calls it at once, inside
		/// Show, and draws nothing.
		/// </summary>
		public static void Show(string zone, ShowOptions options) {
			bool ready = isReady(zone);
			cached = allowPrecache;
			Debug.Log("[unity ads] rewarded video " + (ready ? "shown" : "not available"));
			options.resultCallback(!ready ? ShowResult.Failed : skip ? ShowResult.Skipped : ShowResult.Finished);
		}
	}
}

namespace ChartboostSDK {

	public enum CBImpressionError { Internal, NoAdFound }

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public static class Chartboost {
		public static bool noFill;
		public static int interstitialsShown;
		static bool interstitial, rewardedVideo;

		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;

		public static void cacheInterstitial(CBLocation location) {
			interstitial = !noFill;
			if (noFill) didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
			else didCacheInterstitial?.Invoke(location);
		}
		public static bool hasInterstitial(CBLocation location) { return interstitial && !noFill; }
		public static void showInterstitial(CBLocation location) {
			if (!hasInterstitial(location)) return;
			interstitial = false;
			interstitialsShown++;
			Debug.Log("[chartboost] interstitial shown");
		}

		public static void cacheRewardedVideo(CBLocation location) {
			rewardedVideo = !noFill;
			if (noFill) didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
			else didCacheRewardedVideo?.Invoke(location);
		}
		public static bool hasRewardedVideo(CBLocation location) { return rewardedVideo && !noFill; }
		public static void showRewardedVideo(CBLocation location) {
			if (!hasRewardedVideo(location)) return;
			rewardedVideo = false;
			Debug.Log("[chartboost] rewarded video shown");
			// Chartboost reports completion after the video plays, then raises
			// didCloseRewardedVideo; this stub completes at once with a reward of 1 and never
			// raises the close event.
			didCompleteRewardedVideo?.Invoke(location, 1);
		}

		public static void showMoreApps(CBLocation location) { Debug.Log("[chartboost] more apps shown"); }
	}
}

namespace GoogleMobileAds.Api {

	public enum AdPosition { Top, Bottom }

	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public class AdRequest {
		public class Builder {
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView {
		public static bool noFill;
		public bool isShown;
		public bool destroyed;
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public BannerView(string adUnitId, AdSize size, AdPosition position) { }
		// A loaded banner is shown, as AdMob's is.
		public void LoadAd(AdRequest request) {
			isShown = !noFill;
			// AdMob raises AdLoaded or AdFailedToLoad after a network load; this stub raises one
			// inside LoadAd.
			if (noFill) AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
			else AdLoaded?.Invoke(this, EventArgs.Empty);
		}
		public void Show() { isShown = true; }
		public void Hide() { isShown = false; }
		public void Destroy() { destroyed = true; }
	}
}
