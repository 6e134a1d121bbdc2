/*
 * Drives a full-screen splash sprite. It starts hidden; StartVictorySplash then makes Update swing
 * each colour channel frame by frame between fixed bounds until HideSplash stops it.
 */
using UnityEngine;

public class BackgroundSplashSprite : MonoBehaviour {

	private static BackgroundSplashSprite _instance;
	
	private UISprite _sprite;
	
	public const int STATE_NONE = 0;
	public const int STATE_VICTORY_SPLASH = 1;
	
	private int _state;
	
	public const float COLOR_FACTOR_STEP = 0.005f;
	
	private bool rDirection;
	private bool gDirection;
	private bool bDirection;
	
	public static BackgroundSplashSprite GetInstance() {
		return _instance;
	}

	// Use this for initialization
	void Start () {
		_instance = this;
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		HideSplash ();
		
		// Sized after HideSplash from the screen size times MyUIRoot's UICameraSize, so MyUIRoot
		// must have started first or GetInstance returns null here.
		_sprite.transform.localScale = new Vector3 (Screen.width * MyUIRoot.GetInstance().UICameraSize(), 
			Screen.height * MyUIRoot.GetInstance().UICameraSize() , 1);
		
	}
	
	// Update is called once per frame
	void Update () {
		switch (_state) {
		case STATE_VICTORY_SPLASH:
			float rFactor = _sprite.color.r;
			float gFactor = _sprite.color.g;
			float bFactor = _sprite.color.b;
			
			// Each channel moves 0.005 per frame, not per second, and reverses at its bounds: red
			// 0 to 0.01, green 0.4 to 0.9, blue 0.89 to 0.91. From the start colour, red goes 0,
			// 0.005, about 0.01, then turns back down.
			if (rDirection) {
				rFactor += COLOR_FACTOR_STEP;
				if (rFactor >= 0.01f) {
					rDirection = false;	
				}				
			}else{
				rFactor -= COLOR_FACTOR_STEP;
				if (rFactor <= 0) {
					rDirection = true;	
				}				
			}
			
			if (gDirection) {
				gFactor += COLOR_FACTOR_STEP;
				if (gFactor >= 0.9f) {
					gDirection = false;	
				}				
			}else{
				gFactor -= COLOR_FACTOR_STEP;
				if (gFactor <= 0.4) {
					gDirection = true;	
				}				
			}
			
			if (bDirection) {
				bFactor += COLOR_FACTOR_STEP;
				if (bFactor >=  0.91f) {
					bDirection = false;	
				}				
			}else{
				bFactor -= COLOR_FACTOR_STEP;
				if (bFactor <= 0.89) {
					bDirection = true;	
				}				
			}	
			
			// Alpha is read back from the sprite, so the level given to StartVictorySplash stays
			// fixed while only the hue shifts.
			_sprite.color = new Color (rFactor, gFactor, bFactor, _sprite.alpha);
			break;	
		}	
	}
	
	public void HideSplash() {
		_state = STATE_NONE;
		_sprite.alpha = 0;
	}
	
	public void StartVictorySplash(float al) {
		_state = STATE_VICTORY_SPLASH;
		_sprite.alpha = al;
		_sprite.color = new Color(0, 0.6f, 0.9f, al);
		
		rDirection = gDirection = bDirection = true;
	}
}
