/*
 * Plays a two-step booster motion and then destroys one cube. Start tweens the object 40 left and
 * 50 up over 0.8 s. propsAnimFinish1 then tweens it 30 right and 40 down, for a net offset of 10
 * left and 10 up. propsAnimFinish2 destroys the cube at the coordinates from SetXY, removes this
 * object and resets the background block flags. SetXY must therefore be called before the second
 * tween ends.
 */
using UnityEngine;

public class Props1Script : MonoBehaviour {
	
	private int _xCo;
	private int _yCo;
	
	private const float TWEEN_TIME = 0.8f;
	
	// Use this for initialization
	void Start () {
		
		 iTween.MoveTo(
		 this.gameObject, 
		 iTween.Hash(
				"position", new Vector3(transform.localPosition.x - 40, transform.localPosition.y + 50, transform.localPosition.z),
				"time", TWEEN_TIME, 
				"islocal", true,
				"easyType", iTween.EaseType.linear,
				"onComplete", "propsAnimFinish1",
				"onCompleteTarget", this.gameObject
			)
		);
		
	}
	
	private void propsAnimFinish1()
	{
		 iTween.MoveTo(
		 this.gameObject, 
		 iTween.Hash(
				"position", new Vector3(transform.localPosition.x + 30, transform.localPosition.y - 40, transform.localPosition.z),
				"time", TWEEN_TIME, 
				"islocal", true,
				"onComplete", "propsAnimFinish2",
				"onCompleteTarget", this.gameObject
			)
		);
	}
	
	private void propsAnimFinish2()
	{
		GameEngine.GetInstance().DestroyCubeByBooster(_xCo, _yCo);
		
		Destroy(this.gameObject);
		
		
		GameEngine.GetInstance().ResetBackgroundBlockFlags();		
		
	}
		
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetXY(int xx, int yy)
	{
		this._xCo = xx;
		this._yCo = yy;
	}
}
