/*
 * Makes a sprite pulse at random. While idle, each frame may start a cycle that grows the scale to
 * 1 + scaleMax over scaleFrameCount frames. It then shrinks back over the same number of frames
 * and restores the original scale.
 */
using UnityEngine;
using System;


public class SpriteScaleSniffScript1 : MonoBehaviour {
	public int scaleFrameCount=30;
	public float scaleMax=0.1f;
	public int ratio=30;
	private Vector3 origScale;
	private int frameIndex;
	private UISprite _sprite;
	private bool animFlag=false;
	// Use this for initialization
	void Start () {
		_sprite=(UISprite)GetComponent(typeof(UISprite));
		origScale=_sprite.transform.localScale;
		frameIndex=0;
	}
	
	// Update is called once per frame
	void Update () {
		if(animFlag==false){
			// The integer Random.Range excludes its upper bound, so the chance is 1 in (ratio - 1)
			// per frame, e.g. 1 in 29 for ratio 30. A ratio of 2 or less never starts a cycle.
			if(UnityEngine.Random.Range(1,ratio)==2){
				animFlag=true;
				frameIndex=0;
			}
			return;	
		}
		
		if(frameIndex<scaleFrameCount){
			// For example, frame 15 of 30 with scaleMax 0.1 gives f = 0.05, a 5% larger sprite.
			float f=scaleMax*frameIndex/scaleFrameCount;
			_sprite.transform.localScale=new Vector3(origScale.x*(1.0f+f),origScale.y*(1.0f+f),_sprite.transform.localScale.z);
			frameIndex++;
		}else if(frameIndex<scaleFrameCount*2){
			// Mirrors the growth, e.g. frame 45 of 60 gives 0.1 * 15 / 30 = 0.05.
			float f=scaleMax*(scaleFrameCount*2-frameIndex)/scaleFrameCount;
			_sprite.transform.localScale=new Vector3(origScale.x*(1.0f+f),origScale.y*(1.0f+f),_sprite.transform.localScale.z);
			frameIndex++;
		}else{
			// Restoring origScale exactly ends each cycle at the starting size.
			_sprite.transform.localScale=origScale;
			animFlag=false;
		}
	}
}
