/*
 * Flies a projectile in from far off and large onto its target cube, shakes it briefly, then
 * destroys it and the cube. Start launches a 0.4 s linear move and raises the engine's
 * FlyingPropsNum, and TweenCompleteHandle1 begins the shake. Update shrinks the sprite every frame
 * and, once the shake ends, lowers FlyingPropsNum again so the two changes pair up.
 */
using UnityEngine;

public class Boost3BulletScript : MonoBehaviour {
	
	private UISprite _sprite;
	
	private const float TWEEN_TIME = 0.4f;
	
	private const int INIT_OFFSET_X = -400;
	
	private const int INIT_OFFSET_Y = -400;
	
	private const float INIT_SCALE = 2;
	
	private Vector3 origPos;
	private Vector3 origScale;
	private Quaternion origRotation;
	
	private float _currentScale;
	private float _scaleStep;
	
	private bool shakingFlag = false;
	
	private int shakingFameIndex;
	
	private const int SHAKING_FRAME_COUNT = 10;
	private const float SHAKING_OFFSET_MAX =7.8f;
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.MakePixelPerfect();
		
		origPos = _sprite.transform.localPosition;

		origScale = _sprite.transform.localScale;
		origRotation = _sprite.transform.localRotation;
		
		// Scale falls from 2x by 10 per second and is clamped at 0.6x, so it reaches its final
		// size after about 0.14 s, well before the 0.4 s move ends.
		_currentScale = INIT_SCALE;
		_scaleStep = 10.0f;
		
		_sprite.transform.localScale = origScale * _currentScale;
		
		
		_sprite.transform.localPosition = new Vector3(_sprite.transform.localPosition.x + INIT_OFFSET_X,
			_sprite.transform.localPosition.y + INIT_OFFSET_Y,
			_sprite.transform.localPosition.z);
		
		MusicManager.GetInstance().PlaySE(50, 100, 4);
		
		iTween.MoveTo(gameObject, iTween.Hash("position", 
				new Vector3(origPos.x, origPos.y, origPos.z),
				"time", TWEEN_TIME,
				"islocal", true,
				"easetype", iTween.EaseType.linear, 
				"onComplete", "TweenCompleteHandle1",
				"onCompleteTarget", gameObject));
		
		GameEngine.GetInstance().FlyingPropsNum ++;
	}
	
	private void TweenCompleteHandle1() {
		shakingFlag = true;
		shakingFameIndex = 0;
		
		// TargetCube must be set before the move finishes.
		GameEngine.GetInstance().PlayStarEffect(_targetCube.transform.position);
		MusicManager.GetInstance().PlaySE(51, 100, 4);
	}
	
	// Update is called once per frame
	void Update () {
		
		_currentScale -= _scaleStep * Time.deltaTime;
		if (_currentScale < 0.6f) {
			_currentScale = 0.6f;	
		}
		transform.localScale = origScale * _currentScale;
		
		if (shakingFlag) {
			shakingFameIndex ++;
			// Rotation is reset to the original each frame before a fresh random tilt of up to 7.8
			// degrees, so tilts never accumulate. After 10 shaken frames, the eleventh frame ends
			// the shake.
			if (shakingFameIndex > SHAKING_FRAME_COUNT) {
				Destroy(gameObject);
				
				_targetCube.DestroyMeBySuperPower(false);
				GameEngine.GetInstance().ResetBackgroundBlockFlags();
				GameEngine.GetInstance().FlyingPropsNum --;
			}else{
				transform.localRotation = origRotation;
				transform.Rotate(new Vector3(0, 0, 1), Random.Range(-SHAKING_OFFSET_MAX, SHAKING_OFFSET_MAX));
			}
		}
	}
		
	private GameCube _targetCube;
	
	public GameCube TargetCube {
		set {
			_targetCube = value;
		}
	}
}
