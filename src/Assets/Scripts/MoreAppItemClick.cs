using UnityEngine;

public class MoreAppItemClick : MonoBehaviour {

	public string appId;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick(){
		if(appId.Equals(string.Empty))
			return;
		Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id="+appId);
	}
}
