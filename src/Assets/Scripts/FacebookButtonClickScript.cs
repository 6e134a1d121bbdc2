using UnityEngine;
using Facebook.Unity;

public class FacebookButtonClickScript : MonoBehaviour {	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Only plays the click sound. This handler does nothing else.
	/// </summary>
	void OnClick() {
		//Play music
		MusicManager.GetInstance().PlayButtonClickSound();
	}
}
