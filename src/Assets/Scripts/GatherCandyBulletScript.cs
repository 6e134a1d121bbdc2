/*
 * Hops a bullet twice under gravity from where it spawns, then pulls it toward targetTransform for
 * 60 frames while shrinking it. At the end it plays a sound and reports cubeType and Output
 * through StageManager.AddGatherTypeN. Start increments GameEngine.FlyingGatherBulletNum, and each
 * path that destroys the bullet decrements it once. LeftFlag must be set before Start, because
 * Start reads it to pick the horizontal direction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GatherCandyBulletScript : MonoBehaviour {
	private const float speed = 56.0f;
	int offsetDirection = 1;
	
	public Transform targetTransform;
	int _frames;
	public int cubeType;
	
	private const int FLY_FRAMES = 60;
	private float _speedFacter;
	
	private bool _fallingFlag = true;
	private const float X_OFFSET_FACTOR = 0.3f;
	private const float Y_OFFSET_FACTOR = 0.25f;
	
	private const float FALLING_TIME = 0.25f;
	private const float FALL_X_SPEED = -36.0f;
	private const float FALL_Y_SPEED = -150.0f;

	private const int STATE_PHASE_1 = 1;
	private const int STATE_PHASE_2 = 2;
	private const int STATE_PHASE_3 = 3;

	private const int SPEED_X_MIN = 100;
	private const int SPEED_X_MAX = 200;
	private const int SPEED_Y_MIN = 200;
	private const int SPEED_Y_MAX = 600;
	private const int SPEED_G = 1400;

	private int _state = STATE_PHASE_1;
	private bool _leftFlag = true;
	private float ySpeed;
	private float xSpeed;
	private float startYSpeed;

	private Vector3 origPos;

	
	public bool LeftFlag
	{
		set
		{
			_leftFlag = value;
		}
		get
		{
			return _leftFlag;
		}
	}

	private int _output = 1;
	
	public int Output
	{
		set
		{
			_output = value;
		}
		get
		{
			return _output;
		}
	}

	void Start () {
		_frames = 0;
		
		offsetDirection = Random.Range(1, 3);
		offsetDirection = 2;
		
		_fallingFlag = true;
		
		GameEngine.GetInstance ().FlyingGatherBulletNum ++;

		// Random.Range with ints excludes its maximum. A left bullet gets xSpeed in -200..99, so
		// it can still drift right; a right bullet gets 100..199.
		if (_leftFlag) {
			xSpeed = Random.Range(-SPEED_X_MAX, SPEED_X_MIN);
		} else {
			xSpeed = Random.Range(SPEED_X_MIN, SPEED_X_MAX);
		}
		// The launch speed is kept in startYSpeed so the second hop can reuse half of it.
		ySpeed = startYSpeed = (int)Random.Range(SPEED_Y_MIN, SPEED_Y_MAX);
		
		// origPos.y acts as the floor that ends each hop.
		origPos = transform.localPosition;
	}
	
	IEnumerator StartFallCo()
	{
		yield return new WaitForSeconds(FALLING_TIME);
		_fallingFlag = false;
	}
	
	void Update () {
		if (targetTransform == null) {
			Destroy(gameObject);
			GameEngine.GetInstance ().FlyingGatherBulletNum --;
			return;
		}

		// Phase 1 is a projectile arc with gravity of 1400 units/s². On landing, the second hop
		// starts with half the launch speed and half the horizontal speed. For example, a launch
		// at 400 gives a second hop at 200.
		if (_state == STATE_PHASE_1) {
			transform.localPosition += new Vector3 (xSpeed * Time.deltaTime,  ySpeed * Time.deltaTime, 0);
			ySpeed -= SPEED_G * Time.deltaTime;

			if (transform.localPosition.y <= origPos.y) {
				ySpeed = startYSpeed / 2;
				_state = STATE_PHASE_2;
				xSpeed /= 2;
			}
			return;
		} else if (_state == STATE_PHASE_2) {
			transform.localPosition += new Vector3 (xSpeed * Time.deltaTime,  ySpeed * Time.deltaTime, 0);
			ySpeed -= SPEED_G * Time.deltaTime;
			
			if (transform.localPosition.y <= origPos.y) {
				_state = STATE_PHASE_3;
			}
			// Returning here keeps the homing code from running in the same frame as a hop.
			return;
		}

		// Each frame the bullet covers a growing fraction of the remaining gap: 0.008 at frame 1
		// and 0.472 at frame 59. Its scale falls from about 1.19 to about 0.61 over the same
		// frames.
		_frames ++;
		if (_frames < FLY_FRAMES) {
			_speedFacter += 0.008f;
			float xSpeed = (targetTransform.position.x - transform.position.x) * _speedFacter;
			float ySpeed = (targetTransform.position.y - transform.position.y) * _speedFacter;
			
			transform.position = new Vector3 (transform.position.x + xSpeed, transform.position.y + ySpeed, transform.position.z);
			
			transform.localScale = new Vector3((FLY_FRAMES - _frames) * 0.6f/FLY_FRAMES + 0.6f, 
			                                   (FLY_FRAMES -_frames) * 0.6f/FLY_FRAMES + 0.6f, 
			                                   (FLY_FRAMES -_frames) * 0.6f/FLY_FRAMES + 0.6f);

			// This downward nudge is 14.75 units at frame 1 and 0.25 at frame 59, which bends the
			// path.
			transform.localPosition = new Vector3 (transform.localPosition.x, 
			                                       transform.localPosition.y -(FLY_FRAMES - _frames) * Y_OFFSET_FACTOR, 
			                                       transform.localPosition.z);
		} else {
			MusicManager.GetInstance ().PlaySE (5, 100, 3);
			transform.name = "unnamed";
			// Destroy takes effect after this frame, so the counter update and the award below
			// still run.
			Destroy (gameObject);
			GameEngine.GetInstance ().FlyingGatherBulletNum --;
			StageManager.GetInstance ().AddGatherTypeN (cubeType, _output);
		}
	}
}
