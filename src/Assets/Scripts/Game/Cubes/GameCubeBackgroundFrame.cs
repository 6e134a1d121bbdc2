/*
 * Shows a sand background frame and, once StartMove is called, slides it toward the engine
 * position of its grid cell. While it moves it shows a random SandMove sprite each frame. On
 * arrival it calls SetType again, which restores the sand sprite and records the sand kind in
 * StageManager. SetCordinate should run before SetType or StartMove, since both use the stored
 * cell.
 */
using UnityEngine;

public class GameCubeBackgroundFrame : MonoBehaviour {

	private int _xCo;
	private int _yCo;

	private bool _moving;

	public const int MOVE_SPEED = 160;

	private int _type;

	private UISprite _sprite;

	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	void Update () {
		if(_moving)
		{
			_sprite.spriteName ="SandMove" + Random.Range(1,7);
			Vector3 targetPos = GameEngine.GetInstance().GetCubePosition(_xCo,_yCo);
			// The target is the cell position moved back half a tile on each axis.
			targetPos = new Vector3(targetPos.x - GameEngine.GetInstance().tileWidth/2,targetPos.y-GameEngine.GetInstance().tileHeight/2,targetPos.z);
			// Exact equality can be relied on because each step below snaps onto the target when
			// it gets close.
			if(transform.localPosition.x == targetPos.x )
			{
				if(transform.localPosition.y == targetPos.y)
				{
					_moving = false;
					SetType(_type);
					return;
				}
			}

			// Y, then x, each move by at most MoveSpeed per frame, and a gap smaller than one step
			// snaps straight to the target. Every move also sets z to 0.
			if(transform.localPosition.y != targetPos.y)
			{
				if(transform.localPosition.y > targetPos.y)
				{
					if(transform.localPosition.y - targetPos.y < MoveSpeed)
					{
						transform.localPosition = new Vector3(transform.localPosition.x,targetPos.y,0);
					}
					else
					{
						transform.localPosition = new Vector3(transform.localPosition.x ,transform.localPosition.y - MoveSpeed,0);
					}
					
				}
				else
				{
					if(targetPos.y - transform.localPosition.y < MoveSpeed)
					{
						transform.localPosition = new Vector3(transform.localPosition.x,targetPos.y,0);
					}
					else
					{
						
						transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + MoveSpeed,0);
					}
				}
				
			}
			
			
			
			if(transform.localPosition.x != targetPos.x )
			{
				if(transform.localPosition.x > targetPos.x)
				{
					if(transform.localPosition.x - targetPos.x < MoveSpeed)
					{
						transform.localPosition = new Vector3(targetPos.x,transform.localPosition.y,0);	
					}
					else
					{
						transform.localPosition = new Vector3(transform.localPosition.x - MoveSpeed ,transform.localPosition.y ,0);						
					}
				}
				else
				{
					if(targetPos.x - transform.localPosition.x  < MoveSpeed)
					{
						transform.localPosition = new Vector3(targetPos.x ,transform.localPosition.y,0);
					}
					else
					{
						
						transform.localPosition = new Vector3(transform.localPosition.x + MoveSpeed ,transform.localPosition.y,0);
					}

				}
			}
		}
	}

	public void SetCordinate(int x, int y)
	{
		_xCo = x;
		_yCo = y;
	}

	public int GetCOX()
	{
		return _xCo;
	}
	
	public int GetCOY()
	{
		return _yCo;
	}

	public void StartMove()
	{
		_moving = true;
	}

	/// <summary>
	/// This is units per frame: 160 per second times the frame time, so 160 × 0.02 = 3.2 at 50 fps.
	/// </summary>
	public float MoveSpeed
	{
		get{
			return MOVE_SPEED * Time.deltaTime;
		}
	}

	public void SetType(int t)
	{
		_type = t;

		// SetType may be called before Start, so the sprite is fetched here if it is still
		// missing.
		if(_sprite == null)
		{
			_sprite = GetComponent(typeof(UISprite)) as UISprite;
		}
		// Types other than the two sand ids leave both the sprite and StageManager unchanged.
		switch(t)
		{
			case (int)CubeBackType.CUBE_BACKGROUND_SAND_ID1:
				_sprite.spriteName = "CubeSand1";
				StageManager.GetInstance().SetBackgroundFrameSand1(_xCo,_yCo);
			break;
			case (int)CubeBackType.CUBE_BACKGROUND_SAND_ID2:
				_sprite.spriteName = "CubeSand2";
				StageManager.GetInstance().SetBackgroundFrameSand2(_xCo,_yCo);

			break;

		}

	}

}
