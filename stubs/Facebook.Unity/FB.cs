// Stand-in for the Facebook SDK (Facebook.Unity): no network here. A sign-in signs in one local player (id from the
// setting GAME_FB_ID, else 100000000000000; name from GAME_FB_NAME, else "Local Player") with the permissions asked;
// the sign-in is kept in PlayerPrefs, as the device keeps the SDK's token, and FB.Init (answering in the next frame)
// finds it again.
// Graph calls are answered from the local player's own data: /me, and no friends and no scores posted
// (/me/friends, /me/invitable_friends, /me/scores, /app/scores give empty "data"). Shares and invites answer as done.
using System;
using System.Collections.Generic;
using MiniJSON;
using StandIns;
using UnityEngine;

namespace Facebook.Unity {
	public enum HttpMethod { GET }

	public interface IResult {
		string Error { get; }
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
		bool Cancelled { get; }
	}
	public interface IGraphResult : IResult { }
	public interface ILoginResult : IResult { }
	public interface IShareResult : IResult { string PostId { get; } }

	class Result : IGraphResult, ILoginResult, IShareResult {
		public string Error { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
		public string RawResult => Error ?? Json.Serialize(ResultDictionary);
		/// <summary>
		/// Cancelled is always false and PostId always null here, so no sign-in or share is ever
		/// reported as cancelled.
		/// </summary>
		public bool Cancelled => false;
		public string PostId => null;
	}

	public class AccessToken {
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string TokenString { get; internal set; }
		public string UserId { get; internal set; }
		public IEnumerable<string> Permissions { get; internal set; }
	}

	public static class Utilities {
		public static string ToCommaSeparateList(IEnumerable<string> list) => string.Join(",", list);
		public static bool TryGetValue<T>(IDictionary<string, object> dictionary, string key, out T value) {
			bool found = dictionary.TryGetValue(key, out object o) && o is T;
			value = found ? (T)o : default;
			return found;
		}
	}

	public static class FB {
		public static string PlayerId = Environment.GetEnvironmentVariable("GAME_FB_ID") ?? "100000000000000";
		public static string PlayerName = Environment.GetEnvironmentVariable("GAME_FB_NAME") ?? "Local Player";
		const string SignInRecord = "FacebookStandInPermissions";

		public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

		/// <summary>
		/// onHideUnity is never called here, whereas the SDK calls it when its own screens cover or
		/// release the game.
		/// </summary>
		public static void Init(Action onInitComplete, Action<bool> onHideUnity) {
			string granted = PlayerPrefs.GetString(SignInRecord, "");
			AccessToken.CurrentAccessToken = granted == "" ? null : Token(new List<string>(granted.Split(',')));
			NextFrame.Run(onInitComplete);
		}

		static AccessToken Token(List<string> permissions) => new AccessToken { TokenString = "local-token", UserId = PlayerId, Permissions = permissions };

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback) { LogIn(permissions, callback); }
		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback) { LogIn(permissions, callback); }

		static void LogIn(IEnumerable<string> permissions, Action<ILoginResult> callback) {
			var granted = IsLoggedIn ? (List<string>)AccessToken.CurrentAccessToken.Permissions : new List<string>();
			foreach (var p in permissions) if (!granted.Contains(p)) granted.Add(p);
			AccessToken.CurrentAccessToken = Token(granted);
			PlayerPrefs.SetString(SignInRecord, string.Join(",", granted));
			NextFrame.Run(() => callback(new Result { ResultDictionary = new Dictionary<string, object> { ["user_id"] = PlayerId, ["granted_permissions"] = new List<object>(granted) } }));
		}

		public static void LogOut() {
			AccessToken.CurrentAccessToken = null;
			PlayerPrefs.DeleteKey(SignInRecord);
		}

		public static void API(string query, HttpMethod method, Action<IGraphResult> callback) {
			string path = query.Split('?')[0];
			var r = new Result();
			if (!IsLoggedIn) r.Error = "not logged in";
			else if (path == "/me")
				r.ResultDictionary = new Dictionary<string, object> {
					["id"] = PlayerId, ["first_name"] = PlayerName.Split(' ')[0], ["name"] = PlayerName,
					["picture"] = new Dictionary<string, object> { ["data"] = new Dictionary<string, object> { ["is_silhouette"] = true, ["url"] = "" } }
				};
			else if (path == "/me/friends" || path == "/me/invitable_friends" || path == "/me/scores" || path == "/app/scores")
				r.ResultDictionary = new Dictionary<string, object> { ["data"] = new List<object>() };
			else r.Error = "no such graph path here: " + path;
			// The callback runs at once, inside this call, whereas the SDK answers a Graph request
			// later, once the network replies.
			callback(r);
		}

		/// <summary>
		/// No dialog is shown, unlike the SDK: the callback, if any, gets an empty result with no
		/// error at once.
		/// </summary>
		public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, Action<IShareResult> callback = null) {
			callback?.Invoke(new Result());
		}

		public static class Mobile {
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, Action<IResult> callback = null) {
				callback?.Invoke(new Result());
			}
		}
	}
}
