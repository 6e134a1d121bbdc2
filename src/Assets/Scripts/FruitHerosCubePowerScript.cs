/*
 * Shows a power-up marker made of four light sprites and flies it onto a fruit cube. Start sets up
 * the idle look: lights 1 and 2 spin each frame, and lights 3 and 4 pulse through a pair of iTween
 * completion handlers that call each other in turn. One of the public FlyToRandomFruit methods
 * starts the flight by shrinking the marker and moving it to a height. FlyUpTweenCompleteHandle
 * then picks a random fruit and dives onto it. FlyDownTweenCompleteHandle parents the marker to
 * that cube and passes a power type to the cube. The GameEngine is told when a flight starts and
 * stops, including when no fruit can be found.
 */
using UnityEngine;

public class FruitHerosCubePowerScript : MonoBehaviour {
	public bool magicFlag;
	public bool bombFlag;
	public bool rowFlag;
	public bool columFlag;

	UISprite spriteLight1;
	UISprite spriteLight2;
	UISprite spriteLight3;
	UISprite spriteLight4;

	private const int LIGHT_1_SPEED = 50;
	private const int LIGHT_2_SPEED = -30;

	private const float SCALE_TWEEN_TIME_3 = 0.8f;

	Vector3 sprite3OrigScale;
	Vector3 sprite4OrigScale;
	Quaternion sprite4OrigRotation;
	bool scaleFlag3= true;

	/// <summary>
	/// Set by FlyUpTweenCompleteHandle and read in FlyDownTweenCompleteHandle, so the chosen cube
	/// carries over from the dive to the landing.
	/// </summary>
	GameObject targetCubeObj;

	private const float FLY_UP_TWEEN_TIME = 1.8f;
	private const float FLY_DOWN_TWEEN_TIME = 0.2f;
	private const int FLY_OFFSET_Y = 100;
	// Use this for initialization
	void Start () {
		spriteLight1 = transform.Find ("powerLight1").GetComponent (typeof(UISprite)) as UISprite;
		spriteLight2 = transform.Find ("powerLight2").GetComponent (typeof(UISprite)) as UISprite;
		spriteLight3 = transform.Find ("powerLight3").GetComponent (typeof(UISprite)) as UISprite;
		spriteLight4 = transform.Find ("powerLight4").GetComponent (typeof(UISprite)) as UISprite;
		
		spriteLight1.depth = 60;
		spriteLight2.depth = 60;
		spriteLight3.depth = 60;
		spriteLight4.depth = 60;
		
		// Light 4 is visible at rest only for row or column powers.
		if (rowFlag || columFlag) {
			spriteLight4.alpha = 1.0f;
		} else {
			spriteLight4.alpha = 0.0f;
		}

		sprite3OrigScale = spriteLight3.transform.localScale;
		sprite4OrigScale = spriteLight4.transform.localScale;
		sprite4OrigRotation = spriteLight4.transform.localRotation;
		
		// Starts the pulse of light 3 toward 1.2 times its original scale. Its completion handler
		// keeps the loop going.
		iTween.ScaleTo(
			spriteLight3.gameObject,
			iTween.Hash(
				"scale", sprite3OrigScale * 1.2f,
				"time", SCALE_TWEEN_TIME_3,
				"islocal", true, 
				"easetype", iTween.EaseType.linear,
				"onComplete", "ScaleTweenCompleteHandle1",
				"onCompleteTarget", gameObject
				)
			);
		
		// Light 4 has no completion callback. It uses the same duration as light 3, so each time
		// light 3's handler fires it restarts light 4 as well, and the two stay in step.
		iTween.ScaleTo(
			spriteLight4.gameObject,
			iTween.Hash(
				"scale", sprite4OrigScale * 0.82f,
				"time", SCALE_TWEEN_TIME_3,
				"islocal", true, 
				"easetype", iTween.EaseType.linear
				)
			);
	}

	/// <summary>
	/// Second half of the pulse. Light 3 shrinks to 0.8 times its original scale, because the
	/// constant used as the factor is 0.8. Light 4 shrinks to 0.7, and then handler 2 is chained.
	/// </summary>
	void ScaleTweenCompleteHandle1()
	{
		iTween.ScaleTo(
			spriteLight3.gameObject,
			iTween.Hash(
				"scale", sprite3OrigScale * SCALE_TWEEN_TIME_3,
				"time", SCALE_TWEEN_TIME_3,
				"islocal", true, 
				"easetype", iTween.EaseType.linear,
				"onComplete", "ScaleTweenCompleteHandle2",
				"onCompleteTarget", gameObject
				)
			);
		
		iTween.ScaleTo(
			spriteLight4.gameObject,
			iTween.Hash(
				"scale", sprite4OrigScale * 0.7f,
				"time", SCALE_TWEEN_TIME_3,
				"islocal", true, 
				"easetype", iTween.EaseType.linear
				)
			);
	}
	
