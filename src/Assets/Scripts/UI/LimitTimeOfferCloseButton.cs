using UnityEngine;

public class LimitTimeOfferCloseButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnClick() {
        MusicManager.GetInstance().PlayButtonClickSound();

        MessageWindow.GetInstance().CloseLimitOfferWindow();
        
    }
}
