/*
 * Receives button clicks but takes no action on them.
 */
using UnityEngine;

public class OptionsBackButton : MonoBehaviour {
	
	private void OnClick()
	{
	}
	
	
}