	/// <summary>
	/// Grows the lights back (3 to 1.2, 4 to 0.82) and chains handler 1 again, so the pulse runs
	/// until the object is destroyed.
	/// </summary>
	void ScaleTweenCompleteHandle2()
	{
		iTween.ScaleTo(
			spriteLight3.gameObject,
			iTween.Hash(
				"scale", sprite3OrigScale * 1.2f,
				"time", SCALE_TWEEN_TIME_3,
				"islocal", true, 
				"easetype", iTween.EaseType.linear,
				"onComplete", "ScaleTweenCompleteHandle1",
				"onCompleteTarget", gameObject
				)
			);
		
		iTween.ScaleTo(
			spriteLight4.gameObject,
			iTween.Hash(
				"scale", sprite4OrigScale * 0.82f,
				"time", SCALE_TWEEN_TIME_3,
				"islocal", true, 
				"easetype", iTween.EaseType.linear
				)
			);
	}

	// Update is called once per frame
	void Update () {
		// Degrees per second scaled by frame time. Light 1 turns at 50 and light 2 at -30, so they
		// spin in opposite directions at different rates.
		spriteLight1.transform.Rotate (new Vector3 (0, 0, 1), LIGHT_1_SPEED * Time.deltaTime);
		spriteLight2.transform.Rotate (new Vector3 (0, 0, 1), LIGHT_2_SPEED * Time.deltaTime);
	}
	
	/// <summary>
	/// Flies to a height set by the board's top row rather than by the marker's own position. After
	/// the flight it continues through FlyUpTweenCompleteHandle.
	/// </summary>
	public void FlyToRandomFruitEx()
	{
		Debug.Log ("FlyToRandomFruitEx  enter");
		
		spriteLight1.depth = 60;
		spriteLight2.depth = 60;
		spriteLight3.depth = 60;
		// Hides the row/column light and undoes any 90° turn from an earlier landing before the
		// flight starts.
		spriteLight4.alpha = 0.0f;
		spriteLight4.transform.localRotation = sprite4OrigRotation;
	
		GameEngine.GetInstance ().NotifyCubePowerFlyStarted ();

		// Shrinks the whole marker to 0.8 for the flight. FlyUpTweenCompleteHandle scales it back
		// to 1.
		iTween.ScaleTo(
			gameObject,
			iTween.Hash(
				"scale", new Vector3(SCALE_TWEEN_TIME_3, SCALE_TWEEN_TIME_3, SCALE_TWEEN_TIME_3),
				"time", SCALE_TWEEN_TIME_3,
				"islocal", true, 
				"easetype", iTween.EaseType.linear
				)
			);
		
		// Example: with CurrentTopRow 5 and tileHeight 80, the target y is 5*80-100 = 300.
		float offsetY = GameEngine.GetInstance ().CurrentTopRow * GameEngine.GetInstance ().tileHeight - FLY_OFFSET_Y;
		
		iTween.MoveTo(
			gameObject,
			iTween.Hash(
				"position", new Vector3 (transform.localPosition.x, offsetY, transform.localPosition.z),
				"time", FLY_UP_TWEEN_TIME,
				"islocal", true, 
				"easetype", iTween.EaseType.linear,
				"onComplete", "FlyUpTweenCompleteHandle",
				"onCompleteTarget", gameObject
				)
			);
	}

