// Stand-in for Google's AdMob SDK (GoogleMobileAds.Api): no ads here. A banner or interstitial never loads: LoadAd
// reports OnAdFailedToLoad in the next frame (unless the ad was destroyed meanwhile); IsLoaded is false.
using System;
using StandIns;

namespace GoogleMobileAds.Api {
	public enum AdSize { SmartBanner }
	public enum AdPosition { Bottom }
	public enum Gender { Male }

	public class AdRequest {
		public class Builder {
			/// <summary>
			/// Every builder method ignores its argument, and Build gives an empty request, while
			/// the SDK's builder keeps keywords, gender, birthday, child-directed tag and extras
			/// for the request.
			/// </summary>
			public Builder AddKeyword(string keyword) => this;
			public Builder SetGender(Gender gender) => this;
			public Builder SetBirthday(DateTime birthday) => this;
			public Builder TagForChildDirectedTreatment(bool tag) => this;
			public Builder AddExtra(string key, string value) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message { get; internal set; }
	}

#pragma warning disable 67 // the events of an ad that never loads are never raised
	public class BannerView {
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		bool destroyed;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd(AdRequest request) {
			NextFrame.Run(() => { if (!destroyed) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No network" }); });
		}
		public void Show() { }
		public void Hide() { }
		public void Destroy() { destroyed = true; }
	}

	public class InterstitialAd {
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		bool destroyed;

		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) {
			NextFrame.Run(() => { if (!destroyed) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No network" }); });
		}
		public bool IsLoaded() => false;
		public void Show() { }
		public void Destroy() { destroyed = true; }
	}
}
