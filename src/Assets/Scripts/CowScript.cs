/*
 * Swaps a cow between two head poses: each frame shows cow1 or cow2 according to lowHead, and
 * every 100th frame a random roll may flip the pose.
 */
using UnityEngine;

public class CowScript : MonoBehaviour {

	private UISprite _sprite;
	int frameIndex=0;
	private const int FRAME_GAP=100;
	private bool lowHead = true;
	// Use this for initialization
	void Start () {
		_sprite = (transform.Find("cowSprite").GetComponent(typeof(UISprite))as UISprite);
	}
	
	// Update is called once per frame
	void Update () {
		if(lowHead){
			_sprite.spriteName="cow1";
		}else{
			_sprite.spriteName="cow2";
		}
		frameIndex++;
		if(frameIndex%FRAME_GAP==0){
			// Integer Random.Range excludes its upper bound, so rdm is 1, 2 or 3 and the flip
			// chance is one in three.
			int rdm = Random.Range(1,4);
			if(rdm==1)
				lowHead=!lowHead;
		}
	}
}
