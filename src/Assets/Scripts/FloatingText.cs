/*
 * Moves its object up by a fixed amount per frame, fades its child label after 40 frames and
 * destroys the object after 80.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour {
	
	private int totalFrames;
	
	private int _frames;
	
	private const int TOTAL_LAST_FRAMES = 80;
	
	private const int TOTAL_DISAPPEAR_FRAMES = 40;
	
	private UILabel _label;
	
	private float X_STEP = 0.4f;
	
	// Use this for initialization
	void Start () {
		totalFrames = TOTAL_LAST_FRAMES;
		_frames = 0;
		_label = transform.Find("textLabel").GetComponent(typeof(UILabel)) as UILabel;
	}
	
	/// <summary>
	/// Start leaves this value untouched, so a step set straight after instantiation is kept.
	/// </summary>
	public void SetXStep(float f) {
		X_STEP = f;
	}
	
	// Update is called once per frame
	void Update () {
		_frames ++;
		if (_frames > TOTAL_LAST_FRAMES) {
			Destroy(gameObject);
		}
		
		transform.localPosition = new Vector3(transform.localPosition.x,
			transform.localPosition.y + X_STEP,
			transform.localPosition.z);
		
		// Alpha shrinks by 10% per frame, so after 40 such frames it is about 0.9^40 ≈ 0.015 of
		// its start.
		if (_frames  > TOTAL_DISAPPEAR_FRAMES) {
			_label.alpha *= 0.9f;
		}
	}
}
