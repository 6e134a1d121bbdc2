/*
 * Shows tip text on a label. After ShowMessage the text stays fully visible for about 80 frames,
 * then fades by 0.01 per frame. Once it is invisible, each frame has a 1 in 300 chance of showing
 * a random tip from GameTipManager.
 */
using UnityEngine;

public class GameMessage : MonoBehaviour {

	private static GameMessage _instance;

	private UILabel _label;

	private int _frameIndex;

	// Use this for initialization
	void Start () {
		_instance = this;

		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {

		if(_frameIndex > 80)
		{
			if(_label.alpha > 0)
			{
				_label.alpha -= 0.01f;
			}
			else if(HitRandom())
			{
				ShowMessage(GameTipManager.GetInstance().GetRandomTip());
			}
		}
		else
		{
			_frameIndex ++;
		}
	}

	private bool HitRandom()
	{
		int rand = Random.Range(0, 300);
		if (rand == 5) {
			return true;
		}

		return false;
	}
	
	public static GameMessage GetInstance()
	{
		return _instance;
	}
	
	public void ShowMessage(string s)
	{
		// Calls made before Start has found the label are ignored.
		if(_label == null)
		{
			return;
		}

		_label.alpha = 1.0f;
		_frameIndex = 0;
		_label.text = s;
	}

	public void Clear()
	{
		if(_label == null)
		{
			return;
		}

		_label.text = string.Empty;
	}
}
