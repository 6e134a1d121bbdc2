/*
 * Now and then gives an object a squash-and-stretch pulse. While idle, each frame rolls to start a
 * pulse; the pulse then widens x and flattens y over scaleFrameCount frames, eases back over as
 * many again, and restores the original scale.
 */
using UnityEngine;

public class ObjectScaleSniffScript : MonoBehaviour {

	public int scaleFrameCount = 30;
	public float scaleMax = 0.1f;
	public int ratio = 30;
	
	private Vector3 origScale;
	private int frameIndex = 0;
	
	private bool animFlag = false;
	
	// Use this for initialization
	void Start () {
		origScale = transform.localScale;
		frameIndex = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (animFlag == false) {
			// Random.Range(1, ratio) with ints excludes ratio, so ratio 30 gives a 1 in 29 chance
			// per frame. A ratio of 2 or less never yields 2, so the pulse never starts.
			if (UnityEngine.Random.Range(1, ratio) == 2) {
				animFlag = true;
				frameIndex = 0;
			}
		}
		else {
			
			if (frameIndex < scaleFrameCount) {
				// Example: scaleMax 0.1, scaleFrameCount 30 and frame 15 give amt 0.05, so x
				// becomes 1.05 and y 0.95 times the original.
				float amt = scaleMax * frameIndex / scaleFrameCount;
				transform.localScale = new Vector3(origScale.x * (1 + amt), origScale.y * (1 - amt), transform.localScale.z);
			}
			else if (frameIndex < scaleFrameCount * 2) {
				float amt = scaleMax * (scaleFrameCount * 2 - frameIndex) / scaleFrameCount;
				transform.localScale = new Vector3(origScale.x * (1 + amt), origScale.y * (1 - amt), transform.localScale.z);
			}
			else {
				transform.localScale = origScale;
				animFlag= false;
			}
			
			frameIndex++;
		}
		
	}
}
