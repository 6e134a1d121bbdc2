// Stand-in for Unity Ads (UnityEngine.Advertisements.Advertisement): no ads here; an ad is never ready.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool isSupported => true;
		public static void Initialize(string gameId, bool testMode) { }
		public static bool IsReady() => false;
		public static void Show() { }
	}
}
