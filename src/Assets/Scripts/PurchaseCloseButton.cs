using UnityEngine;

public class PurchaseCloseButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnClick() {
		
		MusicManager.GetInstance ().PlayButtonClickSound ();
		
		MessageWindow.GetInstance ().PurchaseDiamondsClose ();
	}
}
