/*
 * Flies a bullet sprite in a straight line to a target cube, then makes that cube a power cube of
 * the given type and destroys itself. Both setters must be assigned before Start runs, and an
 * engine counter stays raised while the bullet is in flight.
 */
using UnityEngine;

public class CubePowerGenBulletScript : MonoBehaviour {
	
	public GameCube TargetCubeScript {
		set { targetCubeScript = value; }
	}
	
	public int PowerType {
		set { powerType = value; }
	}
	
	public const float TWEEN_TIME = 0.2f;
	
	private GameCube targetCubeScript;
	private int powerType;
	
	private UISprite _sprite;
	
	// Use this for initialization
	void Start () {
		iTween.MoveTo(gameObject, iTween.Hash("position", targetCubeScript.transform.localPosition, "time", TWEEN_TIME,
			"islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "MoveTweenCompleteHandle", "onCompleteTarget", gameObject)
		);
		
		GameEngine.GetInstance().PowerGenNumIncrease();
		
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.spriteName = "Fruit" + targetCubeScript.GetCubeType() + "-3";
	}
	
	private void MoveTweenCompleteHandle() {
		//get bullet
		if (!targetCubeScript.IsPowerCube()) {
			targetCubeScript.ChangeToPowerCube(powerType);
		}
		
		GameEngine.GetInstance().PowerGenNumDecrease();
		Destroy(gameObject);
	}
}
