using UnityEngine;

public class CurrentStageLabel : MonoBehaviour {
	
	private UILabel _label;
	
	// Use this for initialization
	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed every frame, so a stage change shows up immediately.
		_label.text = "Level " + UserManager.GetInstance().Stage;
	}
}
