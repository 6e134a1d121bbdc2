// Stand-in for the game's data server (DataServerManager.DATA_SERVER_URL), which is not reachable here. It answers
// the forms the game posts there through WWW from the forms posted before, kept in dataserver.json in the PlayerPrefs
// folder: "get" answers the fields of the last "add" for the same game_name and facebook_id as a JSON object
// (coins, money, cur_process, ...), or "false" when there is none; "add", "launch" and "pay" are kept and answer "true".
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace DataServer {
	public static class GameDataServer {
		public const string Url = "https://www.gamedata.example/DataServer/app.php";
		static string FilePath => Path.Combine(PlayerPrefs.Folder, "dataserver.json");

		/// <summary>Every form kept so far, oldest first.</summary>
		public static List<Dictionary<string, string>> Received() =>
			File.Exists(FilePath) ? JsonSerializer.Deserialize<List<Dictionary<string, string>>>(File.ReadAllText(FilePath)) : new List<Dictionary<string, string>>();

		/// <summary>The reply to a request, or null when it is not for this server (no network).</summary>
		internal static string Answer(string url, Dictionary<string, string> form) {
			if (url != Url || form == null || !form.TryGetValue("action", out string action)) return null;
			var kept = Received();
			if (action == "get") {
				var last = kept.FindLast(f => f["action"] == "add" && Same(f, form, "game_name") && Same(f, form, "facebook_id"));
				if (last == null) return "false";
				var record = new Dictionary<string, string>(last);
				record.Remove("action");
				return JsonSerializer.Serialize(record);
			}
			kept.Add(new Dictionary<string, string>(form));
			Directory.CreateDirectory(PlayerPrefs.Folder);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(kept));
			return "true";
		}

		static bool Same(Dictionary<string, string> a, Dictionary<string, string> b, string key) =>
			a.TryGetValue(key, out string x) && b.TryGetValue(key, out string y) && x == y;
	}
}
