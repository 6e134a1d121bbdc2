/*
 * Receives click messages but takes no action on them.
 */
using UnityEngine;

public class GameHelpButton : MonoBehaviour {
	
	void OnClick()
	{		
	}
}
