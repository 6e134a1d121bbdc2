/*
 * A projectile that moves from a start point to an end point in equal steps, then shrinks its
 * child sprite, spawns a hit effect that depends on its element type and destroys itself.
 * SetStartPosition starts the flight and sets the per-frame step. SetAttackData sets the type that
 * InvokeAttackEffect uses to pick the effect prefab. Update moves the bullet while it is flying
 * and counts frames once it has stopped.
 */
using UnityEngine;

public class BuletScript : MonoBehaviour {

	bool _moving;
	/// <summary>
	/// Per-frame step along x: the full distance divided by FRAME_COUNT, so most flights take about
	/// 15 frames whatever their length.
	/// </summary>
	float _speedX;
	float _speedY;
	const int FRAME_COUNT = 15;
	const int FRAME_COUNT_LAG = 20;
	/// <summary>
	/// Frames counted since the bullet stopped; it is not reset by SetStartPosition.
	/// </summary>
	int frameLag;
	
	float endX;
	float endY;
	
	int _damage;
	int _damageIndex;
	bool _aiFlag;
	int _type;
	
	UISprite buletSprite;
	Vector3 buletSpriteOrigScale;

	// Use this for initialization
	void Start () {
		frameLag = 0;
		
		Transform tt = this.transform.Find("BuletSprite");
		if (tt != null)
		{
			 
			buletSprite = tt.gameObject.GetComponent(typeof(UISprite)) as UISprite;
			buletSpriteOrigScale = buletSprite.transform.localScale;
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if (_moving)
		{
			// The bullet stops once both axes are within one step of the end, without snapping
			// onto it. For example, x from 0 to 30 steps by 2 and stops at 28. A zero-length
			// flight has speed 0 and stops on the first frame.
			if (Mathf.Abs(endX - this.transform.localPosition.x)<= Mathf.Abs(_speedX) && 
			    Mathf.Abs(endY - this.transform.localPosition.y)<= Mathf.Abs(_speedY))
			{
				_moving = false;
			}
			else
			{
				this.transform.localPosition = new Vector3(this.transform.localPosition.x + _speedX, this.transform.localPosition.y + _speedY, -1.5f);
			}
		}
		else
		{
			frameLag++;
			if (buletSprite != null)
			{				
				// Shrinks by 10% each frame. The bullet is destroyed when frameLag reaches 21, by
				// which point the sprite is about 0.9^21, roughly 11% of its original size.
				buletSprite.transform.localScale = new Vector3(buletSprite.transform.localScale.x*0.9f, buletSprite.transform.localScale.y*0.9f, buletSprite.transform.localScale.z);
			}
			if (frameLag > FRAME_COUNT_LAG)
			{
				InvokeAttackEffect();
				
				Destroy(this.gameObject);
			}
		}
	}

	public void InvokeAttackEffect()
	{
		GameObject effectObeject = null;
		// When magic effects are turned off in settings, no effect is spawned at all.
		if (!SettingManager.GetInstance().IsMagicEffectEnable())
		{
			return;		
		}
		switch (_type){
		case (int)GameConstants.CUBE_FIRE:
			effectObeject = (GameObject)GameObject.Instantiate (GameEngine.GetInstance().fireAttackEffectPrefab);
			// Effects use world position with a per-type vertical offset and a fixed z of -0.26.
			effectObeject.transform.position = new Vector3(this.transform.position.x, this.transform.position.y-0.18f, -0.26f);
			break;
		case (int)GameConstants.CUBE_WATER:
			effectObeject = (GameObject)GameObject.Instantiate (GameEngine.GetInstance().waterAttackEffectPrefab);
			effectObeject.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -0.26f);
			break;
		// Metal and wood bullets spawn no effect.
		case (int)GameConstants.CUBE_METAL:
			break;

		case (int)GameConstants.CUBE_WOOD:
			break;
		case (int)GameConstants.CUBE_STONE:
			effectObeject = (GameObject)GameObject.Instantiate (GameEngine.GetInstance().stoneAttackEffectPrefab);
			effectObeject.transform.position = new Vector3(this.transform.position.x, this.transform.position.y+0.25f, -0.26f);
			break;
		case (int)GameConstants.CUBE_BLACK:
			effectObeject = (GameObject)GameObject.Instantiate (GameEngine.GetInstance().blackAttackEffectPrefab);
			effectObeject.transform.position = new Vector3(this.transform.position.x, this.transform.position.y , -0.26f);
			break;
		case (int)GameConstants.CUBE_LIGHT:
			effectObeject = (GameObject)GameObject.Instantiate (GameEngine.GetInstance().lightAttackEffectPrefab);
			effectObeject.transform.position = new Vector3(this.transform.position.x, this.transform.position.y-0.24f, -0.26f);
			break;
		}
		if (effectObeject == null)
			return;
	}
	
	public void SetStartPosition(float startx, float starty, float endx, float endy, int index)
	{
		_moving = true;
		this.transform.localPosition = new Vector3(startx, starty, -1.5f);
		
		if (buletSprite != null)
		{
			// Puts the sprite back to the scale Start recorded, so a bullet set up again after
			// shrinking appears at full size.
			buletSprite.transform.localScale = buletSpriteOrigScale;
		}
		
		_speedX = (endx - startx) / (float)FRAME_COUNT;
		_speedY = (endy - starty) / (float)FRAME_COUNT;
		endX = endx;
		endY = endy;
		
		_damageIndex = index;
	}
	
	public void SetAttackData(int damage, bool ai, int type)
	{
		_damage = damage;
		_aiFlag = ai;
		_type = type;
	}
}
