using System.Collections.Generic;
using UnityEngine;

// Facebook friends' names and pictures by id. A loaded picture is told to the Facebook panel, which refreshes the icons.
public class UserProfileImageManager {
	
	private static UserProfileImageManager _instance;
	
	private Dictionary<string, string> _names = new Dictionary<string, string>();
	private Dictionary<string, Texture2D> _profiles = new Dictionary<string, Texture2D>();
	
	public static UserProfileImageManager GetInstance() {
		if (_instance == null) {
			_instance = new UserProfileImageManager();
		}
		return _instance;
	}
	
	public void SaveFriendName(string fid, string name) {
		_names[fid] = name;
	}
	
	public void LoadFriendImgFromID(string fid) {
		GraphUtil.LoadImgFromURL("https://graph.facebook.com/" + fid + "/picture?width=128&height=128", (Texture2D t) => {
			if (t != null) {
				_profiles[fid] = t;
				FacebookLeaderboardPannel.GetInstance().NotifyFriendsProfileLoaded(fid);
			}
		});
	}
	
	public Texture2D GetProfile(string fid) {
		Texture2D t;
		_profiles.TryGetValue(fid, out t);
		return t;
	}
}
