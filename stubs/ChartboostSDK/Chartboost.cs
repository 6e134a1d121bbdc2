// Stand-in for the Chartboost SDK (ChartboostSDK): no ads here. Nothing is ever cached or shown; a cache request
// reports failure (didFailToLoad...) in the next frame.
using System;
using StandIns;

namespace ChartboostSDK {
	public enum CBLocation { Default }
	public enum CBImpressionError { InternetUnavailable }
	public enum CBClickError { }

#pragma warning disable 67 // the events of an ad that never loads are never raised
	public static class Chartboost {
		public static event Action<bool> didInitialize;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadMoreApps, didFailToLoadRewardedVideo, didFailToLoadInPlay;
		public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial;
		public static event Action<CBLocation> didDismissMoreApps, didCloseMoreApps, didClickMoreApps, didCacheMoreApps, didDisplayMoreApps;
		public static event Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo, didDisplayRewardedVideo;
		public static event Action<CBLocation> didCacheInPlay, willDisplayVideo;
		public static event Action<CBLocation, CBClickError> didFailToRecordClick;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		/// <summary>
		/// The flag is ignored here. In the SDK, auto-caching fetches a new ad once one is shown,
		/// but no ad ever loads in this stub.
		/// </summary>
		public static void setAutoCacheAds(bool autoCacheAds) { }
		public static bool hasInterstitial(CBLocation location) => false;
		public static void showInterstitial(CBLocation location) { }
		public static void cacheInterstitial(CBLocation location) {
			// The failure always gives InternetUnavailable, whatever the device's connection.
			NextFrame.Run(() => didFailToLoadInterstitial?.Invoke(location, CBImpressionError.InternetUnavailable));
		}
		public static void cacheRewardedVideo(CBLocation location) {
			NextFrame.Run(() => didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.InternetUnavailable));
		}
	}
}
