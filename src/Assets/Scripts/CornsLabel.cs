using UnityEngine;

public class CornsLabel : MonoBehaviour {
	
	private UILabel _label;
	
	public bool diamondFlag = false;
		
	// Use this for initialization
	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {
		// diamondFlag is a public Inspector field; it switches the label from Corns to Diamonds.
		if (diamondFlag) {
			_label.text = UserManager.GetInstance().Diamonds.ToString();
			return;
		}
		
		_label.text = UserManager.GetInstance().Corns.ToString();
	}
}
