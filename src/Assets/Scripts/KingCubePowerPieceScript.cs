/*
 * Moves a projectile in one of four directions at a steadily increasing speed and animates it
 * through seven bullet frames. It notifies GameEngine of the tile under it every frame. Start
 * rotates the body and the three child sprites to face the direction and calls PowerBirth. Each
 * exit past the board bounds calls PowerDestroy, which pairs with that birth. SetDirection must be
 * called before Start, because the rotation is applied only there. Bounds and tile size come from
 * GameEngine on every frame.
 */
using UnityEngine;
public class KingCubePowerPieceScript : MonoBehaviour {

	public const int DIRECT_UP = 1;
	public const int DIRECT_DOWN = 2;
	public const int DIRECT_LFET = 3;
	public const int DIRECT_RIGHT = 4;
	
	/// <summary>
	/// Margin, in local units, that the piece may travel beyond the board edges before it is
	/// removed.
	/// </summary>
	private const int MAGIC_NUM = 200;

	private UISprite _sprite;
	private UISprite _StarSprite1;
	private UISprite _StarSprite2;
	private UISprite _StarSprite3;
	
	private int direction = DIRECT_UP;

	private int frameIndex;
	private const int FRAME_GAP = 6;
	/// <summary>
	/// Starts at 420 units per second and grows by 5 each Update. After 60 frames it is 720, so the
	/// acceleration depends on frame rate.
	/// </summary>
	private int SPEED = 420;

	// Use this for initialization
	void Start () {

		this._sprite = (this.transform.Find ("CubePowerPiece").GetComponent (typeof(UISprite)) as UISprite);		
		this._StarSprite1 = (this.transform.Find ("CubePowerPiece1").GetComponent (typeof(UISprite)) as UISprite);
		this._StarSprite2 = (this.transform.Find ("CubePowerPiece2").GetComponent (typeof(UISprite)) as UISprite);
		this._StarSprite3 = (this.transform.Find ("CubePowerPiece3").GetComponent (typeof(UISprite)) as UISprite);
		
		this._sprite.depth = 162;

		GameEngine.GetInstance ().PowerBirth ();

		// DIRECT_RIGHT needs no rotation, so the unrotated art is treated as facing right. Up,
		// left and down turn it 90, 180 and 270 degrees counterclockwise about z.
		switch (direction) {
		case(DIRECT_UP):
			_sprite.transform.Rotate(new Vector3(0.0f,0.0f,1.0f),90.0f);	
			_StarSprite1.transform.Rotate(new Vector3(0.0f,0.0f,1.0f),90.0f);
			_StarSprite2.transform.Rotate(new Vector3(0.0f,0.0f,1.0f),90.0f);
			_StarSprite3.transform.Rotate(new Vector3(0.0f,0.0f,1.0f),90.0f);
			break;
		case(DIRECT_DOWN):
			_sprite.transform.Rotate(new Vector3(0.0f,0.0f,1.0f),270.0f);	
			_StarSprite1.transform.Rotate(new Vector3(0.0f,0.0f,1.0f),270.0f);
			_StarSprite2.transform.Rotate(new Vector3(0.0f,0.0f,1.0f),270.0f);
			_StarSprite3.transform.Rotate(new Vector3(0.0f,0.0f,1.0f),270.0f);
			break;		
		case(DIRECT_RIGHT):
			break;
		case(DIRECT_LFET):
			_sprite.transform.Rotate(new Vector3(0.0f,0.0f,1.0f),180.0f);	
			_StarSprite1.transform.Rotate(new Vector3(0.0f,0.0f,1.0f),180.0f);
			_StarSprite2.transform.Rotate(new Vector3(0.0f,0.0f,1.0f),180.0f);
			_StarSprite3.transform.Rotate(new Vector3(0.0f,0.0f,1.0f),180.0f);
			break;		
		}
			

	}
	
	// Update is called once per frame
	void Update () {

		// Acceleration is applied per frame, not per second, before the move that uses it.
		this.SPEED += 5;

		//+++++++move
		switch (direction) {
		case(DIRECT_UP):
			this.transform.localPosition = new Vector3(this.transform.localPosition.x,this.transform.localPosition.y + this.SPEED*Time.deltaTime,this.transform.localPosition.z);
			break;
		case(DIRECT_DOWN):
			this.transform.localPosition = new Vector3(this.transform.localPosition.x,this.transform.localPosition.y - this.SPEED*Time.deltaTime,this.transform.localPosition.z);
			break;		
		case(DIRECT_LFET):
			this.transform.localPosition = new Vector3(this.transform.localPosition.x -this.SPEED*Time.deltaTime,this.transform.localPosition.y,this.transform.localPosition.z);
			break;		
		case(DIRECT_RIGHT):
			this.transform.localPosition = new Vector3(this.transform.localPosition.x+ this.SPEED*Time.deltaTime,this.transform.localPosition.y,this.transform.localPosition.z);
			break;		
		}
		
		this.frameIndex ++;
		// A new frame every FRAME_GAP updates, cycling 1 to 7. frameIndex 0–5 gives "CubeBullet1"
		// and 36–41 gives "CubeBullet7". 42 starts again at 1.
		this._sprite.spriteName = "CubeBullet"+(this.frameIndex/FRAME_GAP%7+1);

		// The four checks bound x to [-200, tileWidth*colum + 200]. They bound y to
		// [tileHeight*CurrentWindowStartRow - 200, tileHeight*row + 200].
		if (this.transform.localPosition.x < -MAGIC_NUM) 
		{

			// Destroy is deferred until the end of the frame, so the rest of this Update still
			// runs, including the tile notification below.
			Destroy (this.gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		if (this.transform.localPosition.x > GameEngine.GetInstance().tileWidth*GameEngine.GetInstance().colum + MAGIC_NUM) 
		{
			Destroy (this.gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		if (this.transform.localPosition.y < GameEngine.GetInstance().tileHeight*GameEngine.GetInstance().CurrentWindowStartRow - MAGIC_NUM) 
		{
			Destroy (this.gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		if (this.transform.localPosition.y > GameEngine.GetInstance().tileHeight*GameEngine.GetInstance().row + MAGIC_NUM) 
		{
			Destroy (this.gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		
		// Converts local position to a tile by truncating division. For example, y = 250 and x =
		// 130 with 100-unit tiles give row 2, column 1. The cast rounds toward zero, so x = -50
		// also maps to column 0.
		GameEngine.GetInstance ().IncreaseFruitsOutputWithTargetByTarget ((int)(this.transform.localPosition.y / GameEngine.GetInstance ().tileHeight),(int)(this.transform.localPosition.x / GameEngine.GetInstance().tileWidth));

	
	}

	/// <summary>
	/// Only movement honours a later change of direction. The sprite rotation was fixed in Start.
	/// </summary>
	public void SetDirection(int direct){
		this.direction = direct;
	}
}
