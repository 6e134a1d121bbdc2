/*
 * Swings a UISprite back and forth about the z axis between -rotateMax/2 and +rotateMax/2. Each
 * frame it resets to the rotation captured in Start and then applies the current angle, so angles
 * never add up across frames.
 */
using UnityEngine;

public class SpriteRotateSniffScript : MonoBehaviour {

	public int rotateFrameCount = 30;
	public float rotateMax = 30;
	public int ratio = 30;
	
	private Quaternion origRotation;
	private int frameIndex = 0;
	private UISprite _sprite;
	
	private bool animFlag = false;
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;

		origRotation = _sprite.transform.localRotation;
		frameIndex = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (frameIndex < rotateFrameCount) {
			_sprite.transform.localRotation = origRotation;
			// Example: rotateMax 30 and rotateFrameCount 30 give -15 degrees at frame 0, 0 at
			// frame 15 and 14 at frame 29. The second branch then runs from 15 back down to -15.
			float amt = (rotateMax * frameIndex) / rotateFrameCount - rotateMax / 2;
			_sprite.transform.Rotate(new Vector3(0, 0, -1), amt);

		}
		else  if (frameIndex <= rotateFrameCount * 2) {
			_sprite.transform.localRotation = origRotation;
			float amt = (rotateMax * (rotateFrameCount * 2 - frameIndex) ) / rotateFrameCount - rotateMax / 2;
			_sprite.transform.Rotate(new Vector3(0, 0, -1), amt);

		}
		else {
			frameIndex = 0;
		}
		
		frameIndex++;

	}
}
