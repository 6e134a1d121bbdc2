using UnityEngine;

// A friend's icon on the map at the friend's stage: shows the friend's picture (child PlayerProfile-Texture) once loaded.
public class FriendIconItemScript : MonoBehaviour {
	
	public string FacebookId;
	
	void Start () {
		UpdateFriendProfile();
	}
	
	public void UpdateFriendProfile() {
		Texture2D t = UserProfileImageManager.GetInstance().GetProfile(FacebookId);
		if (t) {
			UITexture pt = transform.Find("PlayerProfile-Texture").GetComponent(typeof(UITexture)) as UITexture;
			pt.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			pt.material.mainTexture = t;
		}
	}
}
