/*
 * Animates a glowing power orb and flies it onto a random fruit cube, where it hands its power
 * type to that cube's GameCube script. From Start, two light sprites spin every frame, and two
 * others pulse through scale tweens that call back into each other in an endless loop.
 * FlyToRandomFruit or FlyToRandomFruitEx begins the flight: it tells the engine the flight has
 * started, shrinks the orb and moves it vertically. FlyUpTweenCompleteHandle then asks the engine
 * for a target and moves onto it, and FlyDownTweenCompleteHandle attaches to the cube and passes
 * on the power. Every exit from the flight calls NotifyCubePowerFlyStopped before the orb destroys
 * itself.
 */
using UnityEngine;

public class CubePowerScript : MonoBehaviour {
	public bool magicFlag = false;
	private UISprite spriteLight1;
	private UISprite spriteLight2;
	private	UISprite spriteLight3;
	private	UISprite spriteLight4;

	/// <summary>
	/// Degrees per second about the z axis; the negative value spins the second light the opposite
	/// way.
	/// </summary>
	private const int LIGHT_1_SPEED = 50;
	private const int LIGHT_2_SPEED = -30;

	private bool scaleFlag3 = true;

	/// <summary>
	/// Original scales captured in Start, so each pulse targets a fixed multiple of the starting
	/// size rather than compounding.
	/// </summary>
	private Vector3 sprite3OrigScale;
	private Vector3 sprite4OrigScale;
	private Quaternion sprite4OrigRotation;

	/// <summary>
	/// Serves both as a tween duration in seconds and as a scale factor, for example shrinking
	/// light 3 to 0.8x and the whole orb to 0.8.
	/// </summary>
	private const float SCALE_TWEEN_TIME_3 = 0.8f;
	private int _powerType;
	private GameObject targetCubeObj;

	/// <summary>
	/// Write-only; the value is passed to NotifyCubePowerGenEx on landing, so set it before the
	/// flight ends.
	/// </summary>
	public int PowerType {set{this._powerType = value;}}

	private const float FLY_UP_TWEEN_TIME = 1.8f;
	private const float FLY_DOWN_TWEEN_TIME = 0.2f; 

	private const int FLY_OFFSET_Y = 100;

	// Use this for initialization
	void Start () {
		spriteLight1 = transform.Find("powerLight1").GetComponent(typeof(UISprite)) as UISprite;
		spriteLight2 = transform.Find("powerLight2").GetComponent(typeof(UISprite)) as UISprite;
		spriteLight3 = transform.Find("powerLight3").GetComponent(typeof(UISprite)) as UISprite;
		spriteLight4 = transform.Find("powerLight4").GetComponent(typeof(UISprite)) as UISprite;
		
		spriteLight1.depth = 0;
		spriteLight2.depth = 0;
		spriteLight3.depth = 0;
		spriteLight4.depth = 1;
		
		spriteLight4.alpha = 0;
		
		this.sprite3OrigScale = spriteLight3.transform.localScale;
		this.sprite4OrigScale = spriteLight4.transform.localScale;
		this.sprite4OrigRotation = spriteLight4.transform.localRotation;
		// Light 3 grows to 1.2x over 0.8 s, and its completion callback shrinks it to 0.8x; the
		// next callback grows it again, looping until the object is destroyed. Light 4 has no
		// callback and alternates 0.82x and 0.7x in step with light 3.
		iTween.ScaleTo(spriteLight3.gameObject, iTween.Hash(
			"scale", this.sprite3OrigScale * 1.2f,
			"time", SCALE_TWEEN_TIME_3,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"onComplete", "ScaleTweenCompleteHandle1",
			"onCompleteTarget", gameObject)
		);
		
		iTween.ScaleTo(spriteLight4.gameObject, iTween.Hash(
			"scale", this.sprite4OrigScale * 0.82f,
			"time", SCALE_TWEEN_TIME_3,
			"islocal", true,
			"easetype", iTween.EaseType.linear)
		);
	}
	
