/*
 * Moves an ice power piece in a straight line at a speed that rises every frame, turning the grid
 * cell under it to ice as it goes. It removes itself once it is more than 500 units outside the
 * board. GameEngine is told of its birth in Start and of each removal through PowerDestroy, and
 * SetDirection chooses the axis and sign.
 */
using UnityEngine;

public class CubeIcePowerPieceScript : MonoBehaviour {
	public const int DIRECT_UP = 1;
	public const int DIRECT_DOWN = 2;
	public const int DIRECT_LFET = 3;
	public const int DIRECT_RIGHT = 4; 

	private const float scaleStep = 2.5f;
	private const float alphaStep = 0.012f;
	private const int MAGIC_NUM = 500;

	private	UISprite _sprite;

	private UISprite _sprite1;

	private int direction = DIRECT_UP;

	private int frameIndex = 0;

	private int SPEED = 600;
	private const int FRAME_GAP = 4;

	private const float SCALE_STEP = 1.8f;

	private Vector3 origBodyScale;

	void Start () {
		_sprite = transform.Find("CubePowerPiece").GetComponent (typeof(UISprite)) as UISprite;
		this.origBodyScale = _sprite.transform.localScale;
		_sprite.depth = 162;

		GameEngine.GetInstance ().PowerBirth ();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Speed grows by 10 each frame, so the piece accelerates, and the motion is scaled by
		// Time.deltaTime so it does not depend on frame rate.
		SPEED += 10;
		
		switch(direction){
			// DIRECT_UP lowers y and DIRECT_DOWN raises it in this local space.
			case DIRECT_UP:
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - SPEED * Time.deltaTime, transform.localPosition.z);
			break;
			case DIRECT_DOWN:
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + SPEED * Time.deltaTime, transform.localPosition.z);
			break;
			case DIRECT_LFET:
			transform.localPosition = new Vector3(transform.localPosition.x - SPEED * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
			break;
			case DIRECT_RIGHT:
			transform.localPosition = new Vector3(transform.localPosition.x + SPEED * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
			break;
			
		}
		
		this.frameIndex++;
		
		if(transform.localPosition.x < -MAGIC_NUM){
			Destroy (this.gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		
		if(transform.localPosition.x > GameEngine.GetInstance().tileWidth * GameEngine.GetInstance().colum + MAGIC_NUM){
			Destroy (this.gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		
		
		// The lower bound follows the first row of the current window rather than row zero.
		if(transform.localPosition.y < GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentWindowStartRow - MAGIC_NUM){
			Destroy (this.gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		
		
		if(transform.localPosition.y > GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().row + MAGIC_NUM){
			Destroy (this.gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}	
		
		// Position becomes a cell by truncating division, e.g. y 250 with tileHeight 100 gives row
		// 2, and x 130 with tileWidth 100 gives column 1.
		GameEngine.GetInstance().ChangeCubeToIceWithLastPox(
			(int)(transform.localPosition.y / GameEngine.GetInstance().tileHeight),
			(int)(transform.localPosition.x / GameEngine.GetInstance().tileWidth)
			);
		
		
	}
	
	public void SetDirection(int direct){
		this.direction = direct;
	}
}
