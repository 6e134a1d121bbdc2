using UnityEngine;

public class PurchaseCoinsButton : MonoBehaviour {
	
	private UISprite _targetSprite;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().PurchaseDiamonds();
	}
}
