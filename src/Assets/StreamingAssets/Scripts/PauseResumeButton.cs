using UnityEngine;

public class PauseResumeButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnClick()
	{
		MessageWindow.GetInstance().ClosePauseWindow();
		
		MusicManager.GetInstance().PlayButtonClickSound();
		
		
	}
	
}
