using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Reading Facebook graph answers: the score of a score entry, the picture address of a user; and loading a picture.
public class GraphUtil {
	
	public static int GetScoreFromEntry(Dictionary<string, object> entry) {
		return Convert.ToInt32(entry["score"]);
	}
	
	public static string DeserializePictureURL(IDictionary<string, object> user) {
		Dictionary<string, object> picture = user["picture"] as Dictionary<string, object>;
		Dictionary<string, object> data = picture["data"] as Dictionary<string, object>;
		return data["url"] as string;
	}
	
	public static void LoadImgFromURL(string url, Action<Texture2D> callback) {
		Coroutiner.StartCoroutine(LoadImgCo(url, callback));
	}
	
	static IEnumerator LoadImgCo(string url, Action<Texture2D> callback) {
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null) {
			Debug.Log("GraphUtil LoadImgFromURL failed: " + www.error);
			yield break;
		}
		callback(www.texture);
	}
}
