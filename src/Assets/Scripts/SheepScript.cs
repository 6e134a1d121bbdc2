/*
 * Animates a grazing sheep that alternates sheep1 and sheep2 every 20 frames. Now and then, or
 * when clicked, it raises its head to sheep5 for about 72 frames before grazing again.
 */
using UnityEngine;

public class SheepScript : MonoBehaviour {

	private UISprite _sprite;
	int frameIndex=0;
	private const int FRAME_GAP=20;
	private const int  UP_FRAME_MAX=72;
	private bool lowHead = true;
	// Use this for initialization
	void Start () {
		_sprite = (transform.Find("sheepSprite").GetComponent(typeof(UISprite))as UISprite);
	}
	
	// Update is called once per frame
	void Update () {
 		frameIndex++;
		if(!lowHead){
			_sprite.spriteName="sheep5";
			// The raised pose is held while the count climbs from 0, and grazing resumes once it
			// passes 72.
			if(frameIndex>UP_FRAME_MAX){
				frameIndex=0;
				lowHead=true;
			}
		}else{
			if(frameIndex%FRAME_GAP==0){
				int rdm;
				// The parity of the step count picks the pose: frame 20 gives step 1 → sheep1, and
				// frame 40 gives step 2 → sheep2.
				if(frameIndex/FRAME_GAP%2==1){
					_sprite.spriteName="sheep1";
				}else{
					_sprite.spriteName="sheep2";
				}
				// Values run 1 to 15, so each 20-frame step has a one-in-15 chance of raising the
				// head.
				rdm = Random.Range(1,16);
				if(rdm==1){
					frameIndex=0;
					lowHead=false;
				}
			}
		}
	}
	
	/// <summary>
	/// A click forces the raised pose at once and restarts its 72-frame count.
	/// </summary>
	void OnClick(){
		lowHead = false;
		frameIndex=0;
	}
}
