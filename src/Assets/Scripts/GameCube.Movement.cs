/*
 * Fires gather bullets from a cube, starts its movement modes and moves its grid coordinates as it
 * falls. Each Start method stops the sniff, sets _moving and a mode flag, and sets _speedFactor;
 * MoveSpeed then reads those flags to choose a fraction of the engine's cube move speed.
 * Coordinate changes go through _lastXTemp and _lastYTemp, so GameEngine.NotifyMoveCubes gets both
 * the old cell and the new cell. GameEngine counters for flying bullets, arrow moves and color
 * changes are incremented here.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour {

	/// <summary>
	/// Does nothing while _powerFlag is set. In BIRDBLOCK mode, a boss cube type fires at the boss
	/// anchor. Otherwise the method acts only in GATHERMODE and skips piggy, ball and UFO cubes.
	/// Types matching gather slots 1 to 4 fire at the matching banner fruit, and any other type
	/// plays the disappear animation.
	/// </summary>
	void InvokeCubeAttack(){

		GameObject attactObj=null;
		if(_powerFlag == true){
			return;
		}

		// This branch returns before the GATHERMODE check, so a boss type in BIRDBLOCK mode never
		// falls through to DisplayCubeDisappearAnim.
		if (StageManager.GetInstance().StageMode == (int)StageManager.GameStageMode.BIRDBLOCK  && StageManager.GetInstance().IsCubeTypeForBoss(_type)) {

			// A cube on mud returns here with neither a bullet nor a disappear animation.
			if (StageManager.GetInstance().BackgroundMudAll (_xCo, _yCo)) {
				return;
			}

			attactObj = (GameObject)Instantiate (GatherBulletPrefab);
			// The bullet is parented to the cube's grandparent rather than to the cube, and its z
			// is 0.1 below the cube's.
			attactObj.transform.parent = this.transform.parent.parent;
			attactObj.transform.position = new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z - 0.1f);
			attactObj.transform.localScale  = new Vector3(1.0f,1.0f,1.0f);

			// Incremented once for each bullet spawned in this method, in every branch.
			GameEngine.GetInstance().FlyingGatherBulletNum++;

			UISprite sprite = (UISprite)attactObj.transform.Find ("s").GetComponent (typeof(UISprite));
			// The sprite name is built from the type number, so type 3 gives "Fruit3Gather".
			sprite.spriteName = "Fruit"+ _type.ToString() + "Gather";
			sprite.depth = 50;

			GatherBullet gatherBullet = (GatherBullet)attactObj.GetComponent (typeof(GatherBullet));
			gatherBullet.targetTransform = GameTopBannerView.GetInstance ().bossCubeTargetAnchor.transform;
		      gatherBullet.cubeType = _type;
			// The bullet carries the cube's OutputNum.
			gatherBullet.Output = OutputNum;

			// 광선 발사!!!
			return;
		}

		if (StageManager.GetInstance().StageMode != (int)StageManager.GameStageMode.GATHERMODE) {
			return;
		}

		if (IsPiggyCube () == true || IsBallCube () == true || IsUFOCube () == true) {
			return;
		}

		// Slots are tested in order 1, 2, 3, 4, so if two slots return the same type, the lower
		// slot's banner fruit becomes the target.
		if (_type == GameEngine.GetInstance ().GetGatherType (1)) {
			// 광선을 쏜다

			// 머드존에 있다면 광선을 쏘지 않도록 수정
			if (StageManager.GetInstance ().BackgroundMudAll (_xCo, _yCo)) {
				return;
			}


			attactObj = (GameObject)Instantiate (GatherBulletPrefab);
			attactObj.transform.parent = this.transform.parent.parent;
			attactObj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
			attactObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

			GameEngine.GetInstance ().FlyingGatherBulletNum++;


			UISprite sprite = (UISprite)attactObj.transform.Find ("s").GetComponent (typeof(UISprite));
			sprite.spriteName = "Fruit" + _type.ToString () + "Gather";
			sprite.depth = 50;

			GatherBullet gatherBullet = (GatherBullet)attactObj.GetComponent (typeof(GatherBullet));
			gatherBullet.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit1.transform;
			gatherBullet.cubeType = _type;
			gatherBullet.Output = OutputNum;
		} else if (_type == GameEngine.GetInstance ().GetGatherType (2)) {

			// 머드존에 있다면 광선을 쏘지 않도록 수정
			if (StageManager.GetInstance ().BackgroundMudAll (_xCo, _yCo)) {
				return;
			}



			attactObj = (GameObject)Instantiate (GatherBulletPrefab);
			attactObj.transform.parent = this.transform.parent.parent;
			attactObj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
			attactObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

			GameEngine.GetInstance ().FlyingGatherBulletNum++;

			UISprite sprite = (UISprite)attactObj.transform.Find ("s").GetComponent (typeof(UISprite));
			sprite.spriteName = "Fruit" + _type.ToString () + "Gather";
			sprite.depth = 50;

			GatherBullet gatherBullet = (GatherBullet)attactObj.GetComponent (typeof(GatherBullet));
			gatherBullet.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit2.transform;
			gatherBullet.cubeType = _type;
			gatherBullet.Output = OutputNum;
		} else if (_type == GameEngine.GetInstance ().GetGatherType (3)) {

			// 머드존에 있다면 광선을 쏘지 않도록 수정
			if (StageManager.GetInstance ().BackgroundMudAll (_xCo, _yCo)) {
				return;
			}

			attactObj = (GameObject)Instantiate (GatherBulletPrefab);
			attactObj.transform.parent = this.transform.parent.parent;
			attactObj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
			attactObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

			GameEngine.GetInstance ().FlyingGatherBulletNum++;


			UISprite sprite = (UISprite)attactObj.transform.Find ("s").GetComponent (typeof(UISprite));
			sprite.spriteName = "Fruit" + _type.ToString () + "Gather";
			sprite.depth = 50;

			GatherBullet gatherBullet = (GatherBullet)attactObj.GetComponent (typeof(GatherBullet));
			gatherBullet.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit3.transform;
			gatherBullet.cubeType = _type;
			gatherBullet.Output = OutputNum;
		} else if (_type == GameEngine.GetInstance ().GetGatherType (4)) {

			// 머드존에 있다면 광선을 쏘지 않도록 수정
			if (StageManager.GetInstance ().BackgroundMudAll (_xCo, _yCo)) {
				return;
			}

			attactObj = (GameObject)Instantiate (GatherBulletPrefab);
			attactObj.transform.parent = this.transform.parent.parent;
			attactObj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
			attactObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

			GameEngine.GetInstance ().FlyingGatherBulletNum++;


			UISprite sprite = (UISprite)attactObj.transform.Find ("s").GetComponent (typeof(UISprite));
			sprite.spriteName = "Fruit" + _type.ToString () + "Gather";
			sprite.depth = 50;

			GatherBullet gatherBullet = (GatherBullet)attactObj.GetComponent (typeof(GatherBullet));
			gatherBullet.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit4.transform;
			gatherBullet.cubeType = _type;
			gatherBullet.Output = OutputNum;

		} else {
			// Reached only in GATHERMODE, for non-special cubes whose type matches none of the
			// four gather slots.
			DisplayCubeDisappearAnim ();
		}
	}

	/// <summary>
	/// The vector argument is not used. The method only sets _moving and resets the speed factor to
	/// 1.
	/// </summary>
	public void SetOrignalPosition(Vector3 v){

			_moving = true;
			_speedFactor = 1.0f;

	}

	/// <summary>
	/// The engine is notified only when both stored previous coordinates are non-negative, so a
	/// stored -1 suppresses the notice. The new cell then becomes the previous cell for the next
	/// call.
	/// </summary>
	public void SetGameCoordinate(int x,int y){
		_xCo=x;
		_yCo=y;

		if (_lastXTemp >= 0 && _lastYTemp >= 0) {
			GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, this.gameObject, _type, _xCo, _yCo);
		}

		_lastXTemp = _xCo;
		_lastYTemp = _yCo;
	}

	/// <summary>
	/// _fruitsDragFlag makes MoveSpeed return 0.38 of the engine speed.
	/// </summary>
	public void StartMoveSwitch(){
		StopSniff();

		_moving=true;
		_speedFactor = 1.0f;

		_fruitsDragFlag = true;
		
	}

	/// <summary>
	/// _fruitsMoveFlag makes MoveSpeed return 0.25 of the engine speed, unless the drag flag is
	/// also set.
	/// </summary>
	public void StartMoveSlow(){
		StopSniff();

		_moving=true;
		_speedFactor = 1.0f;

		_fruitsMoveFlag = true;
	}

	/// <summary>
	/// Only records the slide target and resets its frame counter. It does not set _moving.
	/// </summary>
	public void PendingSlideTo(int slideX,int slideY){
		_pendingSlide = true;
		_pendingSlideFrameIndex = 0;
		_pendingSlideX = slideX;
		_pendingSlideY = slideY;
	}


	/// <summary>
	/// _speedFactor equals the argument, so passing 2.0 gives 2.0.
	/// </summary>
	public void StartMove(float fast=1.0f){
		StopSniff();
		_moving=true;
		_speedFactor = 1.0f * fast;
	}
	/// <summary>
	/// Stores the two path points and sets both the volution flag and its half flag. MoveSpeed then
	/// returns 0.75 of the engine speed.
	/// </summary>
	public void StartMoveVolution(int direction,Vector3 p1,Vector3 p2){
		StopSniff();
		
		_moving=true;
		_arrowMovingDirection = direction;
		_volutionMovingFlag = true;
		_volutionHalfFlag = true;

		volutionP1 = p1;
		volutionP2 = p2;
		
		_speedFactor = 1.0f;
	}

	public void StartMoveArrow(int direction,float fast=1.0f){
		// The argument is overwritten, so _speedFactor is always 0.3 whatever value is passed.
		fast = 0.3f;

		StopSniff();

		_moving=true;
		
		_arrowMovingDirection = direction;
		_arrowMovingHalfFlag = true;
		_speedFactor = 1.0f * fast;

		// Incremented on every call, whatever the direction.
		GameEngine.GetInstance().CubeArrowMovingNum++;

		// Directions 1 and 2 shift the halfway point left or right by half a tile, and 3 and 4
		// shift it up or down. For example, with tileWidth 80 and x 100, direction 1 gives x 60.
		// Any other value leaves _arrowMovingHalfPos unchanged.
		switch(direction){
		case 1:
			_arrowMovingHalfPos = new Vector3(this.transform.localPosition.x-GameEngine.GetInstance().tileWidth/2.0f,this.transform.localPosition.y,this.transform.localPosition.z);
			break;
		case 2:
			_arrowMovingHalfPos = new Vector3(this.transform.localPosition.x+GameEngine.GetInstance().tileWidth/2.0f,this.transform.localPosition.y,this.transform.localPosition.z);
			break;
		case 3:
			_arrowMovingHalfPos = new Vector3(this.transform.localPosition.x,this.transform.localPosition.y+GameEngine.GetInstance().tileHeight/2.0f,this.transform.localPosition.z);
			break;
		case 4:
			_arrowMovingHalfPos = new Vector3(this.transform.localPosition.x,this.transform.localPosition.y-GameEngine.GetInstance().tileHeight/2.0f,this.transform.localPosition.z);
			break;
		}
	}

	public bool IsColorChanging(){
		return _colorTypeChanging;
	}

	public void ChangeToRandomType(){

		// Types above the engine's cube type count return early, with no flags set and no counters
		// changed.
		if (_type > GameEngine.GetInstance ()._cubeTypeCount) {
			return;
		}

		_colorTypeChanging = true;
		_colorTypeChangingDownFlag = true;
		_colorTypeChangedFlag = false;

		// Both engine counters rise together for each accepted call.
		GameEngine.GetInstance().CubeColorChangingNum++;
		GameEngine.GetInstance().CubeColorTypeChangingNum++;
	}

	public bool IsReinitFlying(){
		return _reinitFlying;
	}

	public void StartReinitFly(){
		StopSniff();

		_reinitFlying = true;
		_reinitFlyFrameIndex = 0;
		// Integer Random.Range excludes the upper bound, so each direction is -1, 0 or 1 and both
		// can be 0.
		_reinitFlyDirectionX = UnityEngine.Random.Range (-1, 2);
		_reinitFlyDirectionY = UnityEngine.Random.Range (-1, 2);
	}

	public void StartFall(){
		_moving = true;

		_falling = true;
		_speedFactor = 1.0f;

		// The notice uses _lastCOX and _lastCOY rather than the _lastXTemp pair that the
		// coordinate methods update.
		GameEngine.GetInstance().NotifyFalling(_lastCOX, _lastCOY, this.gameObject );
	}
	// 움직이는 속도
	public float MoveSpeed{
		// Flags are checked in a fixed order: drag, fruit move, volution, then any arrow direction
		// above zero. Both remaining branches return the full engine speed.
		get{

			if (_fruitsDragFlag == true) {
				return GameEngine.GetInstance().GetCubeMoveSpeed () * 0.38f;
			} else if (_fruitsMoveFlag == true) {
				return GameEngine.GetInstance ().GetCubeMoveSpeed () * 0.25f;
			} else if (_volutionMovingFlag == true) {
				return GameEngine.GetInstance ().GetCubeMoveSpeed () * 0.75f;
			} else if ( _arrowMovingDirection>0){
				return GameEngine.GetInstance().GetCubeMoveSpeed() * 0.15f;
			} else if (GameEngine.GetInstance ().Splashing) {
				return GameEngine.GetInstance ().GetCubeMoveSpeed ();
			} else {
				return GameEngine.GetInstance ().GetCubeMoveSpeed ();
			}
		}
	}


	/// <summary>
	/// Lowers _xCo by n, so _xCo 5 with n 2 becomes 3 and the engine is told of the move from 5 to
	/// 3. A cube that is pending destroy or destroying only has its coordinates moved, with no fall
	/// started.
	/// </summary>
	public void FallNLevel(int n){
		if ((_pendingDestroy == true) || (_destroying == true)) {

			_xCo -= n;

			GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, this.gameObject, _type, _xCo, _yCo);

			_lastXTemp = _xCo;
			_lastYTemp = _yCo;

			return;
		}

		// A cube that is already falling restarts its fall, and StartFall notifies the engine
		// again before the move notice.
		if (_falling == true) {

			_xCo -= n;

			StartFall();

			GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, this.gameObject, _type, _xCo, _yCo);

			_lastXTemp = _xCo;
			_lastYTemp = _yCo;

		} else {

			// A cube at rest gets the fall speed and a pending fall with its frame count reset, so
			// the drop starts later rather than in this call.
			_moveSpeed = GameEngine.GetInstance().GetCubeFallSpeed();
			
			_xCo -= n;
			
			_pendingFall = true;
			_pendingFallFrameCount = 0;

			StopSniff();

			GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, this.gameObject, _type, _xCo, _yCo);

			_lastXTemp = _xCo;
			_lastYTemp = _yCo;
		}
	}
	/// <summary>
	/// Same three cases as FallNLevel with n fixed at 1.
	/// </summary>
	public void FallOneLevel(){
		if ((_pendingDestroy == true) || (_destroying == true)) {

			_xCo -= 1;
			
			GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, this.gameObject, _type, _xCo, _yCo);

			_lastXTemp = _xCo;
			_lastYTemp = _yCo;

			return;
		}

		if (_falling == true) {
			
			_xCo -= 1;
			
			StartFall();

			GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, this.gameObject, _type, _xCo, _yCo);

			_lastXTemp = _xCo;
			_lastYTemp = _yCo;
			
		} else {
			
			_moveSpeed = GameEngine.GetInstance().GetCubeFallSpeed();

			_xCo -= 1;
			
			_pendingFall = true;
			_pendingFallFrameCount = 0;

			StopSniff();

			GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, this.gameObject, _type, _xCo, _yCo);

			_lastXTemp = _xCo;
			_lastYTemp = _yCo;
		}
	}

	public int GetCubeType(){
		return _type;
	}
	public void SetCubeTypeSelected(int type){}
}
