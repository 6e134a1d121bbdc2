// Stand-in for Umeng analytics (Umeng.GA): nothing is sent anywhere; each event is only logged.
using UnityEngine;

namespace Umeng {
	public static class GA {
		public enum PaySource { AppStore }
		public enum BonusSource { Source3 }

		public static void Pay(double cash, PaySource source, double coin) { Debug.Log("GA Pay " + cash + " " + source + " " + coin); }
		public static void Use(string item, int amount, double price) { Debug.Log("GA Use " + item + " " + amount + " " + price); }
		public static void Bonus(double coin, BonusSource source) { Debug.Log("GA Bonus " + coin + " " + source); }
		public static void FailLevel(string level) { Debug.Log("GA FailLevel " + level); }
	}
}
