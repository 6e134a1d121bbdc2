// Stand-in for Unity's Social API: no Game Center here, so the local user is never authenticated and the
// platform's windows are never shown.
using System;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
	public interface IScore {
		string userID { get; }
		string formattedValue { get; }
	}
	namespace Impl {
		public class LocalUser : ILocalUser {
			public bool authenticated => false;
			public void Authenticate(Action<bool> callback) { callback(false); }
		}
		public class Score : IScore {
			public string userID { get; set; }
			public string formattedValue { get; set; }
		}
	}
}

namespace UnityEngine {
	public static class Social {
		public static SocialPlatforms.ILocalUser localUser { get; } = new SocialPlatforms.Impl.LocalUser();
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
		public static void ShowAchievementsUI() { }
		public static void ShowLeaderboardUI() { }
	}
}
