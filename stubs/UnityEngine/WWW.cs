// Stand-in for Unity's WWW and WWWForm: no network here. A request to the game's data server is answered by its local
// stand-in (DataServer.GameDataServer); any other address fails with `error` set. Every request is done at once.
using System.Collections.Generic;
using DataServer;

namespace UnityEngine {
	public class WWWForm {
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW {
		public bool isDone => true;
		public string error { get; }
		public string text { get; } = "";
		public Texture2D texture => null;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form) {
			string reply = GameDataServer.Answer(url, form?.fields);
			if (reply == null) error = "no network here: " + url;
			else text = reply;
		}
	}
}
