using UnityEngine;

public class FruitScoreScript : MonoBehaviour {

	private UILabel _label;
	
	private const int LAST_FRAME = 16;
	
	private int frameIndex;

	// Use this for initialization
	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {
		frameIndex ++;
		
		// Alpha is 1.5 − frame/16: it is above 1 until frame 8 and about 0.44 when destroyed at
		// frame 17.
		_label.alpha = 1.5f - frameIndex*1.0f/LAST_FRAME;
		
		
		if (frameIndex > LAST_FRAME) {
			Destroy(gameObject);
		}
	}
}
