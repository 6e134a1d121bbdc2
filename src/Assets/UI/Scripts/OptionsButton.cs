/*
 * A button whose NGUI OnClick handler has an empty body.
 */
using UnityEngine;

public class OptionsButton : MonoBehaviour {
		
	void OnClick(){
	}

}
