/*
 * A trail that flies to a cube and then changes it according to PowerFlag. Start runs a move tween
 * and a stretch tween together. The move tween's completion fires a quick shrink. The shrink's
 * completion converts the cube, triggers its destruction step and removes the trail. TargetPos,
 * PowerFlag and CubeObj must be set before Start runs, because Start reads targetPos straight
 * away.
 */
using UnityEngine;

public class SuperPowerScript1 : MonoBehaviour
{
	private const float TWEEN_TIME = 0.15f;
	public GameObject trailPrefab;
	int targetX;
	int targetY;
	Vector3 targetPos;
	int powerFalg;
	GameObject cubeObj;
	GameCube cubeBaseScript;

	public Vector3 TargetPos{
		get{ return targetPos;}
		set{ targetPos = value;}
	}

	public int PowerFlag{
		get{ return powerFalg;}
		set{ powerFalg = value;}
	}

	public GameObject CubeObj{
		get{ return cubeObj;}
		set{ cubeObj = value;}
	}

	public GameCube CubeBaseScript{
		get{ return cubeBaseScript;}
		set{ cubeBaseScript = value;}
	}
	// Use this for initialization
	void Start () {
		// Both tweens take TWEEN_TIME, but only the move tween has a callback. The "onComplete"
		// names must match the handler methods, because iTween calls them by name on this
		// GameObject.
		iTween.MoveTo(this.gameObject, iTween.Hash("position", this.targetPos, "time", TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "MoveTweenCompleteHandle", "onCompleteTarget", this.gameObject));
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(100f, 40f, 1f), "time", TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.linear));
	}
	
	void ScaleTweenCompleteHandle () {
		// With no cube set, the trail is simply destroyed.
		if (cubeObj != null) 
		{
			GameCube cube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
			cube.DisplaySuperPowerLightAnim();
			// The column and colour flags convert nothing, but the light animation and the destroy
			// call below still run.
			switch(powerFalg)
			{
			case (int)GameConstants.SPECIAL_TYPE_BOMBX_CREATE_FLAG:
				cube.ChangeToPowerCube((int)GameConstants.POWER_CUBE_BOMB_X);
				break;
			case (int)GameConstants.SPECIAL_TYPE_BOMBPLUS_CREATE_FLAG:
				cube.ChangeToPowerCube((int)GameConstants.POWER_CUBE_BOMB_PLUS);
				break;
			case (int)GameConstants.SPECIAL_TYPE_ROW_ELIMI_CREATE_FLAG:
				cube.ChangeToPowerCube((int)GameConstants.POWER_CUBE_ROW_ELIMI);
				break;
			case (int)GameConstants.SPECIAL_TYPE_COLUMN_ELIMI_CREATE_FLAG:
				break;
			case (int)GameConstants.SPECIAL_TYPE_COLOR_ELIMI_CREATE_FLAG:
				break;
			}
			cube.PowerFruitsLiveOneStepFlag = true;
			// The live-one-step flag is set before DestroyMeBySuperPower is called.
			cube.DestroyMeBySuperPower(false);
		}
		Destroy(this.gameObject);
	}
	void MoveTweenCompleteHandle () {
		// The shrink takes 0.075 s, half the move time, and then chains to
		// ScaleTweenCompleteHandle.
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(8f, 2f, 1f), "time", 0.075f, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "ScaleTweenCompleteHandle", "onCompleteTarget", this.gameObject)); 
	}

	void Update () {
	}
}
