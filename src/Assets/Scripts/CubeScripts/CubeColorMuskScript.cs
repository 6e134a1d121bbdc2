/*
 * Draws a colored overlay on one board cell, tracking the cube at the coordinates passed to SetXY.
 * Every frame it asks GameEngine for that cube. It hides the sprite when there is no cube or the
 * cube is moving, changing color or a non-normal musk cube, and otherwise shows it. It then picks
 * the sprite from the cube type and shifts its x by the cube's random index.
 */
using UnityEngine;

public class CubeColorMuskScript : MonoBehaviour
{
	#region private properties　
	UISprite _sprite;
	UISprite tempSprite;
	int _xCo;
	int _yCo;
	int _state;
	const int STATE_HIDE = 0;
	const int STATE_SHOW = 1;
	const float ALPHA_SPEED = 5;
	#endregion
	
	#region "monobehaviour methods"
	/// <summary>
	/// Must be called before the first Update; until then both coordinates are 0, so the overlay
	/// follows cell (0, 0).
	/// </summary>
	public void SetXY(int xxx, int yyy)
	{
		_xCo = xxx;
		_yCo = yyy;
	}
	
	// Use this for initialization
	void Start ()
	{
		_state = STATE_HIDE;
		_sprite = this.GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Visibility is worked out from scratch each frame, so _state carries nothing from one
		// frame to the next.
		GameCube cube = GameEngine.GetInstance().GetCubeScriptWithTarget(_xCo, _yCo);
		
		if (cube == null || cube.IsNonNormalMuskCube() 
			|| cube.IsMoving() || cube.IsColorChanging()) {
			_state = STATE_HIDE;
		} else {
			_state = STATE_SHOW;		
		}

		if (_state == STATE_HIDE) {
			_sprite.alpha -= ALPHA_SPEED*Time.deltaTime;
			_sprite.alpha = 0;
		} else {
			_sprite.alpha += ALPHA_SPEED*Time.deltaTime;
			_sprite.alpha = 1;
		}

		// A type with no case here keeps whatever sprite name was set on an earlier frame.
		switch (GameEngine.GetInstance().GetCubeTypeEx(_xCo, _yCo)) {
		case (int)GameConstants.CUBE_FIRE:
			_sprite.spriteName = "CubeColorMusk1";
			break;
		case (int)GameConstants.CUBE_WATER:
			_sprite.spriteName = "CubeColorMusk2";
			break;
		case (int)GameConstants.CUBE_METAL:
			_sprite.spriteName = "CubeColorMusk2";
			break;
		case (int)GameConstants.CUBE_WOOD:
			_sprite.spriteName = "CubeColorMusk3";
			break;
		case (int)GameConstants.CUBE_STONE:
			_sprite.spriteName = "CubeColorMusk4";
			break;
		case (int)GameConstants.CUBE_BLACK:
			_sprite.spriteName = "CubeColorMusk5";
			break;
		}

		if (cube != null) {
			// Base x is _yCo times tileWidth, and indices 1 to 5 nudge it by -9, -4.5, 0, +4.5 or
			// +9. With tileWidth 40 and _yCo 3, index 2 gives 115.5. Only x changes; y and z are
			// kept.
			switch (cube.GetCubeRandomIndex()) {
			case 1:
				_sprite.transform.localPosition = new Vector3 (_yCo * GameEngine.GetInstance ().tileWidth - 9f, _sprite.transform.localPosition.y, _sprite.transform.localPosition.z);
				break;
			case 2:
				_sprite.transform.localPosition = new Vector3 (_yCo * GameEngine.GetInstance ().tileWidth - 4.5f, _sprite.transform.localPosition.y, _sprite.transform.localPosition.z);
				break;
			case 3:
				_sprite.transform.localPosition = new Vector3 (_yCo * GameEngine.GetInstance ().tileWidth, _sprite.transform.localPosition.y, _sprite.transform.localPosition.z);
				break;
			case 4:
				_sprite.transform.localPosition = new Vector3 (_yCo * GameEngine.GetInstance ().tileWidth + 4.5f, _sprite.transform.localPosition.y, _sprite.transform.localPosition.z);
				break;
			case 5:
				_sprite.transform.localPosition = new Vector3 (_yCo * GameEngine.GetInstance ().tileWidth + 9f, _sprite.transform.localPosition.y, _sprite.transform.localPosition.z);
				break;
			default:
				_sprite.transform.localPosition = new Vector3 (_yCo * GameEngine.GetInstance ().tileWidth, _sprite.transform.localPosition.y, _sprite.transform.localPosition.z);	
				break;
			}
		}
		
	}
	#endregion
}
