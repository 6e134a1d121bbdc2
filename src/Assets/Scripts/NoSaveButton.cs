using UnityEngine;

public class NoSaveButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		MessageWindow.GetInstance ().CloseDialog ();
	}
}
