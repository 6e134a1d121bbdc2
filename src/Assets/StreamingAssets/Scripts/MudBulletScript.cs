/*
 * Flies a mud bullet toward a target cube and turns that grid cell to mud on arrival. Start counts
 * the bullet in GameEngine.FlyingMudNum and starts a squash-and-stretch loop, where each finished
 * scale tween starts the next one through ScaleTweenComplete. Update steers toward the centre of
 * the target object for FLAY_FRAMES frames, then calls ChangeBlockToMud with the coordinates given
 * to SetTargetCo. If the target object is gone, the bullet is destroyed with no mud change. Both
 * exits decrement FlyingMudNum once, so SetTargetCube must be called before the first Update or
 * the bullet dies at once.
 */
using UnityEngine;

public class MudBulletScript : MonoBehaviour {

	private UISprite _sprite;
	private int _type;
	private GameObject targetObj;
	
	public const int FLAY_FRAMES = 120;
	
	private int _targetX;
	private int _targetY;
	
	private int _frameIndex;
	
	private const float SCALE_TWEEN_TIME = 0.15f;
	private bool _scaleDirectionFlag = true;
	
	private const int SCALE_MAX = 10;
	
	// Use this for initialization
	void Start () {
		_sprite =  GetComponent(typeof(UISprite)) as UISprite;
			
		_sprite.MakePixelPerfect();
		
		_frameIndex = 0;
		
		GameEngine.GetInstance().FlyingMudNum ++;
		
		// Scale alternates between one tile size plus 10 in width and minus 10 in height, and the
		// reverse. Because each tween restarts from its completion callback, the loop runs until
		// the object is destroyed.
		iTween.ScaleTo(this.gameObject,
			iTween.Hash(
				"scale", (_scaleDirectionFlag == true) 
						? new Vector3(GameEngine.GetInstance().tileWidth + SCALE_MAX, 
								GameEngine.GetInstance().tileHeight - SCALE_MAX, 1)
						: new Vector3(GameEngine.GetInstance().tileWidth - SCALE_MAX
								, GameEngine.GetInstance().tileHeight + SCALE_MAX, 1),
 				"time", SCALE_TWEEN_TIME,
				"islocal", true,
				"easetype", iTween.EaseType.linear,
				"onComplete", "ScaleTweenComplete",
				"onCompleteTarget", this.gameObject
			)
		);	
		
	}
	
	private void ScaleTweenComplete()
	{
		_scaleDirectionFlag = !_scaleDirectionFlag;
		iTween.ScaleTo(this.gameObject,
			iTween.Hash(
				"scale", (_scaleDirectionFlag == true) 
						? new Vector3(GameEngine.GetInstance().tileWidth + SCALE_MAX, 
								GameEngine.GetInstance().tileHeight - SCALE_MAX, 1)
						: new Vector3(GameEngine.GetInstance().tileWidth - SCALE_MAX
								, GameEngine.GetInstance().tileHeight + SCALE_MAX, 1),
 				"time", SCALE_TWEEN_TIME,
				"islocal", true,
				"easetype", iTween.EaseType.linear,
				"onComplete", "ScaleTweenComplete",
				"onCompleteTarget", this.gameObject
			)
		);	
	}
	
	
	// Update is called once per frame
	void Update () {
		
		_frameIndex ++;
		
		// The target is checked before the frame limit, so a target lost on the last frame gives
		// no mud.
		if(targetObj == null)
		{
			Destroy(this.gameObject);
			
			GameEngine.GetInstance().FlyingMudNum -= 1;
			return;
		}
		
		if(_frameIndex >=  FLAY_FRAMES)
		{
			GameEngine.GetInstance().ChangeBlockToMud(_targetX, _targetY);
			
			Destroy(this.gameObject);
			GameEngine.GetInstance().FlyingMudNum -= 1;
			return;
		}
		
		Vector3 targetPos = targetObj.transform.localPosition 
					+ new Vector3(GameEngine.GetInstance().tileWidth/2, 
					GameEngine.GetInstance().tileHeight/2, 
					1);
		
		// The remaining distance is split over the remaining frames, so the bullet lands exactly
		// on the target even while the target moves. For example, at frame 119 the divisor is 1
		// and the whole gap closes. Frame 120 returns above, so the divisor is never zero.
		Vector3 deltaPosPiece = (targetPos - transform.localPosition)/(FLAY_FRAMES - _frameIndex);
		
		transform.localPosition += deltaPosPiece;
		
	}
	
	
	
	public void SetBulletType(int t)
	{
		_type = t;
	}
	
	
	public void SetTargetCube(GameObject tCube)
	{
		targetObj = tCube;
	}
	
	public void SetTargetCo(int xx, int yy)
	{
		_targetX = xx;
		_targetY = yy;
	}
}
