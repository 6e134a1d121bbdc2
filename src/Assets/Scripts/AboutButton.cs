/*
 * Opens UI view 4 through the UI manager when its object is clicked.
 */
using UnityEngine;

public class AboutButton : MonoBehaviour
{
	private static int _score = 1000;
	
	void OnClick()
	{
		UIManager.GetInstance().ShowView(4);
	}
}
