/*
 * Moves a bullet, with a trail attached, from its spawn to the world position TargetPos over 60
 * frames, then destroys itself and calls StageManager.AddGatherType with GatherType. Both
 * properties must be set before the first Update. Start increments
 * GameEngine.FlyingGatherBulletNum, and arrival decrements it.
 */
using UnityEngine;

public class GatherGeneralBulletScript : MonoBehaviour {
	private const float speed = 400.0f;
	int offsetDirection = 1;

	public GameObject trailPrefab;

	Vector3 targetPos;
	int gatherType;


	int _frames;
	
	private int FLY_FRAMES = 60;
	private float _speedFacter;
	
	public Vector3 TargetPos
	{
		set
		{
			targetPos = value;
		}
		get
		{
			return targetPos;
		}
	}
	
	public int GatherType
	{
		set
		{
			gatherType = value;
		}
		get
		{
			return gatherType;
		}
	}
	
	void Start () {
		_frames = 0;

		offsetDirection = 2;
		GameEngine.GetInstance ().FlyingGatherBulletNum ++;
		
		// Shifting local z by -10 pulls the bullet toward the camera.
		transform.localPosition = new Vector3 (transform.localPosition.x, 
		                                       transform.localPosition.y,
		                                       transform.localPosition.z -10);
		
		
		// The trail is a child 2 units behind in local z, tapering from width 0.02 to 0.001.
		GameObject trailObj = (GameObject)Instantiate (trailPrefab);
		trailObj.transform.parent = transform;
		trailObj.transform.localScale = new Vector3 (1, 1, 1);
		
		trailObj.transform.localPosition = new Vector3 (0, 0, 2);

		TrailRenderer trailRenderer = trailObj.GetComponent (typeof(TrailRenderer)) as TrailRenderer;
		trailRenderer.startWidth = 0.02f;
		trailRenderer.endWidth = 0.001f;
		
	}

	void Update () {
		_frames ++;
		if (_frames < FLY_FRAMES) {
			_speedFacter += 0.001f;
			// Dividing the remaining gap by the frames left spreads the move evenly: half the gap
			// at frame 58 and all of it at frame 59.
			float xSpeed = (TargetPos.x - transform.position.x) / (FLY_FRAMES - _frames);
			float ySpeed = (TargetPos.y - transform.position.y) / (FLY_FRAMES - _frames);

			transform.position = new Vector3 (transform.position.x + xSpeed, transform.position.y + ySpeed, transform.position.z);

			// A sideways drift of (60 - frames) * 4 * deltaTime is added after the straight step.
			// With offsetDirection set to 2 in Start, the drift is always to the left, and it
			// fades near the end.
			if (offsetDirection == 1) {
				transform.localPosition = new Vector3 (transform.localPosition.x + (FLY_FRAMES - _frames) * 4 * Time.deltaTime, 
				                                       transform.localPosition.y, transform.localPosition.z);
			} else {
				transform.localPosition = new Vector3 (transform.localPosition.x - (FLY_FRAMES - _frames) * 4 * Time.deltaTime, 
				                                       transform.localPosition.y, transform.localPosition.z);
			}
		} else {
			transform.name = "unnamed";
			Destroy (gameObject);
			GameEngine.GetInstance ().FlyingGatherBulletNum --;
			StageManager.GetInstance ().AddGatherType (gatherType);
		}
	}
}
