// Stand-in for Facebook's Audience Network SDK (AudienceNetwork): no ads here. A banner (AdView) or interstitial
// never loads: LoadAd calls its ...DidFailWithError delegate in the next frame (unless disposed meanwhile).
using System;
using StandIns;
using UnityEngine;

namespace AudienceNetwork {
	public enum AdSize { BANNER_HEIGHT_50 }

	public class AdView {
		public Action AdViewDidLoad, AdViewWillLogImpression, AdViewDidClick;
		public Action<string> AdViewDidFailWithError;
		bool disposed;

		public AdView(string placementId, AdSize size) { }
		public void Register(GameObject gameObject) { }
		public void LoadAd() { NextFrame.Run(() => { if (!disposed) AdViewDidFailWithError?.Invoke("No network"); }); }
		public void Show(double y) { }
		public void Dispose() { disposed = true; }
	}

	public class InterstitialAd {
		public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick;
		public Action<string> InterstitialAdDidFailWithError;
		bool disposed;

		public InterstitialAd(string placementId) { }
		public void Register(GameObject gameObject) { }
		public void LoadAd() { NextFrame.Run(() => { if (!disposed) InterstitialAdDidFailWithError?.Invoke("No network"); }); }
		public void Show() { }
		public void Dispose() { disposed = true; }
	}
}
