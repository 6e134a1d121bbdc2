/*
 * Moves a projectile to a grid cell in equal local steps, then tells GameEngine to splash there.
 */
using UnityEngine;

public class SplashTimeBulletScript : MonoBehaviour {
	
	private int _targetX;
	private int _targetY;
	
	public const int FLY_FRAMES = 10;
	
	private int frameIndex;
	
	private Vector3 targetPos;
	private Vector3 stepAmt;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		  transform.localPosition += stepAmt;
		  // The check follows the move, so the notification comes on the twelfth Update.
		  if(frameIndex > FLY_FRAMES) {
			GameEngine.GetInstance().NotifySplashAt(_targetX, _targetY);
			Destroy(gameObject);
			}
		frameIndex++;
	}
	
	public void SetTarget(int x, int y) {
		_targetX = x;
		_targetY = y;
		targetPos = GameEngine.GetInstance().GetCubePosition(x,y);
		// SetTarget must run before the first Update, or the step stays zero.
		stepAmt = (targetPos - transform.localPosition)/(float)(FLY_FRAMES);
	}
}
