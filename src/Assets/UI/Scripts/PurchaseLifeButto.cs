using UnityEngine;

public class PurchaseLifeButto : MonoBehaviour {
	
	private UISprite _targetSprite;

	// Use this for initialization
	void Start () {
		_targetSprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().PurchaseLife();
	}
}
