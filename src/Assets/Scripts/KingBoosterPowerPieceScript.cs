/*
 * Flies a booster piece to a target position and acts on a target cube when it lands. Start runs
 * the move and a stretch-scale together for TWEEN_TIME, and tints the sprite according to
 * PowerFlag. iTween then calls MoveTweenCompleteHandle by name, which shrinks the piece. When that
 * finishes it calls ScaleTweenCompleteHandle, which applies the flag's effect to the GameCube on
 * CubeObj and destroys the piece. TargetPos, PowerFlag and CubeObj must be assigned before Start
 * runs, because Start reads them only once.
 */
using UnityEngine;

public class KingBoosterPowerPieceScript : MonoBehaviour {

	/// <summary>
	/// Shared by all three tweens, so the piece lives about 0.3 seconds: 0.15 for the move and
	/// stretch together, then 0.15 for the shrink.
	/// </summary>
	private const float TWEEN_TIME = 0.15f;

	private UISprite _sprite;

	public Vector3 TargetPos{
		set{ targetPos = value;}
		get{ return targetPos;}
	}

	private int targetX;
	private int targetY;

	private Vector3 targetPos;

	public int PowerFlag{
		set{ powerFalg = value;}
		get{ return powerFalg;}
	}

	private int powerFalg;

	public GameObject CubeObj{
		set{ cubeObj = value; }
		get{ return cubeObj; }
	}
	
	private GameObject cubeObj;

	// Use this for initialization
	void Start () {
		//++++++++move 
		iTween.MoveTo(this.gameObject,iTween.Hash("position",targetPos,"time",TWEEN_TIME,"islocal",true,"easetype",iTween.EaseType.linear,"onComplete","MoveTweenCompleteHandle","onCompleteTarget",this.gameObject)); 
		iTween.ScaleTo(this.gameObject,iTween.Hash("scale",new Vector3(100.0f,40.0f,1.0f),"time",TWEEN_TIME,"islocal",true,"easetype",iTween.EaseType.linear));

		this._sprite = GetComponent (typeof(UISprite)) as UISprite;

		// Flags 2 to 5 each get a tint. Any other flag, including 6, keeps the sprite's existing
		// color.
		switch (PowerFlag) {
		case(2):
			this._sprite.color = new Color(1.0f,1.0f,0.0f,1.0f);
			break;
		case(3):
			this._sprite.color = new Color(1.0f,0.0f,0.0f,1.0f);
			break;
		case(4):
			this._sprite.color = new Color(0.0f,1.0f,0.0f,1.0f);
			break;
		case(5):
			this._sprite.color = new Color(1.0f,0.0f,1.0f,1.0f);
			break;
		default:
			break;
		}
		
	}

	/// <summary>
	/// Chained from the move tween's onComplete. It shrinks the piece to (8, 2, 1) and then chains
	/// to ScaleTweenCompleteHandle.
	/// </summary>
	void MoveTweenCompleteHandle(){
		iTween.ScaleTo(this.gameObject,iTween.Hash("scale",new Vector3(8.0f,2.0f,1.0f),"time",TWEEN_TIME,"islocal",true,"easetype",iTween.EaseType.linear,"onComplete","ScaleTweenCompleteHandle","onCompleteTarget",this.gameObject)); 
	}
	
	void ScaleTweenCompleteHandle(){

		if (cubeObj != null) {
			GameCube script = cubeObj.GetComponent (typeof(GameCube)) as GameCube;
			script.DisplaySuperPowerLightAnim ();

			// Flags 2 to 4 destroy the cube, while 5 and 6 raise its OutputNum by one. Any other
			// flag only plays the light animation.
			switch (powerFalg) {
			case(2):
				script.DestroyMeByPower (false);
				break;
			case(3):
				script.DestroyMeByPower (false);
				break;
			case(4):
				script.DestroyMeByPower (false);
				break;
			case(5):
				script.OutputNum ++;
				break;
			case(6):
				script.OutputNum ++;
				break;
			default:
				break;
			}
		}

		// Runs whether or not a cube was set, so the piece always removes itself once the shrink
		// ends.
		Destroy (this.gameObject);
	}



	// Update is called once per frame
	void Update () {
	
	}
}
