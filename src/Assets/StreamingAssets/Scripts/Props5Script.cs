/*
 * Pops in a booster, shakes it, and then destroys one cube. Start records the position, shrinks
 * the object to 0.02 and tweens its scale back to 1 over 0.3 s. Update jitters the object around
 * the recorded position. On frame 37, the cube at the SetXY coordinates is destroyed, this object
 * is removed and the background block flags are reset.
 */
using UnityEngine;

public class Props5Script : MonoBehaviour {
	
	private int _xCo;
	private int _yCo;
	
	public int frameIndex = 0;
	public const int LAST_fRAME = 36;
	public const int SHAKE_POS_OFFSET = 3;
	public const float TWEEN_TIME = 0.3f;
	
	private Vector3 origPos;
	
	// Use this for initialization
	void Start () {
		origPos = transform.localPosition;
		
		 transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
		 
		 iTween.ScaleTo(this.gameObject,
			iTween.Hash(
				"scale", new Vector3(1, 1, 1),
 				"time", TWEEN_TIME,
				"islocal", true
			)
		);	 
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		frameIndex ++;
		
		if(frameIndex > LAST_fRAME)
		{
			GameEngine.GetInstance().DestroyCubeByBooster(_xCo, _yCo);
			Destroy(this.gameObject);
			
			GameEngine.GetInstance().ResetBackgroundBlockFlags();
			return;
		}
		else 
		{
			// The integer Random.Range excludes its maximum, so each offset is between -3 and 2.
			transform.localPosition = new Vector3(origPos.x + Random.Range(-SHAKE_POS_OFFSET, SHAKE_POS_OFFSET),
				 origPos.y + Random.Range(-SHAKE_POS_OFFSET, SHAKE_POS_OFFSET),
				 origPos.z);
		}
	}
	
	public void SetXY(int xx, int yy)
	{
		this._xCo = xx;
		this._yCo = yy;
	}
}
