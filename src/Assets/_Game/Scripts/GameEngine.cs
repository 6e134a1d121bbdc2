/*
 * Runs the in-game side of several board features: power-gem effects, a shadow preview of the rows
 * and columns a shadow power will clear, credits on up to two trapped fruits, a dragged-fruit
 * counter for stage mode 9, bomb and brush button state, a timer adjustment and Escape-key
 * handling. The shadow preview works in steps. ShowShadowAt tints background cells and sets
 * shadowRowFlag and shadowColumFlag through SetCubePowerShadowByRow and SetCubePowerShadowByColum,
 * then recomputes trapped-fruit credits. PowerShadowAt later fires a row or column power for each
 * flagged line and clears the tints. The trapped-fruit methods share _trappedFruit1,
 * _trappedFruit2 and their selected flags.
 */
using System;
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Dispatches on the power type. Types 6 and 1 clear a 5x5 and a 3x3 square around the gem.
	/// Type 7 sends flying pieces across the board, and type 5 sends them to one colour. Types 3
	/// and 2 fire a column and a row power; any other type does nothing.
	/// </summary>
	public void InvokePowerGemEx(int xCo, int yCo, int type, GameCube tScript, int cubeType = -1)
	{
		switch(type)
		{
		case 6:
			tScript.FruitScore = 800;
			MusicManager.GetInstance ().PlaySE (42, 100);
			// Both loops run from +2 down to -2, so 25 cells are visited. Near an edge, off-board
			// coordinates such as -1 are passed on; nothing here checks bounds.
			for(int x = xCo + 2; x >= xCo - 2; x--) {
				for (int y = yCo + 2; y >= yCo - 2; y--) {
					DestroyCubeByPower (x, y);
				}
			}
			MessageWindow.GetInstance().CloseTrainingBanner();
			// PowerLast is started by name with its delay. The 5x5 blast waits 0.5 s, while the
			// 3x3 case below waits 0.3 s.
			StartCoroutine("PowerLast", 0.5f);
			break;
		case 1:
			tScript.FruitScore = 800;
			MusicManager.GetInstance ().PlaySE (42, 100);
			for (int x = xCo + 1; x >= xCo - 1; x--) {
				for (int y = yCo + 1; y >= yCo - 1; y--) {
					DestroyCubeByPower (x, y);
				}
			}
			MessageWindow.GetInstance().CloseTrainingBanner();
			StartCoroutine("PowerLast", 0.3f);
			break;
		case 7:
			MusicManager.GetInstance().PlaySE(44, 100);
			foreach (GameObject tObj in allCubes)
			{
				GameCube script = tObj.GetComponent (typeof(GameCube)) as GameCube;
				if (script != null) {
					int x = script.GetCOX ();
					int y = script.GetCOY ();
					// A piece flies to each cube whose IsNonBoosterCanDestroy is false. The bomb's
					// own coordinates are the start point of every flight.
					if (!script.IsNonBoosterCanDestroy ()) {
						SuperPowerPieceFlyFromTo1 (xCo, yCo, x, y, script);
					}
				}
			}

			// The chosen target cube gets its own flight after the board sweep.
			if (_superBombTargetCube != null) {
				SuperPowerPieceFlyFromToCube1 (xCo, yCo, _superBombTargetCube);
			}

			// These two lines run only after every flight has been launched, so the frame count
			// starts from zero for this bomb.
			_superPowerFlag = true;
			_superPowerFrameIndex = 0;

			MessageWindow.GetInstance().CloseTrainingBanner();
			_superBombTargetPowerType = -1;
			break;
		case 5:
			MusicManager.GetInstance().PlaySE(44, 100);
			int cType = UnityEngine.Random.Range(1, _cubeTypeCount + 1);
			int mType = 0;
			tScript.FruitScore = 1500;

			// The colour to clear comes from the target cube when there is one, otherwise from the
			// bomb itself. Only in the second case is it stored in _superBombTargetCubeType.
			if (_superBombTargetCube != null) {
				GameCube tmpCube = _superBombTargetCube.GetComponent (typeof(GameCube)) as GameCube;
				mType = tmpCube.GetCubeType ();
			} else {
				mType = tScript.GetCubeType ();
				_superBombTargetCubeType = mType;
			}

			foreach (GameObject tObj in allCubes)
			{
				GameCube script = tObj.GetComponent (typeof(GameCube)) as GameCube;
				if (script != null) {
					int x = script.GetCOX ();
					int y = script.GetCOY ();
					// Only matching cubes that are not super bombs qualify, and only in rows
					// _currentWindowStartRow up to but excluding _currentWindowStartRow +
					// CURRENT_WINDOW_HEIGHT. For example, start 4 and height 9 give rows 4 to 12.
					if (IsTheSameType(script.GetCubeType (), mType) && !script.IsPowerSuperBomb() 
						&& x >= _currentWindowStartRow && x < _currentWindowStartRow + CURRENT_WINDOW_HEIGHT) {
						SuperPowerPieceFlyFromTo1 (xCo, yCo, x, y, script);
					}
				}
			}
				
			if (_superBombTargetCube != null) {
				SuperPowerPieceFlyFromToCube1 (xCo, yCo, _superBombTargetCube);
			}

			// The cube still at the bomb's cell is destroyed directly unless its colour equals
			// cubeType. With the default cubeType of -1, this runs whenever mType is not -1.
			if (mType != cubeType && _cubeData[xCo, yCo] != null)
			{
				GameCube script = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
				script.DestroyMeByPower (false);
			}
			_superPowerFlag = true;
			_superPowerFrameIndex = 0;

			MessageWindow.GetInstance().CloseTrainingBanner();
			_superBombTargetPowerType = -1;
			break;
		case 3:
			MusicManager.GetInstance().PlaySE(43, 100);
			InvokeColumPowerAt (xCo, yCo);
			break;
		case 2:
			MusicManager.GetInstance().PlaySE(43, 100);
			InvokeRowPowerAt (xCo, yCo);
			break;
		case 4:
			break;
		default:
			break;
		}
	}

	public int TotalJewels
	{
		get{ return totalJewels; }
	}

	public int ScoreFactor
	{
		get{ return scoreFactor; }
	}

	public void InvokeSkillMagic(int xCo, int yCo, int type)
	{
	}

	/// <summary>
	/// Raises the pending switch check with its frame counter at 0, along with the playing flag.
	/// </summary>
	public void NotifyGamePlayOn()
	{
		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
		_gamePlaying = true;
	}

	/// <summary>
	/// Moves _gameStartTime later, which shortens the elapsed time. The shift is capped at the
	/// whole seconds already elapsed, so elapsed time never goes below zero. Example: 12.7 s
	/// elapsed gives oldSecond 12, and AddTime(20) shifts by 12 s, leaving 0.7 s. A negative value
	/// is not capped and moves the start earlier.
	/// </summary>
	public void AddTime(float second)
	{
		int oldSecond = 0;
		DateTime now = DateTime.Now;
		double ms = (now.Subtract (_gameStartTime)).TotalMilliseconds;
		oldSecond = (int)(ms / 1000);

		if (second > oldSecond) {
			second = oldSecond;
		}
		_gameStartTime = _gameStartTime.AddSeconds (second);
	}

	/// <summary>
	/// True only when a cube is pressed (both coordinates at least 0) and the target is at
	/// Manhattan distance exactly 1 from it. Example: with (3,4) pressed, (3,5) is true, while
	/// (4,5) and (3,4) are false.
	/// </summary>
	bool CheckCanMove(int xCo, int yCo)
	{
		if (_pressedCubeX == xCo && _pressedCubeY ==yCo) {
			return false;
		}
		if (_pressedCubeX >= 0 && _pressedCubeY >=0  && (Mathf.Abs(xCo - _pressedCubeX) + Mathf.Abs(yCo - _pressedCubeY) == 1)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// A flagged row i fires at (i, yCo), and a flagged column i fires at (xCo, i). The tints are
	/// cleared only after all of them have fired.
	/// </summary>
	public void PowerShadowAt(int xCo, int yCo)
	{
		for(int i = 0; i < row; i++)
		{
			if(IsRowPower(i))
			{
				InvokeRowPowerAt(i, yCo);
			}
		}
		for(int i = 0; i < colum; i++)
		{
			if(IsColumPower(i))
			{
				InvokeColumPowerAt(xCo, i);
			}
		}

		SetAllCubePowerUnShadow();
	}


	/// <summary>
	/// Out-of-range indexes read as not shadowed, so callers need no bounds check of their own.
	/// </summary>
	bool IsRowPower(int r)
	{
		if(r < 0 || r >= row){
			return false;
		}

		return shadowRowFlag[r];
	}

	bool IsColumPower(int c)
	{
		if(c < 0 || c >= colum){
			return false;
		}

		return shadowColumFlag[c];
	}

	/// <summary>
	/// Only a range check: true for every valid row index. ShowShadowAt uses it to fall back to the
	/// other side at the board edge.
	/// </summary>
	bool HaveFruitInRow(int r)
	{
		if(r < 0 || r >= row){
			return false;
		}

		return true;
	}

	bool HaveFruitInColum(int c)
	{
		if(c < 0 || c >= colum){
			return false;
		}

		return true;
	}

	bool IsBackgroundShadow(int xCo, int yCo)
	{
		if(xCo < 0 || xCo >= row){
			return false;
		}

		if(yCo < 0 || yCo >= colum){
			return false;
		}

		return false;
	}

	/// <summary>
	/// Gives 0 when nothing is selected. Otherwise it returns selected jewels plus 5 per shadow
	/// power plus 1. Example: 4 jewels and 2 shadow powers give 4 + 10 + 1 = 15.
	/// </summary>
	int GetSelectedCredits()
	{
		if(_selectedJewels > 0)
		{
			return (_selectedJewels + shadowPowerSelectedNum * 5 + 1);
		}

		return 0;
	}

	/// <summary>
	/// Returns a trapped fruit of colour cType that is marked selected, or null.
	/// </summary>
	public GameObject GetRandomTrappedTarget(int cType)
	{
		if(_trapped1FruitSelected && _trapped2FruitSelected)
		{
			if(_trappedFruit1Type == cType && _trappedFruit2Type == cType)
			{
				// Range(1, 31) yields 1 to 30, which is 15 odd and 15 even values. So when both
				// fruits match, each is returned with equal odds.
				int itmp = UnityEngine.Random.Range(1, 31);
				if(itmp % 2 == 1)
				{
					return _trappedFruit1;
				}

				return _trappedFruit2;
			}
			else if(_trappedFruit1Type == cType)
			{
				return _trappedFruit1;
			}
			else if(_trappedFruit2Type == cType)
			{
				return _trappedFruit2;
			}
		}
		else
		{
			if(_trapped1FruitSelected && _trappedFruit1Type == cType)
			{
				return _trappedFruit1;
			}
			if(_trapped2FruitSelected && _trappedFruit2Type == cType)
			{
				return _trappedFruit2;
			}

			return null;
		}
		return null;
	}

	void ResetStoreTrappedTargetsEx()
	{
		_trapped1FruitSelected = false;
		_trapped2FruitSelected = false;
	}

	/// <summary>
	/// Sets a selected flag when the cube at a valid cell is that trapped fruit. It never clears a
	/// flag, so ResetStoreTrappedTargetsEx has to run before a new pass.
	/// </summary>
	void StoreTrappedTargetsEx(int xCo, int yCo)
	{
		if(xCo < 0 || xCo >= row){
			return;
		}

		if(yCo < 0 || yCo >= colum){
			return;
		}

		if(_cubeData[xCo, yCo] == null){
			return;
		}

		// The two checks are independent, so one cell can set both flags if both fields hold the
		// same object.
		if (((_cubeData[xCo, yCo]).Equals(_trappedFruit1))) {
			_trapped1FruitSelected = true;
		}

		if (((_cubeData[xCo, yCo]).Equals(_trappedFruit2))) {
			_trapped2FruitSelected = true;
		}
	}

	/// <summary>
	/// Unlike the Ex version, this overwrites both flags from each fruit's Selected state. A
	/// missing fruit counts as not selected.
	/// </summary>
	void StoreTrappedTargets()
	{
		if(_trappedFruit1 != null)
		{
			GameCube script = _trappedFruit1.GetComponent (typeof(GameCube)) as GameCube;
			
			if(script.Selected){
				_trapped1FruitSelected = true;
			}else{
				_trapped1FruitSelected = false;
			}
		}
		else
		{
			_trapped1FruitSelected = false;
		}

		if(_trappedFruit2 != null)
		{
			GameCube script = _trappedFruit2.GetComponent (typeof(GameCube)) as GameCube;
			
			if(script.Selected){
				_trapped2FruitSelected = true;
			}else{
				_trapped2FruitSelected = false;
			}
		}
		else
		{
			_trapped2FruitSelected = false;
		}
	}

	/// <summary>
	/// True as soon as either existing trapped fruit reports it is moving.
	/// </summary>
	public bool IsTrappedFruitsMoving()
	{
		if(_trappedFruit1 != null)
		{
			GameCube script = _trappedFruit1.GetComponent (typeof(GameCube)) as GameCube;
			
			if(script.IsMoving()){
				return true;
			}
		}

		if(_trappedFruit2 != null)
		{
			GameCube script = _trappedFruit2.GetComponent (typeof(GameCube)) as GameCube;
			
			if(script.IsMoving()){
				return true;
			}
		}

		return false;
	}

	void UpdateCubeCredits()
	{
		// Credits apply only in stage modes 6 and 8 and in the two gather-rescue modes; every
		// other mode returns at once.
		if (StageManager.GetInstance().StageMode != 6 && StageManager.GetInstance().StageMode != 8 
			&& !StageManager.GetInstance().IsGatherRescue() && !StageManager.GetInstance().IsGatherRescueInMud()) {
			return;
		}

		if(_trappedFruit1 != null)
		{
			GameCube script = _trappedFruit1.GetComponent (typeof(GameCube)) as GameCube;

			script.UpdateTrappedCredit();
		}
		if(_trappedFruit2 != null)
		{
			GameCube script = _trappedFruit2.GetComponent (typeof(GameCube)) as GameCube;

			script.UpdateTrappedCredit();
		}
	}

	/// <summary>
	/// Gives each trapped fruit its credit. A selected fruit gets GetSelectedCredits, a fruit on a
	/// shadowed cell gets 5 per shadow power, and any other fruit gets 0.
	/// </summary>
	void SetCubeCredits()
	{
		if (StageManager.GetInstance().StageMode != 6 && StageManager.GetInstance().StageMode != 8 
			&& !StageManager.GetInstance().IsGatherRescue() && !StageManager.GetInstance().IsGatherRescueInMud()) {
			return;
		}

		if(_trappedFruit1 != null)
		{
			GameCube script = _trappedFruit1.GetComponent (typeof(GameCube)) as GameCube;
			
			if(script.Selected){
				script.TrappedCredit = GetSelectedCredits();
			}else if(IsBackgroundShadow(script.GetCOX(), script.GetCOY())){
				script.TrappedCredit = shadowPowerSelectedNum*5;
			}else{
				script.TrappedCredit = 0;
			}
			Debug.Log("SetCubeCredits  enter 1  TrappedCredit = " + script.TrappedCredit);
		}
		if(_trappedFruit2 != null)
		{
			GameCube script = _trappedFruit2.GetComponent (typeof(GameCube)) as GameCube;
			
			if(script.Selected){
				script.TrappedCredit = GetSelectedCredits();
			}else if(IsBackgroundShadow(script.GetCOX(), script.GetCOY())){
				script.TrappedCredit = shadowPowerSelectedNum*5;
			}else{
				script.TrappedCredit = 0;
			}
			Debug.Log("SetCubeCredits  enter 2  TrappedCredit = " + script.TrappedCredit);
		}
	}

	/// <summary>
	/// A negative coordinate falls back to the last drag cell. Existing tints are cleared first,
	/// then lines are shadowed according to shadowPowerSelectedNum.
	/// </summary>
	public void ShowShadowAt(int xCo = -1, int yCo = -1)
	{
		if(xCo < 0)
		{
			xCo = _lastDragX;
		}

		if(yCo < 0)
		{
			yCo = _lastDragY;
		}

		SetAllCubePowerUnShadow();

		if(shadowPowerSelectedNum == 1)
		{
			// With one shadow power, shadowDirect 1 shadows row xCo. Any other value shadows
			// column yCo.
			if(shadowDirect == 1)
			{
				SetCubePowerShadowByRow(xCo);
			}
			else
			{
				SetCubePowerShadowByColum(yCo);
			}
		}
		else if(shadowPowerSelectedNum > 1)
		{
			switch(shadowPowerSelectedNum)
			{
			case 2:
				SetCubePowerShadowByRow(xCo);
				SetCubePowerShadowByColum(yCo);
				break;
			case 3:
				SetCubePowerShadowByRow(xCo);
				SetCubePowerShadowByColum(yCo);

				// The third line follows lastShadowDirect. It is row xCo+1 or column yCo-1,
				// switching to xCo-1 or yCo+1 only when that index is off the board. Example: with
				// 9 rows and xCo 8, row 7 is used.
				if(lastShadowDirect == 1)
				{
					if(HaveFruitInRow(xCo+1))
					{
						SetCubePowerShadowByRow(xCo+1);
					}
					else
					{
						SetCubePowerShadowByRow(xCo-1);
					}
				}
				else
				{
					if(HaveFruitInColum(yCo-1))
					{
						SetCubePowerShadowByColum(yCo-1);
					}
					else
					{
						SetCubePowerShadowByColum(yCo+1);
					}
				}
				break;

			// An even count adds a row and a column at each distance. Here that gives distance 1,
			// so four lines in all.
			case 4:
				SetCubePowerShadowByRow(xCo);
				SetCubePowerShadowByColum(yCo);

				if(HaveFruitInRow(xCo+1))
				{
					SetCubePowerShadowByRow(xCo+1);
				}
				else
				{
					SetCubePowerShadowByRow(xCo-1);
				}
				if(HaveFruitInColum(yCo-1))
				{
					SetCubePowerShadowByColum(yCo-1);
				}
				else
				{
					SetCubePowerShadowByColum(yCo+1);
				}
				break;

			case 5:
				SetCubePowerShadowByRow(xCo);
				SetCubePowerShadowByColum(yCo);

				if(HaveFruitInRow(xCo+1))
				{
					SetCubePowerShadowByRow(xCo+1);
				}
				else
				{
					SetCubePowerShadowByRow(xCo-1);
				}
				if(HaveFruitInColum(yCo-1))
				{
					SetCubePowerShadowByColum(yCo-1);
				}
				else
				{
					SetCubePowerShadowByColum(yCo+1);
				}
				
				// An odd count adds one more line at the next distance along lastShadowDirect, as
				// case 3 did at distance 1.
				if(lastShadowDirect == 1)
				{
					if(HaveFruitInRow(xCo+2))
					{
						SetCubePowerShadowByRow(xCo+2);
					}
					else
					{
						SetCubePowerShadowByRow(xCo-2);
					}
				}
				else
				{
					if(HaveFruitInColum(yCo-2))
					{
						SetCubePowerShadowByColum(yCo-2);
					}
					else
					{
						SetCubePowerShadowByColum(yCo+2);
					}
				}
				break;

			case 6:
				SetCubePowerShadowByRow(xCo);
				SetCubePowerShadowByColum(yCo);

				if(HaveFruitInRow(xCo+1))
				{
					SetCubePowerShadowByRow(xCo+1);
				}
				else
				{
					SetCubePowerShadowByRow(xCo-1);
				}
				if(HaveFruitInColum(yCo-1))
				{
					SetCubePowerShadowByColum(yCo-1);
				}
				else
				{
					SetCubePowerShadowByColum(yCo+1);
				}
				
				if(HaveFruitInRow(xCo+2))
				{
					SetCubePowerShadowByRow(xCo+2);
				}
				else
				{
					SetCubePowerShadowByRow(xCo-2);
				}
				if(HaveFruitInColum(yCo-2))
				{
					SetCubePowerShadowByColum(yCo-2);
				}
				else
				{
					SetCubePowerShadowByColum(yCo+2);
				}
				break;

			case 7:
				SetCubePowerShadowByRow(xCo);
				SetCubePowerShadowByColum(yCo);

				if(HaveFruitInRow(xCo+1))
				{
					SetCubePowerShadowByRow(xCo+1);
				}
				else
				{
					SetCubePowerShadowByRow(xCo-1);
				}
				if(HaveFruitInColum(yCo-1))
				{
					SetCubePowerShadowByColum(yCo-1);
				}
				else
				{
					SetCubePowerShadowByColum(yCo+1);
				}
				
				if(HaveFruitInRow(xCo+2))
				{
					SetCubePowerShadowByRow(xCo+2);
				}
				else
				{
					SetCubePowerShadowByRow(xCo-2);
				}
				if(HaveFruitInColum(yCo-2))
				{
					SetCubePowerShadowByColum(yCo-2);
				}
				else
				{
					SetCubePowerShadowByColum(yCo+2);
				}
				
				if(lastShadowDirect == 1)
				{
					if(HaveFruitInRow(xCo+3))
					{
						SetCubePowerShadowByRow(xCo+3);
					}
					else
					{
						SetCubePowerShadowByRow(xCo-3);
					}
				}
				else
				{
					if(HaveFruitInColum(yCo-3))
					{
						SetCubePowerShadowByColum(yCo-3);
					}
					else
					{
						SetCubePowerShadowByColum(yCo+3);
					}
				}
				break;

			case 8:
				SetCubePowerShadowByRow(xCo);
				SetCubePowerShadowByColum(yCo);

				if(HaveFruitInRow(xCo+1))
				{
					SetCubePowerShadowByRow(xCo+1);
				}
				else
				{
					SetCubePowerShadowByRow(xCo-1);
				}
				if(HaveFruitInColum(yCo-1))
				{
					SetCubePowerShadowByColum(yCo-1);
				}
				else
				{
					SetCubePowerShadowByColum(yCo+1);
				}
				
				if(HaveFruitInRow(xCo+2))
				{
					SetCubePowerShadowByRow(xCo+2);
				}
				else
				{
					SetCubePowerShadowByRow(xCo-2);
				}
				if(HaveFruitInColum(yCo-2))
				{
					SetCubePowerShadowByColum(yCo-2);
				}
				else
				{
					SetCubePowerShadowByColum(yCo+2);
				}
				
				if(HaveFruitInRow(xCo+3))
				{
					SetCubePowerShadowByRow(xCo+3);
				}
				else
				{
					SetCubePowerShadowByRow(xCo-3);
				}
				if(HaveFruitInColum(yCo-3))
				{
					SetCubePowerShadowByColum(yCo-3);
				}
				else
				{
					SetCubePowerShadowByColum(yCo+3);
				}
				break;

			// Counts 9 to 16 shadow every row and column. A count above 16 matches no case and
			// leaves the board untinted.
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
				for(int r = 0; r < row; r++)
				{
					SetCubePowerShadowByRow(r);
				}
				for(int c = 0; c < colum; c++)
				{
					SetCubePowerShadowByColum(c);
				}
				break;
			}
		}

		// Credits are computed after the shadows are set, so they reflect the shadow state just
		// drawn.
		SetCubeCredits();
	}

	bool IsSelectedCube(int xCo, int yCo)
	{
		if(xCo < 0 || xCo >= row){
			return false;
		}
		
		if(yCo < 0 || yCo >= colum){
			return false;
		}

		if(_cubeData[xCo, yCo] == null){
			return false;
		}
		
		GameCube script = _cubeData[xCo, yCo].GetComponent (typeof(GameCube)) as GameCube;
		
		return script.Selected;
	}

	bool IsPowerCube(int xCo, int yCo)
	{
		if(xCo < 0 || xCo >= row){
			return false;
		}
		
		if(yCo < 0 || yCo >= colum){
			return false;
		}

		if(_cubeData[xCo, yCo] == null){
			return false;
		}
		
		GameCube script = _cubeData[xCo, yCo].GetComponent (typeof(GameCube)) as GameCube;
		
		return script.IsPowerCube();
	}

	/// <summary>
	/// Sets the row flag before the loop. Because a flagged row returns at once, the row-to-column
	/// chaining below stops instead of recursing forever.
	/// </summary>
	public void SetCubePowerShadowByRow(int r)
	{
		if(r < 0 || r >= row){
			return;
		}

		if(shadowRowFlag[r])
		{
			return;
		}

		Debug.Log("SetCubePowerShadowByRow  r=" + r);
		shadowRowFlag[r] = true;
		
		for(int i = 0; i< colum; i++) {
			
			SetCubePowerShadow(r, i, true);
			// An unselected power cube in this row spreads the shadow to its column, which can
			// spread again. Example: a power cube at (2,5) shadows column 5, and another at (6,5)
			// then shadows row 6.
			if(IsPowerCube(r, i) && !IsSelectedCube(r, i))
			{
				SetCubePowerShadowByColum(i);
			}
		}
	}

	public void SetCubePowerShadowByColum(int c)
	{
		if(c < 0 || c >= colum){
			return;
		}

		if(shadowColumFlag[c])
		{
			return;
		}

		Debug.Log("SetCubePowerShadowByColum  c=" + c);
		shadowColumFlag[c] = true;
		
		for(int i = 0; i< row; i++) {
			
			SetCubePowerShadow(i, c, true);
			if(IsPowerCube(i, c) && !IsSelectedCube(i, c))
			{
				SetCubePowerShadowByRow(i);
			}
		}
	}

	public void SetCubePowerShadow(int xCo, int yCo, bool _enable)
	{
		if(xCo < 0 || xCo >= row){
			return;
		}
		
		if(yCo < 0 || yCo >= colum){
			return;
		}
		
		if(_backgroundBlock[xCo, yCo] != null)
		{
			// Alpha 0.75 is above the 0.7 threshold that GetFruitNumDraggedSelected uses to count
			// a cell as shadowed.
			_backgroundShadowBlock[xCo, yCo].color = new Color(0, 0.5f, SPEED_FACTOR_ACC, 0.75f);
		}
	}

	/// <summary>
	/// Makes every shadow sprite fully transparent. Only the colours change here; shadowRowFlag and
	/// shadowColumFlag keep their values.
	/// </summary>
	public void SetAllCubePowerUnShadow()
	{
		foreach(UISprite tSprite in _backgroundShadowBlock)
		{
			tSprite.color = new Color(0, 0, 0, 0);
		}
	}

	public int SelectedJewels
	{
		get{ return _selectedJewels; }
	}

	public bool Stage3PowerFlag
	{
		get{ return stage3PowerFlag; }
	}

	public bool Stage2PowerFlag
	{
		get{ return stage2PowerFlag; }
	}

	/// <summary>
	/// Pairs with NotifyCubePowerFlyStopped to count pieces still in flight.
	/// </summary>
	public void NotifyCubePowerFlyStarted()
	{
		flyingCubePowerCount++;
	}

	public void NotifyCubePowerFlyStopped()
	{
		flyingCubePowerCount--;
		// When the last piece lands in user stage 3, the next training step is checked.
		// stage3PowerFlag is cleared on every stop, not just the last.
		if (flyingCubePowerCount <= 0 && UserManager.GetInstance().Stage == 3) {
			MessageWindow.GetInstance().CheckNextTrainingStepForStage3();
		}

		stage3PowerFlag = false;
	}

	/// <summary>
	/// bomb 1 selects the bomb button, and any other value selects the brush button. The button is
	/// shown or hidden, and its Background and Foreground children are tinted white or 40% grey.
	/// </summary>
	public void EnableButton(int bomb, bool enable)
	{
		if (bomb == 1) {
			UISlicedSprite back = (bombButton.transform.Find ("Background").GetComponent (typeof(UISlicedSprite)) as UISlicedSprite);
			UISprite fore = (bombButton.transform.Find("Foreground").GetComponent (typeof(UISprite)) as UISprite);
			(bombButton).gameObject.SetActive(enable);

			if(enable){
				back.color = new Color(1, 1, 1, 1);
				fore.color = new Color(1, 1, 1, 1);
			}else{
				back.color = new Color(0.4f, 0.4f, 0.4f, 1);
				fore.color = new Color(0.4f, 0.4f, 0.4f, 1);
			}
		} else {
			UISlicedSprite back = (brushButton.transform.Find ("Background").GetComponent (typeof(UISlicedSprite)) as UISlicedSprite);
			UISprite fore = (brushButton.transform.Find("Foreground").GetComponent (typeof(UISprite)) as UISprite);
			(brushButton).gameObject.SetActive(enable);
			
			if(enable){
				back.color = new Color(1, 1, 1, 1);
				fore.color = new Color(1, 1, 1, 1);
			}else{
				back.color = new Color(0.4f, 0.4f, 0.4f, 1);
				fore.color = new Color(0.4f, 0.4f, 0.4f, 1);
			}
		}
	}

	void FixedUpdate()
	{
	}

	void ReinitPowerAmtType()
	{
		powerAmtType1= 0;
		powerAmtType2 = 0;
		powerAmtType3 = 0;
		powerAmtType4 = 0;
		powerAmtType5 = 0;
	}

	/// <summary>
	/// Maps types 1 to 5 to their counters; any other type gives 0.
	/// </summary>
	int GetPowerAmtType(int pType)
	{
		switch(pType)
		{
		case 1:
			return powerAmtType1;
		case 2:
			return powerAmtType2;
		case 3:
			return powerAmtType3;
		case 4:
			return powerAmtType4;
		case 5:
			return powerAmtType5;
		default:
			break;
		}
		
		return 0;
	}

	/// <summary>
	/// Sums OutputNum over cubes of the selected colour from _currentWindowStartRow to the last
	/// row. The first loop counts selected cubes. The second counts unselected ones on shadowed
	/// cells, so no cube is counted twice.
	/// </summary>
	int GetFruitNumDraggedSelected()
	{
		int count = 0;
		foreach (GameObject tObj in allCubes)
		{
			GameCube script = tObj.GetComponent (typeof(GameCube)) as GameCube;
			
			if(script.GetCOX() < _currentWindowStartRow || script.GetCOX() >= row)
			{
				continue;
			}
			
			if (script.Selected && IsTheSameType(script.GetCubeType(), _selectedJewelType)) {
				count += script.OutputNum;
			}
		}
		for(int x = _currentWindowStartRow; x < row; x++)
		{
			for(int y = 0; y < colum; y++)
			{
				if(_backgroundShadowBlock[x, y] != null && _backgroundShadowBlock[x, y].alpha > 0.7f && 
				   _cubeData[x, y] != null) {
					GameCube script = _cubeData[x, y].GetComponent (typeof(GameCube)) as GameCube;
					if(!script.Selected && IsTheSameType(script.GetCubeType(), _selectedJewelType)) {
						count += script.OutputNum;
					}
				}
			}
		}

		return count;
	}

	/// <summary>
	/// In stage mode 9, the colour sequence advances once the count reaches its current target.
	/// Example: with target 5, a count of 4 leaves it and a count of 5 advances it.
	/// </summary>
	void UpdateFruitNumDragged(int count)
	{
		if (StageManager.GetInstance().StageMode != 9) {
			return;
		}

		if (StageManager.GetInstance().GetColorSeq(StageManager.GetInstance().ColorSeqCount) > count) {
			return;
		}

		StageManager.GetInstance().ColorSeqCount++;
	}

	/// <summary>
	/// Shows "count/target" half a tile above the last drag cell, or half a tile below when that
	/// cell is in the last row. A count of 0 or less hides the label instead.
	/// </summary>
	void ShowFruitNumDragged(float x11, float y11)
	{
		if (StageManager.GetInstance().StageMode != 9) {
			return;
		}
		Vector3 pos = GetCubePosition (_lastDragX , _lastDragY);
		int count = GetFruitNumDraggedSelected ();
		if (count <= 0) {
			HideFruitNumDragged ();
			return;
		}
		_fruitsNumDraggedLabel.alpha = 1;
		_fruitNumDraggedBgSprite.alpha = 1;

		_fruitsNumDraggedLabel.text = count + "/" + StageManager.GetInstance().GetColorSeq(StageManager.GetInstance().ColorSeqCount);
		if (_lastDragX == (row - 1)) {
			_fruitsNumDraggedLabel.transform.localPosition = new Vector3(pos.x, pos.y - tileHeight/2, _fruitsNumDraggedLabel.transform.localPosition.z);
			_fruitNumDraggedBgSprite.transform.localPosition = new Vector3(pos.x, pos.y - tileHeight/2, _fruitsNumDraggedLabel.transform.localPosition.z);
		} else {
			_fruitsNumDraggedLabel.transform.localPosition = new Vector3(pos.x, pos.y + tileHeight/2, _fruitsNumDraggedLabel.transform.localPosition.z);
			_fruitNumDraggedBgSprite.transform.localPosition = new Vector3(pos.x, pos.y + tileHeight/2, _fruitsNumDraggedLabel.transform.localPosition.z);
		}
	}
	void HideFruitNumDragged()
	{
		_fruitsNumDraggedLabel.alpha = 0;
		_fruitNumDraggedBgSprite.alpha = 0;
	}

	/// <summary>
	/// Acts on Escape release only after a press was seen. Clearing escPressed means repeated OnGUI
	/// calls in the same frame act once. Each press closes one layer, checked in this order:
	/// message window, stage-pass view, boost training, target banner, stage view, then the current
	/// view.
	/// </summary>
	void OnGUI()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			escPressed = true;
		}
		
		if (Input.GetKeyUp(KeyCode.Escape) && escPressed) {
			escPressed = false;
			if (MessageWindow.GetInstance ().IsMessageWindowOn()) {
				if (SettingManager.GetInstance().IsSEEnable()){
					MusicManager.GetInstance().PlayButtonClickSound();
				}
				MessageWindow.GetInstance().Hide();
			} else if (MainView.GetInstance().IsStagePassViewShow()) {
				if (SettingManager.GetInstance().IsSEEnable()){
					MusicManager.GetInstance().PlayButtonClickSound();
				}
				MainView.GetInstance().HideStagePassView();
			}
			else if (MessageWindow.GetInstance().IsBoostTrainingWindowShow()) {
				MessageWindow.GetInstance().CloseBoostTrainingWindow();
			}
			else if (MessageWindow.GetInstance().IsShowStargetTargetBanner()) {
				MessageWindow.GetInstance().CloseStageTargetBannerIm();
			}
			else if (MainView.GetInstance().IsStageViewShow()) {
				if (SettingManager.GetInstance().IsSEEnable()){
					MusicManager.GetInstance().PlayButtonClickSound();
				}
				MainView.GetInstance().HideStageView();
			} else {
				switch(UIManager.GetInstance().CurrentView()) {
				// Pause opens only when the game is not splashing, not pending end, has its timer
				// running and the view window is not moving.
				case 2:
					if(GameEngine.GetInstance().Splashing) {
						return;
					}
					if(GameEngine.GetInstance().GamePendingEnd()) {
						return;
					}
					if(!GameEngine.GetInstance().GameTimePlaying()) {
						return;
					}
					if (GameEngine.GetInstance().IsViewWindowMoving()) {
						return;
					}
					if (SettingManager.GetInstance().IsSEEnable()){
						MusicManager.GetInstance().PlayButtonClickSound();
					}
					MessageWindow.GetInstance().ShowPauseWindow();
					break;
				case 3:
				case 4:
				case 5:
				case 7:
				case 8:
					if (SettingManager.GetInstance().IsSEEnable()){
						MusicManager.GetInstance().PlayButtonClickSound();
					}
					UIManager.GetInstance().ShowView(1);
					break;
				// Views 1 and 13 close the stage view and leaderboard panel if the stage view is
				// shown; otherwise they ask whether to quit.
				case 1:
				case 13:
					if (SettingManager.GetInstance().IsSEEnable()){
						MusicManager.GetInstance().PlayButtonClickSound();
					}
					if(MainView.GetInstance().IsStageViewShow()){
						MainView.GetInstance().HideStageView();
						FacebookLeaderboardPannel.GetInstance().HideWindow();
					} else {
						MessageWindow.GetInstance().ShowMessage("Quit game?", "Are your sure to quit game?", 8);
					}
					break;
				default:
					break;
				}
			}
		}
	}

	/// <summary>
	/// Stores the current time in lastMatchTime.
	/// </summary>
	public void NotifyCubeRelease(int xCo, int yCo)
	{	
		lastMatchTime = DateTime.Now;
	}
}
