using UnityEngine;

public class CurrentLivesLabel : MonoBehaviour {
	public bool magicFlag = false;
	

	// Use this for initialization
	void Start () {
		this._label = GetComponent(typeof (UILabel)) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {
		if(magicFlag){
			this._label.text = "x" + LifeManager.GetInstance().MaxLives;
		}else{
		this._label.text = LifeManager.GetInstance().CurrentLives + "";
		}
	}
	
	private UILabel _label;
}
