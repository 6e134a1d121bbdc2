/*
 * Handles a click by asking the shared UIManager instance to show view 1.
 */
using UnityEngine;

public class AboutBackButton : MonoBehaviour {
	
	
	void OnClick()
	{
		UIManager.GetInstance().ShowView(1);
	}
}
