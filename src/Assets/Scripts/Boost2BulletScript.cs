/*
 * Animates a projectile that drops onto a target cube in three chained iTween steps, then removes
 * both. Start moves it down, TweenCompleteHandle1 tilts it, and TweenCompleteHandle2 swings it
 * back while playing the star effect and sound. TweenCompleteHandle then destroys it and the cube
 * and resets the engine's background block flags.
 */
using UnityEngine;

public class Boost2BulletScript : MonoBehaviour {
	
	private UISprite _sprite;
	
	private const float TWEEN_TIME = 0.6f;
	
	private Vector3 origPos;
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.MakePixelPerfect();
		
		origPos = _sprite.transform.localPosition;
		
		// Starts 30 units right of its placed position, then tweens for 0.2 s to 60 units below
		// it.
		_sprite.transform.localPosition = new Vector3(_sprite.transform.localPosition.x + 30,
			_sprite.transform.localPosition.y,
			_sprite.transform.localPosition.z);
		
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(origPos.x, origPos.y-60, origPos.z),
		                                      "time", 0.2f,
		                                      "islocal", true,
		                                      "onComplete", "TweenCompleteHandle1",
		                                      "onCompleteTarget", gameObject));	
	}
	
	/// <summary>
	/// iTween calls these handlers by the names given in onComplete, so renaming one breaks the
	/// chain.
	/// </summary>
	private void TweenCompleteHandle1() {
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, -30),
		                                        "time", TWEEN_TIME,
		                                        "islocal", true,
		                                        "onComplete", "TweenCompleteHandle2",
		                                      	"onCompleteTarget", gameObject));
	}
	
	private void TweenCompleteHandle2() {
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 60),
			                                        "time", 0.3f,
			                                        "islocal", true,
			                                        "onComplete", "TweenCompleteHandle",
			                                      	"onCompleteTarget", gameObject));
		
		// TargetCube must be set by the time this runs, about 0.8 s after Start.
		GameEngine.GetInstance().PlayStarEffect(_targetCube.transform.position);
		
		MusicManager.GetInstance().PlaySE(41, 100, 4);
	}
	
	private void TweenCompleteHandle() {
		
		Destroy (gameObject);
		
		_targetCube.DestroyMeBySuperPower(false);
		
		GameEngine.GetInstance().ResetBackgroundBlockFlags();
	}
	
	private GameCube _targetCube;
	
	public GameCube TargetCube {
		set {
			_targetCube = value;
		}
	}
}