	private void ScaleTweenCompleteHandle1(){
		iTween.ScaleTo(spriteLight3.gameObject, iTween.Hash(
			"scale", this.sprite3OrigScale * SCALE_TWEEN_TIME_3,
			"time", SCALE_TWEEN_TIME_3,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"onComplete", "ScaleTweenCompleteHandle2",
			"onCompleteTarget", gameObject)
		);
		
		iTween.ScaleTo(spriteLight4.gameObject, iTween.Hash(
			"scale", this.sprite4OrigScale * (1 - 0.3f),
			"time", SCALE_TWEEN_TIME_3,
			"islocal", true,
			"easetype", iTween.EaseType.linear)
		);
	}
	
	private void ScaleTweenCompleteHandle2(){
		iTween.ScaleTo(spriteLight3.gameObject, iTween.Hash(
			"scale", this.sprite3OrigScale * 1.2f,
			"time", SCALE_TWEEN_TIME_3,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"onComplete", "ScaleTweenCompleteHandle1",
			"onCompleteTarget", gameObject)
		);
		
		iTween.ScaleTo(spriteLight4.gameObject, iTween.Hash(
			"scale", this.sprite4OrigScale * 0.82f,
			"time", SCALE_TWEEN_TIME_3,
			"islocal", true,
			"easetype", iTween.EaseType.linear)
		);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Scaling by deltaTime makes the spin independent of frame rate: light 1 turns 50 degrees
		// per second.
		spriteLight1.transform.Rotate(new Vector3(0, 0, 1), LIGHT_1_SPEED * Time.deltaTime);
		spriteLight2.transform.Rotate(new Vector3(0, 0, 1), LIGHT_2_SPEED * Time.deltaTime);
	}
	
