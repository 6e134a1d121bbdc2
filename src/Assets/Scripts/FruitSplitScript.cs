/*
 * Plays a short burst: a randomly rotated sprite grows from 0.8 tile size while fading, and is
 * destroyed after 24 frames.
 */
using UnityEngine;

public class FruitSplitScript : MonoBehaviour {
	
	private UISprite _sprite;
	
	private const int LAST_FRAME = 24;
	
	private int frameIndex;
	
	private float scaleStep = 0.04f;
	private const float SCALE_STEP_FLIP = 0.002f;
	private float scaleAmt = 0.8f;

	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;

		_sprite.transform.Rotate(new Vector3(0,0,1), Random.Range(1,360));
	}
	
	// Update is called once per frame
	void Update () {
		
		frameIndex ++;
		
		// Alpha starts at 1.5 - 1/24 and falls by 1/24 per frame, reaching 0.5 at frame 24.
		_sprite.alpha = 1.5f - frameIndex*1.0f/LAST_FRAME;
		
		// Growth slows by 0.002 per frame until the step is about 0.002.
		if (scaleStep > SCALE_STEP_FLIP) {
			scaleStep -= SCALE_STEP_FLIP;	
		}
		
		scaleAmt += scaleStep;
		
	    _sprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * scaleAmt, 
			GameEngine.GetInstance().tileHeight * scaleAmt, 1);
		
		if (frameIndex > LAST_FRAME) {
			Destroy(gameObject);
		}
	}
}
