/*
 * Drops a bullet down and left for FALLING_TIME seconds, then homes it onto targetTransform for 60
 * frames while shrinking it and bending its path. At the end it plays a sound, calls
 * StageManager.AddGatherTypeN with cubeType and Output, and decrements
 * GameEngine.FlyingGatherBulletSpriteNum. The counter is also decremented if the target disappears
 * first. The StartFallCo coroutine clears _fallingFlag to switch from the fall to homing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GatherGeneralSpriteBulletScript : MonoBehaviour {
	private const float speed = 56.0f;
	int offsetDirection = 1;
	
	public Transform targetTransform;
	int _frames;
	float _targetX;
	float _targetY;
	public int cubeType;
	
	private const int FLY_FRAMES = 60;
	private float _speedFacter;
	
	private bool _fallingFlag = true;
	private const float X_OFFSET_FACTOR = 0.3f;
	private const float Y_OFFSET_FACTOR = 0.25f;
	
	private const float FALLING_TIME = 0.25f;
	private const float FALL_X_SPEED = -36.0f;
	private const float FALL_Y_SPEED = -150.0f;
	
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
		// The coroutine is started by its name as a string, so renaming StartFallCo breaks the
		// switch to homing.
		StartCoroutine("StartFallCo");
	}

	IEnumerator StartFallCo()
	{
		yield return new WaitForSeconds(FALLING_TIME);
		_fallingFlag = false;
	}
	
	void Update () {
		if (targetTransform == null) {
			Destroy(gameObject);
			GameEngine.GetInstance ().FlyingGatherBulletSpriteNum --;
			return;
		}

		// During the fall, the bullet moves at a fixed local velocity of (-36, -150) units per
		// second.
		if (_fallingFlag) {
			transform.localPosition = new Vector3(transform.localPosition.x + FALL_X_SPEED * Time.deltaTime, 
			                                      transform.localPosition.y + FALL_Y_SPEED * Time.deltaTime,
			                                      transform.localPosition.z);
		} else {
			_frames ++;
			if (_frames < FLY_FRAMES) {
				// The step fraction grows by 0.008 per frame, so the bullet closes 0.8% of the gap
				// at frame 1 and 47.2% at frame 59. Its scale shrinks from about 1.19 to about
				// 0.61.
				_speedFacter += 0.008f;
				float xSpeed = (targetTransform.position.x - transform.position.x) * _speedFacter;
				float ySpeed = (targetTransform.position.y - transform.position.y) * _speedFacter;
				
				transform.position = new Vector3 (transform.position.x + xSpeed, transform.position.y + ySpeed, transform.position.z);
				
				transform.localScale = new Vector3((FLY_FRAMES - _frames) * 0.6f/FLY_FRAMES + 0.6f, 
				                                   (FLY_FRAMES -_frames) * 0.6f/FLY_FRAMES + 0.6f, 
				                                   (FLY_FRAMES -_frames) * 0.6f/FLY_FRAMES + 0.6f);
				
				// On STAGE_13 the sideways nudge always points right. Elsewhere, offsetDirection 1
				// points right and any other value points left. The nudge is (60 - frames) * 0.3:
				// 17.7 units at frame 1 and 0.3 at frame 59.
				if (StageManager.GetInstance().StageMode == StageManager.STAGE_13) {
					transform.localPosition = new Vector3 (transform.localPosition.x + (FLY_FRAMES - _frames) * X_OFFSET_FACTOR, 
					                                       transform.localPosition.y, transform.localPosition.z);
				}  else if (offsetDirection == 1) {
					transform.localPosition = new Vector3 (transform.localPosition.x + (FLY_FRAMES - _frames) * X_OFFSET_FACTOR, 
					                                       transform.localPosition.y, transform.localPosition.z);
				} else {
					transform.localPosition = new Vector3 (transform.localPosition.x - (FLY_FRAMES - _frames) * X_OFFSET_FACTOR, 
					                                       transform.localPosition.y, transform.localPosition.z);
				}
				// A downward nudge of (60 - frames) * 0.25 is applied every homing frame, whatever
				// the direction.
				transform.localPosition = new Vector3 (transform.localPosition.x, 
				                                       transform.localPosition.y -(FLY_FRAMES - _frames) * Y_OFFSET_FACTOR, 
				                                       transform.localPosition.z);
			} else {
				MusicManager.GetInstance ().PlaySE (5, 100, 3);
				transform.name = "unnamed";
				Destroy (gameObject);
				GameEngine.GetInstance ().FlyingGatherBulletSpriteNum --;
				StageManager.GetInstance ().AddGatherTypeN (cubeType, _output);
			}
		}
	}
}
