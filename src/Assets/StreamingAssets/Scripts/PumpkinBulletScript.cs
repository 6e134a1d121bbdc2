/*
 * Flies a pumpkin bullet toward a GameCube and turns that cube into type 7 at frame 60.
 * SetTargetCube marks the target with PumpkinTarget. Each Update closes the remaining distance
 * evenly, adds a shrinking upward lift, and clamps the height below the current top row. Arrival
 * and a lost target each destroy the bullet and decrement FlyingBeansNum once.
 */
using UnityEngine;

public class PumpkinBulletScript : MonoBehaviour {

	private UISprite _sprite;
	private int _type;
	private GameCube targetScript;
	
	public const int FLAY_FRAMES = 60;
	public const float FLY_DOWN_TWEEN_TIME = 0.4f;
	private int _frameIndex;
	
	// Use this for initialization
	void Start () {
		_sprite =  GetComponent(typeof(UISprite)) as UISprite;
			
		_sprite.MakePixelPerfect();
		
		_frameIndex = 0;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		_frameIndex ++;
		
		// If the target cube is gone, the bullet is removed without changing any cube.
		if(targetScript == null)
		{
			Destroy(this.gameObject);
			GameEngine.GetInstance().FlyingBeansNum -= 1;
			return;
		}
		
		if(_frameIndex >=  FLAY_FRAMES)
		{
			if(targetScript != null)
			{
				targetScript.ChangeCubeType(7);
				GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 7, targetScript);
			}
			
			Destroy(this.gameObject);
			GameEngine.GetInstance().FlyingBeansNum -= 1;
			return;
		}
		
		Vector3 targetPos = targetScript.transform.localPosition;
		
		Vector3 deltaPosPiece = (targetPos - transform.localPosition)/(FLAY_FRAMES - _frameIndex);
		
		transform.localPosition += deltaPosPiece;
		
			// The lift is 29.5 on frame 1 and drops by 0.5 each frame. The next frame's division
			// pulls the bullet back toward the target, which makes the path an arc.
			transform.localPosition += new Vector3(0, (FLAY_FRAMES - _frameIndex)*0.5f, 0);
		
		// The height is capped at half a tile below CurrentTopRow tiles. For example, with
		// tileHeight 80 and CurrentTopRow 10, the cap is 760.
		if(transform.localPosition.y > (GameEngine.GetInstance().tileHeight * ( GameEngine.GetInstance().CurrentTopRow) 
				- GameEngine.GetInstance().tileHeight/2 ))
		{
			transform.localPosition = new Vector3(transform.localPosition.x, 
					GameEngine.GetInstance().tileHeight * ( GameEngine.GetInstance().CurrentTopRow) 
				- GameEngine.GetInstance().tileHeight/2
				, transform.localPosition.z);
		}
	}
	
	private void FlyDownTweenCompleteHandle()
	{
	}
	
	public void SetBulletType(int t)
	{
		_type = t;
	}
	

	public void SetTargetCube(GameCube tCube)
	{
		targetScript = tCube;
		
		// tCube must not be null, or this line throws.
		targetScript.PumpkinTarget = true;
	}
}
