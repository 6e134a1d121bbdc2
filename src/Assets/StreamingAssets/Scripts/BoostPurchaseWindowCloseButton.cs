using UnityEngine;

public class BoostPurchaseWindowCloseButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnClick()
	{
		MessageWindow.GetInstance().CloseBoostPurchaseWindow();
		
	}
}
