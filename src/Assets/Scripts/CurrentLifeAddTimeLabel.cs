using UnityEngine;

public class CurrentLifeAddTimeLabel : MonoBehaviour {
	public bool magicFlag = false;
	
	
	// Use this for initialization
	void Start () {
		this._label = GetComponent(typeof (UILabel)) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {
		if(magicFlag){
			_label.text = LifeManager.GetInstance().GetTimeSinceLastGameEx();
		}else{
			_label.text = LifeManager.GetInstance().GetTimeSinceLastGame();
		}
	}
	
	private UILabel _label;
}