	/// <summary>
	/// Uses the sprite fields filled in by Start. FlyToRandomFruit looks them up itself instead.
	/// </summary>
	public void FlyToRandomFruitEx(){
		Debug.Log ("FlyToRandomFruitEx  enter");
		// Higher depth draws the lights over lower-depth widgets while the orb flies.
		spriteLight1.depth = 60;
		spriteLight2.depth = 60;
		spriteLight3.depth = 60;
		spriteLight4.alpha = 0;
		
		spriteLight4.transform.localRotation = this.sprite4OrigRotation;
	
		GameEngine.GetInstance().NotifyCubePowerFlyStarted ();
		
		iTween.ScaleTo(this.gameObject, iTween.Hash(
			"scale", new Vector3(SCALE_TWEEN_TIME_3, SCALE_TWEEN_TIME_3, SCALE_TWEEN_TIME_3),
			"time", SCALE_TWEEN_TIME_3,
			"islocal", true,
			"easetype", iTween.EaseType.linear)
		);
		
		// Targets a point 100 units below the current top row; with CurrentTopRow 5 and tileHeight
		// 80, the target is 400 - 100 = 300.
		float targetPosY = GameEngine.GetInstance().CurrentTopRow * GameEngine.GetInstance().tileHeight - FLY_OFFSET_Y;
		
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", new Vector3(transform.localPosition.x, targetPosY, transform.localPosition.z),
			"time", FLY_UP_TWEEN_TIME,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"onComplete", "FlyUpTweenCompleteHandle",
			"onCompleteTarget", gameObject)
		);		
	}
	
	public void FlyToRandomFruit(){
		// Finds the sprites again, so this path works without relying on Start having run.
		spriteLight1 = transform.Find("powerLight1").GetComponent(typeof(UISprite)) as UISprite;
		spriteLight2 = transform.Find("powerLight2").GetComponent(typeof(UISprite)) as UISprite;
		spriteLight3 = transform.Find("powerLight3").GetComponent(typeof(UISprite)) as UISprite;
		spriteLight4 = transform.Find("powerLight4").GetComponent(typeof(UISprite)) as UISprite;
		
		spriteLight1.depth = 60;
		spriteLight2.depth = 60;
		spriteLight3.depth = 60;
		spriteLight4.alpha = 0;
		
		spriteLight4.transform.localRotation = this.sprite4OrigRotation;
		
		GameEngine.GetInstance().NotifyCubePowerFlyStarted ();
	
		iTween.ScaleTo(this.gameObject, iTween.Hash(
			"scale", new Vector3(SCALE_TWEEN_TIME_3, SCALE_TWEEN_TIME_3, SCALE_TWEEN_TIME_3),
			"time", SCALE_TWEEN_TIME_3,
			"islocal", true,
			"easetype", iTween.EaseType.linear)
		);
		
		// Rises by 100 units unless the orb is near the top. With tileHeight 80 and a GamePanel y
		// of 100, the threshold is 720 - 100 - 60 = 560, so an orb at y 600 moves down to 500
		// instead.
		float targetPosY = transform.localPosition.y + FLY_OFFSET_Y;
		if(transform.localPosition.y > GameEngine.GetInstance().tileHeight * 9 - GameEngine.GetInstance().GamePanel.transform.localPosition.y - 60){
			targetPosY = transform.localPosition.y - FLY_OFFSET_Y;
		}
		
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", new Vector3(transform.localPosition.x, targetPosY, transform.localPosition.z),
			"time", FLY_UP_TWEEN_TIME,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"onComplete", "FlyUpTweenCompleteHandle",
			"onCompleteTarget", gameObject)
		);
	}
	
	private void FlyUpTweenCompleteHandle(){
		int row, colum;
		
		// The engine picks the target and returns its cell through row and colum, which are used
		// to find the landing position.
		this.targetCubeObj = GameEngine.GetInstance().GetARandomFruitForPower(out row, out colum);

		// If no fruit is available, the flight ends here and the orb is removed without granting a
		// power.
		if(targetCubeObj == null){
			GameEngine.GetInstance().NotifyCubePowerFlyStopped ();
			Destroy(this.gameObject);
			return;
		}
		
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", GameEngine.GetInstance().GetCubePosition(row, colum),
			"time", FLY_DOWN_TWEEN_TIME,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"onComplete", "FlyDownTweenCompleteHandle",
			"onCompleteTarget", gameObject)
		);	
		
		// Restores full scale over 0.8 s while the 0.2 s move runs, so the move finishes first.
		iTween.ScaleTo(this.gameObject, iTween.Hash(
			"scale", Vector3.one,
			"time", SCALE_TWEEN_TIME_3,
			"islocal", true,
			"easetype", iTween.EaseType.linear)
		);
	}
	
	private void FlyDownTweenCompleteHandle(){
		// The target may be destroyed during the move; Unity's null check also reports destroyed
		// objects as null.
		if(this.targetCubeObj == null){
			GameEngine.GetInstance().NotifyCubePowerFlyStopped ();
			Destroy(this.gameObject);
			return;
		}
		
		// Parenting to the cube keeps the orb on it; a zero local position centres it.
		transform.parent = this.targetCubeObj.transform;
		transform.localPosition = new Vector3(0, 0, 0);
		
		spriteLight4.alpha = 1;
		
		spriteLight1.depth = 0;
		spriteLight2.depth = 0;
		spriteLight3.depth = 0;
		spriteLight4.depth = 62;
		
		GameCube cubeScript = this.targetCubeObj.GetComponent(typeof(GameCube)) as GameCube;
		
		// The upper bound of the integer Random.Range is exclusive, giving 1 to 20: ten even and
		// ten odd values, so each type has a 50% chance.
		int rRes = Random.Range(1, 21);
		int type = rRes % 2 == 0 ? 1 : 2;//2个能力的出现概率是一样的
		
		Debug.Log("FlyDownTweenCompleteHandle   stage=" + UserManager.GetInstance().Stage);
		Debug.Log("FlyDownTweenCompleteHandle   stage=" + GameEngine.GetInstance().Stage3PowerFlag);
		
		// On stage 3, with the engine flag set, type 2 is forced.
		if(UserManager.GetInstance().Stage == 3 && GameEngine.GetInstance().Stage3PowerFlag){
			type = 2;
		}
		
		// The type only turns light 4 by 90 degrees; the cube receives _powerType, not this value.
		if(type == 2){
			spriteLight4.transform.Rotate(new Vector3(0, 0, 1), 90);			
		}	
		
		cubeScript.NotifyCubePowerGenEx(this._powerType);

		GameEngine.GetInstance().NotifyCubePowerFlyStopped ();
		
		Destroy(this.gameObject);
	}
}
