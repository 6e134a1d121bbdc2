/*
 * Animates a spinning prop sprite that flies toward a target over 60 frames and then applies a
 * power effect to a cube. Start raises GameEngine's FlyingPropsNum and the last frame lowers it,
 * so the count tracks the props still in flight. Each frame pulls the prop a growing fraction of
 * the remaining distance and adds a sideways local x drift that shrinks to zero at the end.
 */
using UnityEngine;

public class Props3PowerScript : MonoBehaviour {
	private const float speed = 56.0f;
	public Transform targetTransform;
	public GameCube cubeScript;
	public int cubeType;
	
	private UISprite _sprite;
	private int _frames;

	private float _targetX;
	private float _targetY;
	private const int FLY_FRAMES=60;

	private float _speedFacter;


	private int powerFalg;

	public int PowerFlag{
		get{
			return powerFalg;
		}
		set{
			powerFalg=value;
		}			
	}

    private int offsetDirection = 1;

	private int _output = 1;
	
	public int Output{
		get{
			return _output;
		}
		set{
			_output=value;
		}
	}


	// Use this for initialization
	void Start () {
		_frames = 0;
		
		// Integer Random.Range excludes the maximum, so this is 1 or 2: 1 drifts right and 2
		// drifts left.
		offsetDirection=Random.Range(1,3);
		
		_sprite = (UISprite) this.GetComponent(typeof(UISprite));
		_sprite.MakePixelPerfect();
		
		GameEngine ge=GameEngine.GetInstance();
		ge.FlyingPropsNum++;
		
	}
	
	// Update is called once per frame
	void Update () {
		_frames++;
		
		this.transform.Rotate(new Vector3(0,0,1),640 * Time.deltaTime);
		
		
		if (_frames  < FLY_FRAMES) {
            // On frame n the prop moves n × 0.008 of the remaining gap, for example 0.08 at frame
            // 10 and 0.472 at frame 59, so it speeds up as it closes in.
            _speedFacter += 0.008f;
			
			float doffsetX=(targetTransform.position.x - this.transform.position.x)*_speedFacter;
			float doffsetY=(targetTransform.position.y - this.transform.position.y)*_speedFacter;

			this.transform.position = new Vector3(this.transform.position.x+doffsetX, this.transform.position.y+doffsetY, this.transform.position.z);
            if (offsetDirection == 1)
            {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x + (FLY_FRAMES - _frames) * 30 * Time.deltaTime, this.transform.localPosition.y, this.transform.localPosition.z);
            }
            else
            {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x - (FLY_FRAMES - _frames) * 30 * Time.deltaTime, this.transform.localPosition.y, this.transform.localPosition.z);
            }
		}
		else {
			this.gameObject.name = "unnamed";
			Destroy(this.gameObject);
			GameEngine ge=GameEngine.GetInstance();
			ge.FlyingPropsNum--;

			
			if(cubeScript!=null){
					cubeScript.DisplaySuperPowerLightAnim();



				// Flags 1 to 3 turn the cube into that power cube and 5 adds nothing. Flag -2 only
				// increments OutputNum and returns before the cube is destroyed. Any other value
				// falls through to the destroy step.
				switch(powerFalg){
				case 3:	
					cubeScript.ChangeToPowerCube(3);
					break;	
				case 2:	
					cubeScript.ChangeToPowerCube(2);
					break;
				case 1:	
					cubeScript.ChangeToPowerCube(1);
					break;				
				case 5:	


					break;
				case -2:	
					cubeScript.OutputNum++;
					return;
				}

				cubeScript.PowerFruitsLiveOneStepFlag=true;
				
				cubeScript.DestroyMeBySuperPower(false);
			}
			
			
		}
		
		
	}
	
	

}
