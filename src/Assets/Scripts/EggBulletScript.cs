/*
 * Flies an egg sprite onto a target cube over 14 frames, then destroys itself and calls
 * DestroyMeEgg on that cube. GameEngine's EggFlyingNum counts the eggs in flight. SetType must be
 * called before Start, and FlyTo before the first Update.
 */
using UnityEngine;

public class EggBulletScript : MonoBehaviour {
	private UISprite _sprite;
	GameObject targetCubeObj;
	int targetType;
	private const int FLY_MAX_FRAME = 14;
	int frameIndex = 0;

	float speed = 30;
	float SPPED_STEP_PER_FRAME = 2;
	float SPPED_STEP_PER_FRAME_ACC = 2;

	// Use this for initialization
	void Start () {
		_sprite = GetComponent (typeof(UISprite)) as UISprite;
		_sprite.MakePixelPerfect ();
		if (targetType == 32) {
			_sprite.spriteName = "cubeEgg1";
		} else if (targetType == 33) {
			_sprite.spriteName = "cubeEgg2";
		} else {
			_sprite.spriteName = "cubeEgg3";
		}
		this.frameIndex = 0;
		GameEngine.GetInstance ().EggFlyingNum ++;
	}
	
	public void SetType(int t){
		this.targetType = t;
	}
	// Update is called once per frame
	void Update () {
		// If the target is gone, the flight ends early and the in-flight count is still
		// decremented.
		if(targetCubeObj == null){
			Destroy(gameObject);
			GameEngine.GetInstance().EggFlyingNum --;
			return;
		}
		
		// Dividing the remaining gap by the frames left lands the egg on the target at frame 14,
		// even if the target moves; e.g. 140 units at frame 0 gives a 10-unit step.
		Vector3 offsetPos = (this.targetCubeObj.transform.localPosition - this.transform.localPosition) / (FLY_MAX_FRAME - this.frameIndex);

		this.transform.localPosition += offsetPos;

		this.frameIndex ++;
		
		if(this.frameIndex >= FLY_MAX_FRAME){
			
			Destroy(this.gameObject);
			GameEngine.GetInstance().EggFlyingNum --;
			GameCube cubeScript = this.targetCubeObj.GetComponent(typeof(GameCube)) as GameCube;
			
			cubeScript.DestroyMeEgg();

		}
	}
	
	public void FlyTo(GameCube cubeScript){
		this.targetCubeObj = cubeScript.gameObject;
	}
}
