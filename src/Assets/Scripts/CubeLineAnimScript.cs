/*
 * Cycles the sprite through frames named CubeLine1 to CubeLine8, advancing one frame every fourth
 * Update.
 */
using UnityEngine;

public class CubeLineAnimScript : MonoBehaviour {
	
	private UISprite _sprite;
	
	private int frameIndex;
	
	private const int ANIM_FRAME_PER_CLIP = 4;
	
	private const int MAX_AMIN_CLIPS = 8;
	
	private int clipIndex = 1;
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
		// The counter rises first, so the first change is on the fourth Update and a full loop
		// takes 32 Updates.
		frameIndex ++;
		if (frameIndex % ANIM_FRAME_PER_CLIP != 0) {
			return;
		}
		
		_sprite.spriteName = "CubeLine" + clipIndex;
		
		clipIndex ++;
		if (clipIndex > MAX_AMIN_CLIPS) {
			clipIndex = 1;
		}
	}
}