	public void FlyToRandomFruit()
	{
		Debug.Log ("FlyToRandomFruit  enter");

		spriteLight1.depth = 60;
		spriteLight2.depth = 60;
		spriteLight3.depth = 60;
		spriteLight4.alpha = 0.0f;
		spriteLight4.transform.localRotation = sprite4OrigRotation;
		
		GameEngine.GetInstance ().NotifyCubePowerFlyStarted ();

		iTween.ScaleTo(
			gameObject,
			iTween.Hash(
				"scale", new Vector3(SCALE_TWEEN_TIME_3, SCALE_TWEEN_TIME_3, SCALE_TWEEN_TIME_3),
				"time", SCALE_TWEEN_TIME_3,
				"islocal", true, 
				"easetype", iTween.EaseType.linear
				)
			);

		// Rises by 100, unless the marker is already near the top. Example: with tileHeight 80 and
		// panel y 100, the limit is 720-100-60 = 560. A marker at y 600 then moves down to 500
		// instead.
		float offsetY = transform.localPosition.y + FLY_OFFSET_Y;
		if (transform.localPosition.y > GameEngine.GetInstance ().tileHeight * 9 - 
			GameEngine.GetInstance ().GamePanel.transform.localPosition.y - 60) {
			offsetY = transform.localPosition.y - FLY_OFFSET_Y;
		}

		iTween.MoveTo(
			gameObject,
			iTween.Hash(
				"position", new Vector3 (transform.localPosition.x, offsetY, transform.localPosition.z),
				"time", FLY_UP_TWEEN_TIME,
				"islocal", true, 
				"easetype", iTween.EaseType.linear,
				"onComplete", "FlyUpTweenCompleteHandle",
				"onCompleteTarget", gameObject
				)
			);
	}

	void FlyUpTweenCompleteHandle()
	{
		int i;
		int j;
		
		// If no fruit is available, the flight ends here. The engine is told it stopped, and the
		// marker is removed.
		targetCubeObj = GameEngine.GetInstance ().GetARandomFruit (out i, out j);
		if (targetCubeObj == null) {
			GameEngine.GetInstance ().NotifyCubePowerFlyStopped ();
			Destroy(gameObject);
			return;
		}
		
		// The dive lasts 0.2s, but the scale back to 1 lasts 0.8s, so the marker is still growing
		// when it lands.
		iTween.MoveTo(
			gameObject,
			iTween.Hash(
				"position", GameEngine.GetInstance ().GetCubePosition(i, j),
				"time", FLY_DOWN_TWEEN_TIME,
				"islocal", true, 
				"easetype", iTween.EaseType.linear,
				"onComplete", "FlyDownTweenCompleteHandle",
				"onCompleteTarget", gameObject
				)
			);
		
		iTween.ScaleTo(
			gameObject,
			iTween.Hash(
				"scale", new Vector3(1, 1, 1),
				"time", SCALE_TWEEN_TIME_3,
				"islocal", true, 
				"easetype", iTween.EaseType.linear
				)
			);
	}
	
	void FlyDownTweenCompleteHandle()
	{
		// The target may have been destroyed during the dive. In that case the flight stops the
		// same way as when no fruit was found.
		if (targetCubeObj == null) {
			GameEngine.GetInstance ().NotifyCubePowerFlyStopped ();
			Destroy(gameObject);
			return;
		}
		
		// Parents the marker to the cube and centres it on the cube's origin, so it moves with the
		// cube from now on.
		transform.parent = targetCubeObj.transform;
		transform.localPosition = new Vector3 (0, 0, 0);
		
		spriteLight4.alpha = 1.0f;
		
		// Lowers the spinning lights and raises light 4 above them while the marker sits on the
		// cube.
		spriteLight1.depth = 0;
		spriteLight2.depth = 0;
		spriteLight3.depth = 0;
		spriteLight4.depth = 62;

		GameCube cube = targetCubeObj.GetComponent (typeof(GameCube)) as GameCube;
		// The int Range excludes 21, giving 1 to 20. Even values give type 1 and odd values give
		// type 2, ten cases each.
		int powerRand = UnityEngine.Random.Range(1, 21);
		int powerType = powerRand % 2 == 0 ? 1 : 2;
		Debug.Log ("FlyDownTweenCompleteHandle   stage=" + UserManager.GetInstance ().Stage);
		Debug.Log ("FlyDownTweenCompleteHandle   stage=" + GameEngine.GetInstance ().Stage3PowerFlag);
		// On stage 3, while the engine flag is set, the result is always type 2.
		if (UserManager.GetInstance ().Stage == 3 && GameEngine.GetInstance ().Stage3PowerFlag) {
			powerType = 2;
		}
		if (powerType == 2) {
			// Type 2 turns light 4 by 90°. FlyToRandomFruit resets this rotation on the next
			// flight.
			spriteLight4.transform.Rotate (new Vector3 (0, 0, 1), 90);
		}
		cube.NotifyCubePowerGen (gameObject, powerType);
		GameEngine.GetInstance ().NotifyCubePowerFlyStopped ();
	}
}
