/*
 * Moves a particle dot toward the target given by SetTarget, easing each frame by a fraction of
 * the remaining distance. After RampDown it scales the emission down from its original rates and
 * destroys its object on the 150th frame of the ramp.
 */
using UnityEngine;

public class DotMoveTo : MonoBehaviour {
	
	private Vector3 _dest;
	
	private const float DEFAULT_X_SPEED = 0.05f;
	private const float DEFAULT_Y_SPEED = 0.1f;
	
	private float _xSpeed = DEFAULT_X_SPEED;
	private float _ySpeed = DEFAULT_Y_SPEED;
	
	private const float SPEED_X_FACTOR = 0.05f;
	private const float SPEED_Y_FACTOR = 0.1f;
	
	private bool rampDownFlag = false;
	
	private int rampDownFrameCount = 0;
	
	private float rampDownTime = 1.0f;
	
	private float origMinEmission;
	private float origMaxEmission;
	
	// Use this for initialization
	void Start () {
		_xSpeed = DEFAULT_X_SPEED;
		_ySpeed = DEFAULT_Y_SPEED;
		
		origMinEmission = GetComponent<ParticleEmitter>().minEmission;
		origMaxEmission = GetComponent<ParticleEmitter>().maxEmission;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Each frame moves 5% of the remaining x gap and 10% of the remaining y gap, so the dot
		// slows as it nears the target. For example, a 2-unit y gap gives a 0.2 step.
		_xSpeed = (_dest.x - transform.localPosition.x) * SPEED_X_FACTOR;
		_ySpeed = (_dest.y - transform.localPosition.y) * SPEED_Y_FACTOR;
		
		transform.Translate(_xSpeed , _ySpeed , 0);
		
		if (rampDownFlag)
		{
			rampDownFrameCount++;
			
			GetComponent<ParticleEmitter>().minEmission = origMinEmission * rampDownTime;
			GetComponent<ParticleEmitter>().maxEmission = origMaxEmission * rampDownTime;
			
			// rampDownTime starts at 1, so emission falls to zero after about one second of frame
			// time and stays clamped at 0.
			rampDownTime -= Time.deltaTime;
			
			if (rampDownTime < 0)
				rampDownTime = 0;
			
			// Destruction is tied to the frame count, not to the emission reaching zero.
			if (rampDownFrameCount == 150)
			{
				Debug.Log("Destroy dots");
				Destroy(gameObject.transform.gameObject);
			}		
		}
	}
	
	public void SetTarget(float x , float y , float z)
	{
		_dest = new Vector3(x, y, z);
	}
	
	public void RampDown()
	{
		rampDownFlag = true;
	}
}
