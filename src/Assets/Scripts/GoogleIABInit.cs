using UnityEngine;

public class GoogleIABInit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("GoogleIABEventListener  start  call query items");
		// Starts billing setup; billingSupportedEvent in the listener then queries the pack skus.
		GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
