/*
 * Plays a short explosion effect. A ring sprite scales outward over 0.3 s while two light sprites
 * step through six frames, after which the object destroys itself. Update advances one frame only
 * every fourth call, so the animation speed follows the frame rate.
 */
using UnityEngine;

/// <summary>
/// 池术械脚炔炮接。
/// </summary>
public class BombPowerScript : MonoBehaviour
{
	
	UISprite _sprite1;
	UISprite _sprite2;	
	
	UISprite _ringSPrite;
	int frameIndex = 0;
	int rateControl = 0;
	public const int RATE_CONTROL_GAP = 4;
	
	private int targetMatrix = 3;

	public int TargetMatrix
	{
		get { return targetMatrix; }
		set { targetMatrix = value; }
	}

    /// <summary>
    /// 械式接器。
    /// </summary>
    void Start()
    {		
		_sprite1 = transform.Find("Sprite (powerLight1)").GetComponent(typeof(UISprite)) as UISprite;
		_sprite2 = transform.Find("Sprite (powerLight3)").GetComponent(typeof(UISprite)) as UISprite;
		_sprite1.MakePixelPerfect();
		_sprite2.MakePixelPerfect();
		_sprite1.transform.localScale = _sprite1.transform.localScale * 2;
		_sprite2.transform.localScale = _sprite2.transform.localScale * 2;
		
		
		_ringSPrite = transform.Find("ring").GetComponent(typeof(UISprite)) as UISprite;
		_ringSPrite.transform.localScale = new Vector3(20f, 20f, 1f);
		// The ring grows from 20 to 240 local units in 0.3 s at constant speed.
		iTween.ScaleTo(_ringSPrite.gameObject,iTween.Hash("scale", new Vector3(240f, 240f, 1f), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		
		//3锭高秒宙疥
		_sprite1.depth = 200;
		_sprite2.depth = 200;
		_ringSPrite.depth = 200;
    }
	
	/// <summary>
    /// 械械附械光。
    /// </summary>
    void Update()
    {
		rateControl++;
		// rateControl is incremented first, so frames change on calls 1, 5, 9 and so on; the sixth
		// frame shows on call 21, and call 25 destroys the object.
		if(rateControl % RATE_CONTROL_GAP != 1)
			return;
		
		if(frameIndex >= 6)
		{
			// 秒宙俐。
			Destroy(gameObject);
			return;
		}
		
		switch(frameIndex)
		{
		case 0:
			_sprite1.spriteName = "dark_clean1_00005";
			_sprite2.spriteName = "dark_clean2_00000";
			break;
		case 1:
			_sprite1.spriteName = "dark_clean1_00006";
			_sprite2.spriteName = "dark_clean2_00000";
			break;
		case 2:
			_sprite1.spriteName = "dark_clean1_00007";
			_sprite2.spriteName = "dark_clean2_00001";
			break;
		case 3:
			_sprite1.spriteName = "dark_clean1_00008";
			_sprite2.spriteName = "dark_clean2_00001";
			break;
		case 4:
			_sprite1.spriteName = "dark_clean1_00009";
			_sprite2.spriteName = "dark_clean2_00002";
			break;
		case 5:
			_sprite1.spriteName = "dark_clean1_00010";
			_sprite2.spriteName = "dark_clean2_00003";
			break;
		}
		// MakePixelPerfect resets each sprite to its texture's native size, so doubling afterwards
		// keeps a steady 2x scale instead of growing on every frame.
		_sprite1.MakePixelPerfect();
		_sprite2.MakePixelPerfect();
		_sprite1.transform.localScale = _sprite1.transform.localScale * 2;
		_sprite2.transform.localScale = _sprite2.transform.localScale * 2;
		
		frameIndex++;
    }
}
