/*
 * Finds the obstacle cube at a targeted board cell and asks it to destroy itself, and spawns the
 * effects and sounds shown when obstacles downgrade or break. Most target methods find the cube in
 * one of two ways, chosen by _userCubesReflection. When it is false they scan allCubes for a cube
 * whose previous X and Y equal the cell. When it is true they bounds-check the cell against row
 * and colum, then read it straight from the cubesTypeReflection and cubesScriptReflection grids.
 * Each effect method instantiates a prefab under _gamePanel at the given world position with z
 * lowered by SPEED_FACTOR_ACC, and two counters track gather bullets in flight.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// A pan covers more than one cell. Its top, right and top-right cells hold cubes that send the
	/// hit on to the pan's own cell by recursing with x lowered by one, y lowered by one, or both.
	/// Example: a hit on the top-right part at (5,3) recurses to (4,2). If the cube there is a pan
	/// whose type matches cubeType, it is destroyed with true passed to DestroyMeByPower. Each step
	/// lowers a coordinate, which bounds the recursion.
	/// </summary>
	public void GrowPanWithTarget (int xCo, int yCo, int cubeType)
	{
		GameCube gameCube;

		if (!_userCubesReflection) {
			foreach (GameObject aCube in allCubes) {
			gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
			// In scan mode, a cube at the cell that matches none of the branches, including a pan
			// of another type, does not end the loop. Later cubes with the same previous
			// coordinates are still checked.
			if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
				if (gameCube.IsPanTopCube ()) {
					GrowPanWithTarget (xCo - 1, yCo, cubeType);
					return;
				} else if (gameCube.IsPanRightCube ()) {
					GrowPanWithTarget (xCo, yCo - 1, cubeType);
					return;
				} else if (gameCube.IsPanTopRightCube ()) {
					GrowPanWithTarget (xCo - 1, yCo - 1, cubeType);
					return;
				} else if (gameCube.IsPanCube () && gameCube.IsPanOfCubeType (cubeType)) {
					gameCube.DestroyMeByPower (true);
					return;
				}
			}
		  }
		} else {
		  // Grid mode rejects out-of-range cells before indexing, so a redirect that steps below
		  // row or column 0 ends here instead of throwing.
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			// A cell is used only if its type entry is positive and a script is stored for it.
			// Once such a cube is found, every branch below returns.
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				gameCube = cubesScriptReflection[xCo, yCo];

				if (gameCube.IsPanTopCube ()) {
					GrowPanWithTarget (xCo - 1, yCo, cubeType);
					return;
				} else if (gameCube.IsPanRightCube ()) {
					GrowPanWithTarget (xCo, yCo - 1, cubeType);
					return;
				} else if (gameCube.IsPanTopRightCube ()) {
					GrowPanWithTarget (xCo - 1, yCo - 1, cubeType);
					return;
				} else if (gameCube.IsPanCube ()) {
					// A pan of another type is left intact, but the search still ends, because a
					// grid cell has only one candidate.
					if (gameCube.IsPanOfCubeType (cubeType)) {
						gameCube.DestroyMeByPower (true);
					}
					return;
				}
		  }
		}
	}
	
	/// <summary>
	/// Destroys the cube at the cell when IsBowlingCubeAll holds, passing true to DestroyMeByPower
	/// as the pan does. Unlike the pan, the cell is used as given, with no redirect from
	/// neighbouring parts.
	/// </summary>
	public void GrowBowlingWithTarget (int xCo, int yCo)
	{
		if (!_userCubesReflection) {
			GameCube gameCube;
			foreach (GameObject aCube in allCubes) {
				gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
				// Only the first matching cube is destroyed. A cube at the cell that is not a
				// bowling cube is skipped, and scanning goes on.
				if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
					if (gameCube.IsBowlingCubeAll ()) {
						gameCube.DestroyMeByPower (true);
						return;
					}
				}
			}
		} else {
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			// In grid mode the cell's single cube is the only candidate, so the method returns
			// after it whether or not it matched.
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				GameCube gameCube = cubesScriptReflection[xCo, yCo];
				if (gameCube.IsBowlingCubeAll ()) {
					gameCube.DestroyMeByPower (true);
				}
				return;
		  }
		}
	}

	/// <summary>
	/// Same two-mode lookup as the bowling version, but it tests IsBearCubeAll, and it also passes
	/// true to DestroyMeByPower.
	/// </summary>
	public void GrowBearWithTarget (int xCo, int yCo)
	{
		if (!_userCubesReflection) {
			GameCube gameCube;
			foreach (GameObject aCube in allCubes) {
				gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
					if (gameCube.IsBearCubeAll ()) {
						gameCube.DestroyMeByPower (true);
						return;
					}
				}
			}
		} else {
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				GameCube gameCube = cubesScriptReflection[xCo, yCo];
				if (gameCube.IsBearCubeAll ()) {
					gameCube.DestroyMeByPower (true);
				}
				return;
		  }
		}
	}
	
	/// <summary>
	/// Same lookup pattern, matching on IsFlowerCube. From here on, the target methods pass false
	/// to DestroyMeByPower.
	/// </summary>
	private void GrowFlowerWithTarget (int xCo, int yCo)
	{
		if (!_userCubesReflection) {
			GameCube gameCube;
			foreach (GameObject aCube in allCubes) {
				gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
					if (gameCube.IsFlowerCube ()) {
						gameCube.DestroyMeByPower (false);
						return;
					}
				}
			}
		} else {
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				GameCube gameCube = cubesScriptReflection[xCo, yCo];
				if (gameCube.IsFlowerCube ()) {
					gameCube.DestroyMeByPower (false);
				}
				return;
		  }
		}
	}
	
	/// <summary>
	/// Has no grid branch. It always scans allCubes by previous coordinates, whatever
	/// _userCubesReflection holds, so it needs no bounds check. A cell with no UFO cube does
	/// nothing.
	/// </summary>
	private void GrowUFOWithTarget (int xCo, int yCo)
	{
		GameCube gameCube;
		foreach (GameObject aCube in allCubes) {
			gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
			if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
				if (gameCube.IsUFOCube ()) {
					gameCube.DestroyMeByPower (false);
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Destroys a bug cube at the cell. In grid mode the last block ends the method, so no explicit
	/// return is needed after it.
	/// </summary>
	private void DestroyBugWithTarget (int xCo, int yCo)
	{
		if (!_userCubesReflection) {
			GameCube gameCube;
			foreach (GameObject aCube in allCubes) {
				gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
					if (gameCube.IsBugCube ()) {
						gameCube.DestroyMeByPower (false);
						return;
					}
				}
			}
		} else {
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				GameCube gameCube = cubesScriptReflection[xCo, yCo];
				if (gameCube.IsBugCube ()) {
					gameCube.DestroyMeByPower (false);
				}
		  }
		}
	}
	
	/// <summary>
	/// Acts only on a diamond cube that is also chained. An unchained diamond at the cell is left
	/// alone.
	/// </summary>
	private void DestroyCloudKeyWithTarget (int xCo, int yCo)
	{
		if (!_userCubesReflection) {
			GameCube gameCube;
			foreach (GameObject aCube in allCubes) {
				gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
					if (gameCube.IsDiamondCube () && gameCube.IsChained ()) {
						gameCube.DestroyMeByPower (false);
						return;
					}
				}
			}
		} else {
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				GameCube gameCube = cubesScriptReflection[xCo, yCo];
				if (gameCube.IsDiamondCube () && gameCube.IsChained ()) {
					gameCube.DestroyMeByPower (false);
				}
		  }
		}
	}
	
	/// <summary>
	/// Both conditions must hold: the cube's type is exactly 6 and IsCloudChained is true. A type-6
	/// cube without the cloud chain is skipped.
	/// </summary>
	private void DestroyCloudCube6WithTarget (int xCo, int yCo)
	{
		if (!_userCubesReflection) {
			GameCube gameCube;
			foreach (GameObject aCube in allCubes) {
				gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
					if (gameCube.GetCubeType () == 6 && gameCube.IsCloudChained ()) {
						gameCube.DestroyMeByPower (false);
						return;
					}
				}
			}
		} else {
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				GameCube gameCube = cubesScriptReflection[xCo, yCo];
				if (gameCube.GetCubeType () == 6 && gameCube.IsCloudChained ()) {
					gameCube.DestroyMeByPower (false);
		    }
		    return;
		  }
		}
	}
	
	/// <summary>
	/// Acts on any cube at the cell for which IsMusked holds, whatever kind of cube it is.
	/// </summary>
	private void DestroyMuskWithTarget (int xCo, int yCo)
	{
		if (!_userCubesReflection) {
			GameCube gameCube;
			foreach (GameObject aCube in allCubes) {
				gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
					if (gameCube.IsMusked ()) {
						gameCube.DestroyMeByPower (false);
						return;
					}
				}
			}
		} else {
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				GameCube gameCube = cubesScriptReflection[xCo, yCo];
				if (gameCube.IsMusked ()) {
					gameCube.DestroyMeByPower (false);
				}
				return;
		  }
		}
	}
	
	/// <summary>
	/// Scan-only like the UFO version, so it ignores _userCubesReflection and does no bounds check.
	/// </summary>
	private void DestroyMushroomWithTarget (int xCo, int yCo)
	{
		GameCube gameCube;
		foreach (GameObject aCube in allCubes) {
			gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
			if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
				if (gameCube.IsMushroomCube ()) {
					gameCube.DestroyMeByPower (false);
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Requires both a candy pot and IsCandyPotOfCubeType accepting cubeType, so a hit of the wrong
	/// type leaves the pot untouched.
	/// </summary>
	private void DestroyCandyPotWithTarget (int xCo, int yCo, int cubeType)
	{
		if (!_userCubesReflection) {
			GameCube gameCube;
			foreach (GameObject aCube in allCubes) {
				gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
					if (gameCube.IsCandyPotCube () && gameCube.IsCandyPotOfCubeType (cubeType)) {
						gameCube.DestroyMeByPower (false);
						return;
					}
				}
			}
		} else {
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				GameCube gameCube = cubesScriptReflection[xCo, yCo];
				if (gameCube.IsCandyPotCube () && gameCube.IsCandyPotOfCubeType (cubeType)) {
					gameCube.DestroyMeByPower (false);
				}
				return;
		  }
		}
	}
	
	/// <summary>
	/// Like the candy pot version: the hat must accept cubeType through IsHatOfCubeType before it
	/// is destroyed.
	/// </summary>
	private void GrowHatWithTarget (int xCo, int yCo, int cubeType)
	{
		if (!_userCubesReflection) {
			GameCube gameCube;
			foreach (GameObject aCube in allCubes) {
				gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
					if (gameCube.IsHatCube () && gameCube.IsHatOfCubeType (cubeType)) {
						gameCube.DestroyMeByPower (false);
						return;
					}
				}
			}
		} else {
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				GameCube gameCube = cubesScriptReflection[xCo, yCo];
				if (gameCube.IsHatCube () && gameCube.IsHatOfCubeType (cubeType)) {
					gameCube.DestroyMeByPower (false);
		    }
		    return;
		  }
		}
	}
	
	/// <summary>
	/// Unlike the others, it hands cubeType to DestroyMeWindmill instead of calling
	/// DestroyMeByPower, so the windmill cube itself decides how the type affects it.
	/// </summary>
	private void GrowWindmillWithTarget (int xCo, int yCo, int cubeType)
	{
		if (!_userCubesReflection) {
			GameCube gameCube;
			foreach (GameObject aCube in allCubes) {
				gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
					if (gameCube.IsWindmillCube ()) {
						gameCube.DestroyMeWindmill (cubeType);
						return;
					}
				}
			}
		} else {
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				GameCube gameCube = cubesScriptReflection[xCo, yCo];
				if (gameCube.IsWindmillCube ()) {
					gameCube.DestroyMeWindmill (cubeType);
				}
				return;
		  }
		}
	}
	
	/// <summary>
	/// Destroys any candy box cube at the cell. No type test is applied.
	/// </summary>
	private void DestroyCandyBoxWithTarget (int xCo, int yCo, int cubeType)
	{
		if (!_userCubesReflection) {
			GameCube gameCube;
			foreach (GameObject aCube in allCubes) {
				gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
					if (gameCube.IsCandyBoxCube ()) {
						gameCube.DestroyMeByPower (false);
						return;
					}
				}
			}
		} else {
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				GameCube gameCube = cubesScriptReflection[xCo, yCo];
				if (gameCube.IsCandyBoxCube ()) {
					gameCube.DestroyMeByPower (false);
		    }
		    return;
		  }
		}
	}
	
	/// <summary>
	/// Foam is destroyed only when IsFoamOfCubeType accepts cubeType. Foam of another type at the
	/// cell stays.
	/// </summary>
	private void DestroyFoamWithTarget (int xCo, int yCo, int cubeType)
	{
		if (!_userCubesReflection) {
			GameCube gameCube;
			foreach (GameObject aCube in allCubes) {
				gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
					if (gameCube.IsFoamCube () && gameCube.IsFoamOfCubeType (cubeType)) {
						gameCube.DestroyMeByPower (false);
						return;
					}
				}
			}
		} else {
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				GameCube gameCube = cubesScriptReflection[xCo, yCo];
				if (gameCube.IsFoamCube () && gameCube.IsFoamOfCubeType (cubeType)) {
					gameCube.DestroyMeByPower (false);
		    }
		    return;
		  }
		}
	}
	
	/// <summary>
	/// Matches IsFoamCubeFix with no type test, so any fixed foam at the cell is destroyed.
	/// </summary>
	private void DestroyFoamFixWithTarget (int xCo, int yCo, int cubeType)
	{
		if (!_userCubesReflection) {
			GameCube gameCube;
			foreach (GameObject aCube in allCubes) {
				gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
					if (gameCube.IsFoamCubeFix ()) {
						gameCube.DestroyMeByPower (false);
						return;
					}
				}
			}
		} else {
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				GameCube gameCube = cubesScriptReflection[xCo, yCo];
				if (gameCube.IsFoamCubeFix ()) {
					gameCube.DestroyMeByPower (false);
		    }
		    return;
		  }
		}
	}
	
	/// <summary>
	/// Same two-mode lookup, matching on IsSoapCube.
	/// </summary>
	private void DestroySoapWithTarget (int xCo, int yCo)
	{
		if (!_userCubesReflection) {
			GameCube gameCube;
			foreach (GameObject aCube in allCubes) {
				gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
					if (gameCube.IsSoapCube ()) {
						gameCube.DestroyMeByPower (false);
						return;
					}
				}
			}
		} else {
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				GameCube gameCube = cubesScriptReflection[xCo, yCo];
				if (gameCube.IsSoapCube ()) {
					gameCube.DestroyMeByPower (false);
		    }
		    return;
		  }
		}
	}
	
	/// <summary>
	/// Same two-mode lookup, matching on IsCloudWallCube.
	/// </summary>
	private void DestroyCloudWallWithTarget (int xCo, int yCo)
	{
		if (!_userCubesReflection) {
			GameCube gameCube;
			foreach (GameObject aCube in allCubes) {
				gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
					if (gameCube.IsCloudWallCube ()) {
						gameCube.DestroyMeByPower (false);
						return;
					}
				}
			}
		} else {
		  if (xCo < 0 || xCo >= row) {
				return;
			}
			if (yCo < 0 || yCo >= colum) {
				return;
			}
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != (null)) {
				GameCube gameCube = cubesScriptReflection[xCo, yCo];
				if (gameCube.IsCloudWallCube ()) {
					gameCube.DestroyMeByPower (false);
		    }
		    return;
		  }
		}
	}
	
	/// <summary>
	/// Scan-only. It matches on the exact cube type value 745 rather than on a predicate method.
	/// </summary>
	private void DestroyBallWithTarget (int xCo, int yCo)
	{
		GameCube gameCube;
		foreach (GameObject aCube in allCubes) {
			gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
			if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
				if (gameCube.GetCubeType () == 745) {
					gameCube.DestroyMeByPower (false);
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Scan-only. It is the only method here that skips entries whose GetComponent returns null, so
	/// allCubes objects without a GameCube component are passed over.
	/// </summary>
	private void DestroyEnemyWithTarget (int xCo, int yCo)
	{
		GameCube gameCube;
		foreach (GameObject aCube in allCubes) {
			gameCube = aCube.GetComponent (typeof(GameCube)) as GameCube;
			if (gameCube == (null)) {
				continue;
			}
			if (gameCube.GetPrevX () == xCo && gameCube.GetPrevY () == yCo) {
				if (gameCube.IsEnemyCube ()) {
					gameCube.DestroyMeByPower (false);
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Plain accessor with no clamping, so a negative value counts the same as zero in
	/// HaveGatherBulletFlying.
	/// </summary>
	public int FlyingGatherBulletNum {
		get {
			return flyingGatherBulletNum;
		}
		set {
			flyingGatherBulletNum = value;
		}
	}
	
	/// <summary>
	/// True if either counter is positive. Example: 0 bullets and 2 sprites still gives true,
	/// whereas HaveGatherBulletSpriteFlying looks only at the sprite count.
	/// </summary>
	public bool HaveGatherBulletFlying ()
	{
		return flyingGatherBulletNum > 0 || flyingGatherBulletSpriteNum > 0;
	}
	
	public bool HaveGatherBulletSpriteFlying ()
	{
		return flyingGatherBulletSpriteNum > 0;
	}
	
	public int FlyingGatherBulletSpriteNum {
		get {
			return flyingGatherBulletSpriteNum;
		}
		set {
			flyingGatherBulletSpriteNum = value;
		}
	}
	
	/// <summary>
	/// Spawns the mud downgrade effect at the cell and plays its sound.
	/// </summary>
	private void PlayMudowngradeEffect(Vector3 worldPos)
	{
		GameObject mudEffect = (GameObject)Instantiate (mudDowngradePrefab);
		// Assigning transform.parent keeps the object's world scale, which changes its localScale.
		// Resetting localScale to 1 afterwards makes the effect scale with the panel.
		mudEffect.transform.parent = _gamePanel.transform;
		mudEffect.transform.localScale = new Vector3 (1, 1, 1);
		// Every effect in this file lowers z by SPEED_FACTOR_ACC, so all of them sit at the same
		// depth offset from the position passed in.
		mudEffect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		// Shifts the effect by half a tile in x and y in the panel's local space. Example: with
		// tileWidth 80, local x rises by 40. This must come after the world position is set, or
		// that assignment would overwrite it.
		mudEffect.transform.localPosition = new Vector3 (mudEffect.transform.localPosition.x + tileWidth / 2, 
		                                                 mudEffect.transform.localPosition.y + tileHeight / 2, 
		                                                 mudEffect.transform.localPosition.z);
		MusicManager.GetInstance ().PlaySE (5, VIEW_WINDOW_MOVE_INIT_SPEED, 2);
	}
	
	/// <summary>
	/// Same placement steps and half-tile shift as the mud effect, with the border prefab and its
	/// own sound.
	/// </summary>
	private void PlayBorderDowngradeEffect(Vector3 worldPos)
	{
		GameObject foamEffect = (GameObject)Instantiate (borderDowngradePrefab);
		foamEffect.transform.parent = _gamePanel.transform;
		foamEffect.transform.localScale = new Vector3 (1, 1, 1);
		foamEffect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		foamEffect.transform.localPosition = new Vector3 (foamEffect.transform.localPosition.x + tileWidth / 2, 
		                                                 foamEffect.transform.localPosition.y + tileHeight / 2, 
		                                                 foamEffect.transform.localPosition.z);
		MusicManager.GetInstance ().PlaySE (45, VIEW_WINDOW_MOVE_INIT_SPEED, 4);
	}

	/// <summary>
	/// Same placement steps and half-tile shift as the mud effect, with the sand prefab and its own
	/// sound.
	/// </summary>
	private void PlaySandDowngradeEffect(Vector3 worldPos)
	{
		GameObject foamEffect = (GameObject)Instantiate (DestroySandEffectPrefab);
		foamEffect.transform.parent = _gamePanel.transform;
		foamEffect.transform.localScale = new Vector3 (1, 1, 1);
		foamEffect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		foamEffect.transform.localPosition = new Vector3 (foamEffect.transform.localPosition.x + tileWidth / 2, 
		                                                 foamEffect.transform.localPosition.y + tileHeight / 2, 
		                                                 foamEffect.transform.localPosition.z);

		MusicManager.GetInstance ().PlaySE (20, VIEW_WINDOW_MOVE_INIT_SPEED, 3);
	}
		
	/// <summary>
	/// Takes its prefab from the GameTopBannerView instance rather than from a field here. It plays
	/// no sound and applies no half-tile shift.
	/// </summary>
	public void PlayStarEffect (Vector3 worldPos)
	{
		GameObject starEffect = (GameObject)Instantiate (GameTopBannerView.GetInstance ().gatherStarPrefab);
		starEffect.transform.parent = (_gamePanel).transform;
		starEffect.transform.localScale = new Vector3 (1, 1, 1);
		starEffect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
	}
	
	/// <summary>
	/// Always spawns the generic break effect first. For potType 1 to 6 it then spawns a second,
	/// type-specific cover effect at the same spot. Any other potType gets only the generic one,
	/// and the sound plays in every case.
	/// </summary>
	public void PlayCandyPotBreakEffect(Vector3 worldPos, int potType)
	{
		GameObject effect = (GameObject)Instantiate (candyPotBreakPrefab);;
		effect.transform.parent = (_gamePanel).transform;
		effect.transform.localScale = new Vector3 (1, 1, 1);
		effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		
		switch (potType)
		{
		case 1:
			effect = (GameObject)Instantiate (candyPotCoverBreakPrefab1);;
			effect.transform.parent = (_gamePanel).transform;
			effect.transform.localScale = new Vector3 (1, 1, 1);
			effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 2:
			effect = (GameObject)Instantiate (candyPotCoverBreakPrefab2);;
			effect.transform.parent = (_gamePanel).transform;
			effect.transform.localScale = new Vector3 (1, 1, 1);
			effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 3:
			effect = (GameObject)Instantiate (candyPotCoverBreakPrefab3);;
			effect.transform.parent = (_gamePanel).transform;
			effect.transform.localScale = new Vector3 (1, 1, 1);
			effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 4:
			effect = (GameObject)Instantiate (candyPotCoverBreakPrefab4);;
			effect.transform.parent = (_gamePanel).transform;
			effect.transform.localScale = new Vector3 (1, 1, 1);
			effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 5:
			effect = (GameObject)Instantiate (candyPotCoverBreakPrefab5);;
			effect.transform.parent = (_gamePanel).transform;
			effect.transform.localScale = new Vector3 (1, 1, 1);
			effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 6:
			effect = (GameObject)Instantiate (candyPotCoverBreakPrefab6);;
			effect.transform.parent = (_gamePanel).transform;
			effect.transform.localScale = new Vector3 (1, 1, 1);
			effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		}
		MusicManager.GetInstance ().PlaySE (52, VIEW_WINDOW_MOVE_INIT_SPEED, 4);
	}
	
	public void PlayFlowerDowngradeEffect (Vector3 worldPos)
	{
	}
    /// <summary>
    /// Spawns the spread-ice break effect at the given position with no sound.
    /// </summary>
    public void PlaySpreadIceBreakEffect(Vector3 worldPos)
    {
        GameObject iceEffect = (GameObject)Instantiate(spreadIceBreakPrefab);
        iceEffect.transform.parent = (_gamePanel).transform;
        iceEffect.transform.localScale = new Vector3(1, 1, 1);
        iceEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
    }
	/// <summary>
	/// Spawns the foam downgrade effect with no sound and no half-tile shift.
	/// </summary>
	public void PlayFoamDowngradeEffect (Vector3 worldPos)
	{
		GameObject foamEffect = (GameObject)Instantiate (downgradeFoamPrefab);
		foamEffect.transform.parent = (_gamePanel).transform;
		foamEffect.transform.localScale = new Vector3 (1, 1, 1);
		foamEffect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
	}
	
	/// <summary>
	/// Spawns the UFO destroy effect. Placement is the same as the other effects without a tile
	/// shift.
	/// </summary>
	public void PlayUFODestroyEffect (Vector3 worldPos)
	{
		GameObject effect = (GameObject)Instantiate (destroyUFOPrefab);
		effect.transform.parent = (_gamePanel).transform;
		effect.transform.localScale = new Vector3 (1, 1, 1);
		effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
	}
	
	/// <summary>
	/// Spawns the ball destroy effect with the shared placement steps.
	/// </summary>
	public void PlayBallDestroyEffect (Vector3 worldPos)
	{
		GameObject effect = (GameObject)Instantiate (destroyBallPrefab);
		effect.transform.parent = (_gamePanel).transform;
		effect.transform.localScale = new Vector3 (1, 1, 1);
		effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
	}
	
	/// <summary>
	/// Uses the same downgradeFoamPrefab as PlayFoamDowngradeEffect, so the two calls look the
	/// same.
	/// </summary>
	public void PlayFoamFixDowngradeEffect (Vector3 worldPos)
	{
		GameObject effect = (GameObject)Instantiate (downgradeFoamPrefab);
		effect.transform.parent = (_gamePanel).transform;
		effect.transform.localScale = new Vector3 (1, 1, 1);
		effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
	}
	
	/// <summary>
	/// cubeType 0 picks the normal foam effect and 1 to 6 pick their own prefabs. Any other value
	/// spawns nothing, and no sound is played in any case.
	/// </summary>
	public void PlayFoamDestroyEffect (Vector3 worldPos, int cubeType)
	{
		switch(cubeType)
		{
		case 0:
			// effect is declared in the case 0 section, but the whole switch block is one scope in
			// C#. Later cases therefore assign it without redeclaring it, and each one must assign
			// before use because it is unassigned when entered.
			GameObject effect = (GameObject)Instantiate (destroyFoamEffectNormalPrefab);
			effect.transform.parent = (_gamePanel).transform;
			effect.transform.localScale = new Vector3 (1, 1, 1);
			effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 1:
		effect = (GameObject)Instantiate (destroyFoamEffect1Prefab);
		effect.transform.parent = (_gamePanel).transform;
		effect.transform.localScale = new Vector3 (1, 1, 1);
		effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		break;
		case 2:
		effect = (GameObject)Instantiate (destroyFoamEffect2Prefab);
		effect.transform.parent = (_gamePanel).transform;
		effect.transform.localScale = new Vector3 (1, 1, 1);
		effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		break;
		case 3:
		effect = (GameObject)Instantiate (destroyFoamEffect3Prefab);
		effect.transform.parent = (_gamePanel).transform;
		effect.transform.localScale = new Vector3 (1, 1, 1);
		effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		break;
		case 4:
		effect = (GameObject)Instantiate (destroyFoamEffect4Prefab);
		effect.transform.parent = (_gamePanel).transform;
		effect.transform.localScale = new Vector3 (1, 1, 1);
		effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		break;
		case 5:
		effect = (GameObject)Instantiate (destroyFoamEffect5Prefab);
		effect.transform.parent = (_gamePanel).transform;
		effect.transform.localScale = new Vector3 (1, 1, 1);
		effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		break;
		case 6:
		effect = (GameObject)Instantiate (destroyFoamEffect6Prefab);
		effect.transform.parent = (_gamePanel).transform;
		effect.transform.localScale = new Vector3 (1, 1, 1);
		effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		break;
		}
	}
	
	/// <summary>
	/// Spawns the fixed-foam destroy effect with the shared placement steps and no sound.
	/// </summary>
	public void PlayFoamFixDestroyEffect (Vector3 worldPos)
	{
		GameObject effect = (GameObject)Instantiate (destroyFoamFixPrefab);
		effect.transform.parent = (_gamePanel).transform;
		effect.transform.localScale = new Vector3 (1, 1, 1);
		effect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
	}
}
