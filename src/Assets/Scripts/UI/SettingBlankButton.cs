using UnityEngine;

public class SettingBlankButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnClick() {
        MusicManager.GetInstance().PlayButtonClickSound();

        SettingButton.GetInstance().HideButtons();
    }
}
