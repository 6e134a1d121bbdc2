using UnityEngine;

// A friend's icon on the map at the friend's stage (a UITexture): shows the friend's picture once it is loaded.
public class FriendIconItemScript : MonoBehaviour {
	
	public string FacebookId;
	
	void Start () {
		UpdateFriendProfile();
	}
	
	public void UpdateFriendProfile() {
		Texture2D t = UserProfileImageManager.GetInstance().GetProfile(FacebookId);
		if (t) {
			UITexture pt = GetComponent(typeof(UITexture)) as UITexture;
			pt.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			pt.material.mainTexture = t;
		}
	}
}
