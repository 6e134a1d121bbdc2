using UnityEngine;

public class ObtainCornsButton : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// Only asks IAPConnection to read the product info. The view does not change here.
		IAPConnection.GetInstance().ReadProductInfo();
	}
	
}
