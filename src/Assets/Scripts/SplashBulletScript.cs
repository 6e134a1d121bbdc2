/*
 * Flies a bullet with a trail toward TargetPos over a fixed number of frames, then triggers a
 * power gem blast at the target cube and removes itself. GameEngine's SplashBulletNum is raised in
 * Start and lowered on arrival, so it counts bullets in flight. Setting CubeScript also stores the
 * cube's grid coordinates, which give the blast position when the cube is null at arrival.
 */
using UnityEngine;

public class SplashBulletScript : MonoBehaviour {
	
	public GameObject trailPrefab;
	public Transform targetTransform;
	
	private GameCube cubeScript;
	public int cubeType;
	
	private Vector3 targetPos;
	private const float speed = 40.0f;
	

	private int tY;
	private int tX;
	
	private int FLY_FRAMES = 20;
	private int offsetDirection = 1;
	private int _frames;
	
	private float _targetX;
	private float _targetY;
	private int _output = 1;
	
	private float _speedFacter;
	private int powerFalg;
	
	public GameCube CubeScript {
		set {
			cubeScript = value;
			tX = cubeScript.GetCOX();
			tY = cubeScript.GetCOY();
		}
		get {
			return cubeScript;
		}
	}
	
	public Vector3 TargetPos {
		set {
			targetPos = value;
		}
		get {
			return targetPos;
		}
	}
	
	public int PowerFlag {
		set {
			powerFalg = value;
		}
		get {
			return powerFalg;
		}
	}
	
	
	public int Output {
		get {
			return _output; 
		}
		set {
			_output = value;
		}
	}
	
	// Use this for initialization
	void Start () {
		
		_frames = 0;
		offsetDirection = 2;
		
		GameEngine.GetInstance().SplashBulletNum++;

		// Pulls local z back by 10 before the trail child is attached at local z 2.
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 10.0f);

		GameObject trailEffect = (GameObject)GameObject.Instantiate(trailPrefab);
		trailEffect.transform.parent = transform;
		trailEffect.transform.localScale = new Vector3(1,1,1);
		trailEffect.transform.localPosition = new Vector3(0.0f,0.0f,2);
		TrailRenderer trailEffectScript=trailEffect.GetComponent(typeof(TrailRenderer)) as TrailRenderer; 
		trailEffectScript.startWidth = 0.035f;
		trailEffectScript.endWidth = 0.005f;
	}
	
	// Update is called once per frame
	void Update () {		
		_frames++;
		if(_frames < FLY_FRAMES){
			_speedFacter += (1 / 1000.0f);
			
			// Each frame covers the remaining distance divided by the frames left, so with
			// FLY_FRAMES 20 the step at frame 19 closes the whole x/y gap; position is re-read
			// every frame, so the sideways shift below is folded into the next step.
			float stepX = (TargetPos.x - transform.position.x) / (FLY_FRAMES - _frames);
			float stepY = (TargetPos.y - transform.position.y) / (FLY_FRAMES - _frames);

			transform.position = new Vector3(transform.position.x + stepX, transform.position.y + stepY, transform.position.z);
			if(offsetDirection==1) {
				transform.localPosition = new Vector3(transform.localPosition.x+(FLY_FRAMES-_frames)*4 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
			}
			else {
				// Start sets offsetDirection to 2, so this branch is the one that runs, shifting
				// local x by (20 - frame) * 4 * deltaTime, a push that shrinks as the bullet
				// nears.
				transform.localPosition = new Vector3(transform.localPosition.x-(FLY_FRAMES-_frames)*4 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
			}
		}else{
			gameObject.name = "unnamed";
			// Destroy takes effect at the end of the frame, so the code below still runs now.
			Destroy(gameObject);
			
			GameEngine.GetInstance().SplashBulletNum--;

			if(cubeScript != null) {
				MusicManager.GetInstance().PlaySE(13, 100, 3);
				cubeScript.DisplaySuperPowerLightAnim();
				cubeScript.OutputNum += 6;
				
				// Integer Random.Range excludes the upper bound, so this is an even choice between
				// passing 3 or 2.
				if(Random.Range(1, 3) == 1) {
					GameEngine.GetInstance().InvokePowerGemEx(cubeScript.GetCOX(), cubeScript.GetCOY(), 3, cubeScript, -1);
				}else {
					GameEngine.GetInstance().InvokePowerGemEx(cubeScript.GetCOX(), cubeScript.GetCOY(), 2, cubeScript, -1);
				}

				cubeScript.PowerFruitsLiveOneStepFlag = true;
				cubeScript.DestroyMeBySuperPower(false);
			}else{
				MusicManager.GetInstance().PlaySE(13, 100, 3);
				if(Random.Range(1, 3) == 1) {
					GameEngine.GetInstance().InvokePowerGemEx(tX, tY, 3, null, -1);
				}else {
					GameEngine.GetInstance().InvokePowerGemEx(tX, tY, 2, null, -1);
				}
			}
		}
	}
}
