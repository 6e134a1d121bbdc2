/*
 * Board-side helpers for the GameEngine MonoBehaviour: effect spawners, cell-hit routing,
 * bookkeeping for cube grids, and checks for falling and sliding. Each effect method instantiates
 * a prefab, parents it to _gamePanel at unit scale, and places it at worldPos with z reduced by
 * SPEED_FACTOR_ACC. Most then play a sound through MusicManager. Cubes report birth, moves, type
 * changes, falls and destruction through the Notify methods, which keep _cubeData, _data,
 * cubesTypeReflection and cubesScriptReflection in step. DoNotHaveCubesAbove and the two CanSlide
 * checks call each other to decide whether any cube can still reach a cell.
 */
using System;
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
	public void PlayMushroomDowngradeEffect1(Vector3 worldPos)
	{
		GameObject gameObject = GameObject.Instantiate(this.mushroomDowngradePrefab) as GameObject;
		gameObject.transform.parent = this._gamePanel.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
	}

	/// <summary>
	/// Unlike PlayMushroomDowngradeEffect1, this variant also shifts the effect by half a tile in
	/// the panel's local space and plays a sound.
	/// </summary>
	public void PlayMushroomDowngradeEffect(Vector3 worldPos)
	{
		GameObject gameObject = GameObject.Instantiate(this.mushroomDowngradePrefab) as GameObject;
		gameObject.transform.parent = this._gamePanel.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		// This runs after the world position is set, so the half-tile offset is added on top of it
		// in local units. With tileWidth 80 and tileHeight 80, the effect moves by (40, 40) and
		// keeps its local z.
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + this.tileWidth / 2f, gameObject.transform.localPosition.y + this.tileHeight / 2f, gameObject.transform.localPosition.z);
		MusicManager.GetInstance().PlaySE(49, 100, 4);
	}

	public void PlayBowlingBallDropEffect(Vector3 worldPos)
	{
		GameObject gameObject = GameObject.Instantiate(this.bowlingBallDropPrefab) as GameObject;
		gameObject.transform.parent = this._gamePanel.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	public void PlayBowlingBreakEffect(Vector3 worldPos)
	{
		GameObject gameObject = GameObject.Instantiate(this.bowlingBreakPrefab) as GameObject;
		gameObject.transform.parent = this._gamePanel.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	/// <summary>
	/// The level picks the prefab in reverse order: lv 1 to 5 maps to prefab_6 down to prefab_2, so
	/// lv 3 gives prefab_4. Any other value, including 0, negative numbers or 6 and above, falls to
	/// prefab_1. The sound plays in every case.
	/// </summary>
	public void PlayPanDropEffect(Vector3 worldPos, int lv)
	{
		switch (lv)
		{
		case 1:
			{
				GameObject gameObject = GameObject.Instantiate(this.panDropEffectPrefab_6) as GameObject;
				gameObject.transform.parent = this._gamePanel.transform;
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
				break;
			}
		case 2:
			{
				GameObject gameObject2 = GameObject.Instantiate(this.panDropEffectPrefab_5) as GameObject;
				gameObject2.transform.parent = this._gamePanel.transform;
				gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject2.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
				break;
			}
		case 3:
			{
				GameObject gameObject3 = GameObject.Instantiate(this.panDropEffectPrefab_4) as GameObject;
				gameObject3.transform.parent = this._gamePanel.transform;
				gameObject3.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject3.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
				break;
			}
		case 4:
			{
				GameObject gameObject4 = GameObject.Instantiate(this.panDropEffectPrefab_3) as GameObject;
				gameObject4.transform.parent = this._gamePanel.transform;
				gameObject4.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject4.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
				break;
			}
		case 5:
			{
				GameObject gameObject5 = GameObject.Instantiate(this.panDropEffectPrefab_2) as GameObject;
				gameObject5.transform.parent = this._gamePanel.transform;
				gameObject5.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject5.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
				break;
			}
		default:
			{
				GameObject gameObject6 = GameObject.Instantiate(this.panDropEffectPrefab_1) as GameObject;
				gameObject6.transform.parent = this._gamePanel.transform;
				gameObject6.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject6.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
				break;
			}
		}
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	public void PlayPanBreakEffect(Vector3 worldPos)
	{
		GameObject gameObject = GameObject.Instantiate(this.panBreakEffectPrefab) as GameObject;
		gameObject.transform.parent = this._gamePanel.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	public void PlayBearDropEffect(Vector3 worldPos)
	{
		GameObject gameObject = GameObject.Instantiate(this.bearDropEffectPrefab) as GameObject;
		gameObject.transform.parent = this._gamePanel.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		MusicManager.GetInstance().PlaySE(52, 100, 4);
	}

	public void PlayEggyDowngradeEffect(Vector3 worldPos)
	{
		GameObject gameObject = GameObject.Instantiate(this.eggyDowngradePrefab) as GameObject;
		gameObject.transform.parent = this._gamePanel.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	public void PlayEnemyDowngradeEffect(Vector3 worldPos)
	{
		GameObject gameObject = GameObject.Instantiate(this.enemyDowngradePrefab) as GameObject;
		gameObject.transform.parent = this._gamePanel.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	public void PlayPiggyDowngradeEffect(Vector3 worldPos, int magicIndex)
	{
		GameObject gameObject;

		// Only magicIndex 1 and 2 have a prefab.
		if (magicIndex == 1)
		{			
			gameObject = GameObject.Instantiate(this.piggyDowngradePrefab1) as GameObject;
		}
		else if (magicIndex == 2)
		{
			gameObject = GameObject.Instantiate(this.piggyDowngradePrefab2) as GameObject;
		}
		else
		{
			// Any other index returns before anything is created, so no effect is spawned and no
			// sound plays.
			return;
		}

		gameObject.transform.parent = this._gamePanel.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	/// <summary>
	/// Routes a hit on one cell to every per-target handler in turn, each of which acts on whatever
	/// occupies that cell. Only some handlers also receive cubeType.
	/// </summary>
	private void CheckDestroyTypeWall(int xCo, int yCo, int cubeType)
	{
		// The lower row bound is _currentWindowStartRow, not 0. Hits on rows below the current
		// window are ignored.
		if (xCo < this._currentWindowStartRow || xCo >= this.row)
		{
			return;
		}
		if (yCo < 0 || yCo >= this.colum)
		{
			return;
		}
		DestroyEnemyWithTarget(xCo, yCo);
		DestroyBallWithTarget(xCo, yCo);
		DestroyBugWithTarget(xCo, yCo);
		GrowFlowerWithTarget(xCo, yCo);
		GrowUFOWithTarget(xCo, yCo);
		GrowWasherWithTarget(xCo, yCo);
		GrowEggyWithTarget(xCo, yCo);
		GrowBallSpotWithTarget(xCo, yCo);
		GrowEggyPotWithTarget(xCo, yCo);
		GrowBowlingWithTarget(xCo, yCo);
		GrowBearWithTarget(xCo, yCo);
		GrowPanWithTarget(xCo, yCo, cubeType);
		GrowPumpkinWithTarget(xCo, yCo);
		IncreaseFruitsOutputWithTarget(xCo, yCo);
		GrowHoneyPotWithTarget(xCo, yCo);
		DestroyMushroomWithTarget(xCo, yCo);
		DestroyFoamWithTarget(xCo, yCo, cubeType);
		DestroyCandyBoxWithTarget(xCo, yCo, cubeType);
		DestroyCandyPotWithTarget(xCo, yCo, cubeType);
		GrowHatWithTarget(xCo, yCo, cubeType);
		GrowWindmillWithTarget(xCo, yCo, cubeType);
		DestroyCloudKeyWithTarget(xCo, yCo);
		DestroyCloudCube6WithTarget(xCo, yCo);
		DestroyCloudWallWithTarget(xCo, yCo);
		DestroyMuskWithTarget(xCo, yCo);
	}

	private void UpdateCubeObject(int xCo, int yCo)
	{
	}

	/// <summary>
	/// The cell is cleared only if it still holds this same cube. A late notice from a cube that
	/// has already been replaced then leaves the new occupant in place.
	/// </summary>
	public void NotifyFalling(int xCo, int yCo, GameObject cube)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return;
		}
		if (yCo < 0 || yCo >= this.colum)
		{
			return;
		}
		if (cube.Equals(this._cubeData[xCo, yCo]))
		{
			this._cubeData[xCo, yCo] = null;
		}
	}

	/// <summary>
	/// Expects in-range coordinates. It marks the cell in _data as -1 and leaves the other grids
	/// untouched.
	/// </summary>
	public void NotifyDestroying(int xCo, int yCo, GameObject cube)
	{
		this._data[xCo, yCo] = -1;
	}

	private void birthOneCube(int colum)
	{
	}

	private void birthOneCubeDo(int colum)
	{
	}

	private void AddFalling(GameObject obj)
	{
		this.fallingCubes.Add(obj);
	}

	/// <summary>
	/// Removing an object that is not in the list does nothing.
	/// </summary>
	private void RemoveFalling(GameObject obj)
	{
		if (this.fallingCubes.Contains(obj))
		{
			this.fallingCubes.Remove(obj);
		}
	}

	/// <summary>
	/// A slide needs both (xCo, yCo) and the diagonal cell (xCo+1, yCo+1) to be free of walls and
	/// fixed cubes. The diagonal must also still have cubes that can reach it.
	/// </summary>
	private bool CanSlideFromRight(int xCo, int yCo)
	{
		// Excluding the last row and column keeps xCo+1 and yCo+1 inside the grid. For example,
		// with row 9, xCo 8 returns false.
		if (xCo < 0 || xCo >= this.row - 1)
		{
			return false;
		}
		if (yCo < 0 || yCo >= this.colum - 1)
		{
			return false;
		}
		if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo) || this.IsCubeFixed(xCo, yCo))
		{
			return false;
		}
		if (StageManager.GetInstance().BackgroundBlockWall(xCo + 1, yCo + 1) || this.IsCubeFixed(xCo + 1, yCo + 1))
		{
			return false;
		}
		if (this.DoNotHaveCubesAbove(xCo + 1, yCo + 1))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// This mirrors CanSlideFromRight using the diagonal (xCo+1, yCo-1).
	/// </summary>
	private bool CanSlideFromLeft(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row - 1)
		{
			return false;
		}
		// Starting at column 1 keeps yCo-1 from going negative.
		if (yCo < 1 || yCo >= this.colum)
		{
			return false;
		}
		if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo) || this.IsCubeFixed(xCo, yCo))
		{
			return false;
		}
		if (StageManager.GetInstance().BackgroundBlockWall(xCo + 1, yCo - 1) || this.IsCubeFixed(xCo + 1, yCo - 1))
		{
			return false;
		}
		if (this.DoNotHaveCubesAbove(xCo + 1, yCo - 1))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns true only when nothing can still arrive at the cell. Arrivals can come from above
	/// (larger x), from a remapped cell given by StageManager, or from a diagonal slide.
	/// Out-of-range cells return false.
	/// </summary>
	private bool DoNotHaveCubesAbove(int xCo, int yCo)
	{
		int xCo2;
		int yCo2;
		bool flag = false;
		if (flag)
		{
			Debug.Log("DoNotHaveCubesAbove   enter [" + xCo + "," + yCo + "]");
		}
		if (xCo < 0 || xCo >= this.row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= this.colum)
		{
			return false;
		}
		// StageManager may map the cell above to another cell (xCo2, yCo2). If that cell holds a
		// fallable cube, something can still come in.
		if (StageManager.GetInstance().BackgroundFrameVolumOut(xCo + 1, yCo, out xCo2, out yCo2) && this.IsFallableCube(xCo2, yCo2))
		{
			return false;
		}
		// A wall or fixed cube at the cell itself gives false, not true.
		if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo) || this.IsCubeFixed(xCo, yCo))
		{
			if (flag)
			{
				Debug.Log("DoNotHaveCubesAbove  FALSE  wall block");
			}
			return false;
		}
		// A cube already at the cell also gives false.
		if (this.HaveCubeWithTargetExChained(xCo, yCo))
		{
			if (flag)
			{
				Debug.Log("DoNotHaveCubesAbove  FALSE  HaveCubeWithTarget");
			}
			return false;
		}
		// Scans upward one row at a time. The first wall or fixed cube ends the search with true,
		// because nothing above it can pass.
		for (int i = xCo + 1; i < this.row; i++)
		{
			if (this.HaveCubeWithTargetExChained(i, yCo))
			{
				if (flag)
				{
					Debug.Log("DoNotHaveCubesAbove  HaveCubeWithTarget [" + i + "," + yCo + "]");
				}
				return false;
			}
			if (StageManager.GetInstance().BackgroundFrameVolumOut(i + 1, yCo, out xCo2, out yCo2) && this.IsFallableCube(xCo2, yCo2))
			{
				return false;
			}
			if (StageManager.GetInstance().BackgroundBlockWall(i, yCo) || this.IsCubeFixed(i, yCo))
			{
				return true;
			}
			// This calls back into CanSlideFromLeft/Right, which call DoNotHaveCubesAbove on row
			// i+1. Recursion stops because x grows at each level and the slide checks reject the
			// top row.
			if (this.CanSlideFromLeft(i, yCo) || this.CanSlideFromRight(i, yCo))
			{
				if (flag)
				{
					Debug.Log("DoNotHaveCubesAbove  FALSE  CanSlideFromLeft or right");
				}
				return false;
			}
		}
		// Reaching the top row with no cube, remap source or slide means nothing can arrive.
		return true;
	}

	public void NotifyDestroyCubes(int xCo, int yCo, GameObject cube)
	{
		bool flag = false;
		if (xCo == 0 && yCo == 1)
		{
			flag = false;
		}
		if (xCo == 0 && yCo == 6)
		{
			flag = false;
		}
		if (flag)
		{
			Debug.Log(string.Concat(new object[]
			{
				"NotifyDestroyCubes  [",
				xCo,
				",",
				yCo,
				"]   enter  cubesTypeReflection[xCo,yCo]=",
				this.cubesTypeReflection[xCo, yCo]
			}));
		}
		// The reflection entry is cleared only when a cube is recorded there and it is this same
		// object. A cube that has already moved away cannot erase the cell's new occupant.
		if (this.cubesTypeReflection[xCo, yCo] > 0 && cube.Equals(this.cubesScriptReflection[xCo, yCo].gameObject))
		{
			if (flag)
			{
				Debug.Log(string.Concat(new object[]
				{
					"NotifyDestroyCubes  [",
					xCo,
					",",
					yCo,
					"] set to null"
				}));
			}
			this.cubesTypeReflection[xCo, yCo] = 0;
			this.cubesScriptReflection[xCo, yCo] = null;
		}
		if (flag)
		{
			Debug.Log(string.Concat(new object[]
			{
				"NotifyDestroyCubes  [",
				xCo,
				",",
				yCo,
				"]   leave  cubesTypeReflection[xCo,yCo]=",
				this.cubesTypeReflection[xCo, yCo]
			}));
		}
	}

	/// <summary>
	/// Overwrites whatever was recorded for the cell with the new cube's type and GameCube
	/// component.
	/// </summary>
	public void NotifyCubeBirth(GameObject cube, int cubeType, int xCo, int yCo)
	{
		bool flag = false;
		if (flag)
		{
			Debug.Log(string.Concat(new object[]
			{
				"NotifyCubeBirth  [",
				xCo,
				",",
				yCo,
				"] set to cube  row=",
				this.row
			}));
		}
		this.cubesTypeReflection[xCo, yCo] = cubeType;
		this.cubesScriptReflection[xCo, yCo] = (cube.GetComponent(typeof(GameCube)) as GameCube);
	}

	public void NotifyMoveCubes(int lastX, int lastY, GameObject cube, int cubeType, int xCo, int yCo)
	{
		bool flag = false;
		if (xCo == 0 && yCo == 1)
		{
			flag = false;
		}
		if (xCo == 0 && yCo == 6)
		{
			flag = false;
		}
		// A negative lastX or lastY skips clearing the old cell, so a cube with no previous cell
		// is only written at its new position. The old entry is cleared only if it still refers to
		// this cube.
		if (lastX >= 0 && lastY >= 0 && this.cubesTypeReflection[lastX, lastY] > 0 && cube.Equals(this.cubesScriptReflection[lastX, lastY].gameObject))
		{
			if (flag)
			{
				Debug.Log(string.Concat(new object[]
				{
					"NotifyMoveCubes  [",
					lastX,
					",",
					lastY,
					"] set to null"
				}));
			}
			this.cubesTypeReflection[lastX, lastY] = 0;
			this.cubesScriptReflection[lastX, lastY] = null;
		}
		if (flag)
		{
			Debug.Log(string.Concat(new object[]
			{
				"NotifyMoveCubes  [",
				xCo,
				",",
				yCo,
				"] set to cube"
			}));
		}
		// When the old and new cells are the same, the clear above runs first and this write
		// restores the entry.
		this.cubesTypeReflection[xCo, yCo] = cubeType;
		this.cubesScriptReflection[xCo, yCo] = (cube.GetComponent(typeof(GameCube)) as GameCube);
		if (flag)
		{
			Debug.Log(string.Concat(new object[]
			{
				"NotifyMoveCubes  leave  [",
				xCo,
				",",
				yCo,
				"]  cubesTypeReflection[xCo,yCo]=",
				this.cubesTypeReflection[xCo, yCo]
			}));
		}
	}

	/// <summary>
	/// Only the recorded type changes; the stored GameCube stays as it was.
	/// </summary>
	public void NotifyCubeTypeChange(int xCo, int yCo, GameObject cube, int cubeType)
	{
		bool flag = false;
		if (xCo == 0 && yCo == 1)
		{
			flag = false;
		}
		if (xCo == 0 && yCo == 6)
		{
			flag = false;
		}
		if (flag)
		{
			Debug.Log(string.Concat(new object[]
			{
				"NotifyCubeTypeChange  [",
				xCo,
				",",
				yCo,
				"] set to cube"
			}));
		}
		this.cubesTypeReflection[xCo, yCo] = cubeType;
	}

	/// <summary>
	/// Reads the GameObject grid _cubeData, not cubesScriptReflection. It returns null for
	/// out-of-range or empty cells.
	/// </summary>
	public GameCube GetCubeScriptWithTarget(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return null;
		}
		if (yCo < 0 || yCo >= this.colum)
		{
			return null;
		}
		if (this._cubeData[xCo, yCo] == null)
		{
			return null;
		}
		GameCube gameCube = this._cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		return gameCube;
	}

	public GameCube ResetRotateCubeScriptWithTarget(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return null;
		}
		if (yCo < 0 || yCo >= this.colum)
		{
			return null;
		}
		if (this._cubeData[xCo, yCo] == null)
		{
			return null;
		}
		GameCube gameCube = this._cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		return gameCube;
	}

	/// <summary>
	/// True only for an in-range cell holding a cube that is neither moving, destroying nor fixed.
	/// </summary>
	private bool CubeValid(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= this.colum)
		{
			return false;
		}
		if (this._cubeData[xCo, yCo] == null)
		{
			return false;
		}
		GameCube gameCube = this._cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		if (gameCube.IsMoving() || gameCube.IsDestroying())
		{
			return false;
		}
		if (gameCube.IsFixedCube())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Uses the reflection grids and the same windowed row range as CheckDestroyTypeWall.
	/// </summary>
	private bool IsDiamondCube(int xCo, int yCo)
	{
		if (xCo < this._currentWindowStartRow || xCo >= this.row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= this.colum)
		{
			return false;
		}
		if (this.cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;
		}
		GameCube gameCube = this.cubesScriptReflection[xCo, yCo];
		// The recorded cube must report this exact cell as its own. An entry whose cube sits at
		// other coordinates does not count.
		if (gameCube.GetCOX() != xCo || gameCube.GetCOY() != yCo)
		{
			return false;
		}
		if (gameCube.IsMoving())
		{
			return false;
		}
		// Only cube type 64 qualifies.
		if (gameCube.GetCubeType() == 64)
		{
			return true;
		}
		return false;
	}
}
