/*
 * Builds and updates the board's visual layer: per-cell background tiles with shadows and border
 * strips, mud backgrounds, frame colour overlays and a ring of victory particles around the screen
 * edge. It also runs a recursive flood fill that tags connected same-type cubes with a target
 * cube. All of these methods share the grid size (row, colum) and the cell arrays _cubeData,
 * _data, _backgroundBlockObjs and _backgroundFrameColor. The tile and border objects go under
 * _backgroundTilePanel, which DestroyGameTileBackground clears along with _powerPanel. Victory
 * particles are found again by the name "vParticle", so ShowVictoryParticle and
 * HideVictoryParticle depend on each other through that name.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Flood fill that counts orthogonally connected cubes of the given type, starting at (xCo,
	/// yCo), and stamps each one with target. A cell adds 0 when it is outside the visible window
	/// or columns, empty, a power cube, masked, of another type, or already stamped. Example: three
	/// type-2 cubes in a row, started from the middle, give 1 + 1 + 1 = 3, because the side cells'
	/// calls back into the middle return 0.
	/// </summary>
	private int CheckPowerTips(int xCo, int yCo, int type, GameCube target)
	{
		int num = 0;
		// Only rows in [_currentWindowStartRow, _currentWindowStartRow + CURRENT_WINDOW_HEIGHT)
		// count. For example, with a start of 4 and a height of 9, rows 4 to 12 are accepted.
		if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT)
		{
			return num;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return num;
		}
		if (_cubeData[xCo, yCo] == null)
		{
			return num;
		}
		GameCube gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		if (gameCube.IsPowerCube())
		{
			return num;
		}
		if (gameCube.IsMusked())
		{
			return num;
		}
		if (_data[xCo, yCo] != type)
		{
			return num;
		}
		// A stamped cube is never counted again, so a fresh count only reaches cubes whose
		// PowerTipsTargetCube is still null.
		if (gameCube.PowerTipsTargetCube != null)
		{
			return num;
		}
		num++;
		// The stamp must be set before recursing. Without it, two neighbours would call each other
		// without end.
		gameCube.PowerTipsTargetCube = target;
		// The recursion depth grows with the size of the connected region, up to one frame per
		// matching cell.
		num += CheckPowerTips(xCo - 1, yCo, type, target);
		num += CheckPowerTips(xCo + 1, yCo, type, target);
		num += CheckPowerTips(xCo, yCo - 1, type, target);
		num += CheckPowerTips(xCo, yCo + 1, type, target);
		return num;
	}

	/// <summary>
	/// For each cell, the "blank, no cube" mud checks form an else-if chain, so at most one of them
	/// applies and the lowest-numbered match wins. The four frame mud checks that follow are
	/// independent, so one cell can receive several Set calls, and they run in order 1 to 4.
	/// </summary>
	private void GamePostInit()
	{
		for (int i = 0; i < row; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (StageManager.GetInstance().BackgroundBlankNoCubeMud1(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud1(i, j);
				}
				else if (StageManager.GetInstance().BackgroundBlankNoCubeMud2(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud2(i, j);
				}
				else if (StageManager.GetInstance().BackgroundBlankNoCubeMud3(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud3(i, j);
				}
				else if (StageManager.GetInstance().BackgroundBlankNoCubeMud4(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud4(i, j);
				}
				if (StageManager.GetInstance().BackgroundFrameMud1(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud1(i, j);
				}
				if (StageManager.GetInstance().BackgroundFrameMud2(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud2(i, j);
				}
				if (StageManager.GetInstance().BackgroundFrameMud3(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud3(i, j);
				}
				if (StageManager.GetInstance().BackgroundFrameMud4(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud4(i, j);
				}
			}
		}
	}

	/// <summary>
	/// Returns true when at least one straight line from the cell to a grid edge (up, down, left or
	/// right) holds only single-wall cells. An empty line also counts, so any cell on the outer
	/// edge returns true. For example, xCo = 0 makes the first loop run zero times, flag stays
	/// false and the method returns true. Coordinates outside the grid return false.
	/// </summary>
	private bool IsWallOnBorder(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		bool flag = false;
		for (int i = 0; i < xCo; i++)
		{
			if (!StageManager.GetInstance().BackgroundWallSingle(i, yCo))
			{
				flag = true;
			}
		}
		if (!flag)
		{
			return true;
		}
		// flag is reset before each direction so that one direction's result does not carry into
		// the next.
		flag = false;
		for (int j = xCo + 1; j < row; j++)
		{
			if (!StageManager.GetInstance().BackgroundWallSingle(j, yCo))
			{
				flag = true;
			}
		}
		if (!flag)
		{
			return true;
		}
		flag = false;
		for (int k = 0; k < yCo; k++)
		{
			if (!StageManager.GetInstance().BackgroundWallSingle(xCo, k))
			{
				flag = true;
			}
		}
		if (!flag)
		{
			return true;
		}
		flag = false;
		for (int l = yCo + 1; l < colum; l++)
		{
			if (!StageManager.GetInstance().BackgroundWallSingle(xCo, l))
			{
				flag = true;
			}
		}
		if (!flag)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Treats off-grid cells, single walls and sun cells alike as "not playfield". The border code
	/// relies on this to decide where edges and corners go.
	/// </summary>
	private bool NotValidCube(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return true;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return true;
		}
		if (StageManager.GetInstance().BackgroundWallSingle(xCo, yCo) || StageManager.GetInstance().BackgroundSun(xCo, yCo))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Children named "backgroundNot" are kept and every other child is destroyed. Unity defers
	/// Object.Destroy to the end of the frame, so the child indices stay stable while the loop
	/// runs.
	/// </summary>
	private void DestroyGameTileBackground()
	{
		int childCount = _backgroundTilePanel.transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			if (!_backgroundTilePanel.transform.GetChild(i).name.Equals("backgroundNot"))
			{
				Object.Destroy(_backgroundTilePanel.transform.GetChild(i).gameObject);
			}
		}
		childCount = _powerPanel.transform.childCount;
		for (int j = 0; j < childCount; j++)
		{
			if (!_powerPanel.transform.GetChild(j).name.Equals("backgroundNot"))
			{
				Object.Destroy(_powerPanel.transform.GetChild(j).gameObject);
			}
		}
	}

	/// <summary>
	/// The early return only checks direct children of _gameParticleObjs named "vParticle". The
	/// particles created below are parented under GameView.
	/// </summary>
	public void ShowVictoryParticle()
	{
		if (_gameParticleObjs.transform.Find("vParticle") != null)
		{
			return;
		}
		// The screen size is scaled by the UI camera size to give the visible width and height in
		// local units. The particles are then placed along the four edges, centred on the origin.
		float num = (float)Screen.width * MyUIRoot.GetInstance().UICameraSize();
		float num2 = (float)Screen.height * MyUIRoot.GetInstance().UICameraSize();
		// Left and right edges: at x = ±width/2, one particle at +i and one at -i every 60 units,
		// up to and including height/2. For example, a height of 600 gives i = 0, 60, …, 300,
		// which is 6 passes and 24 objects.
		for (int i = 0; (float)i <= num2 / 2f; i += 60)
		{
			GameObject gameObject = Object.Instantiate(gameVictoryParticlePrefab);
			gameObject.transform.parent = GameView.GetInstance().transform;
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.transform.localPosition = new Vector3((0f - num) / 2f, i, -10f);
			gameObject.name = "vParticle";
			GameObject gameObject2 = Object.Instantiate(gameVictoryParticlePrefab);
			gameObject2.transform.parent = GameView.GetInstance().transform;
			gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject2.transform.localPosition = new Vector3((0f - num) / 2f, -i, -10f);
			gameObject2.name = "vParticle";
			GameObject gameObject3 = Object.Instantiate(gameVictoryParticlePrefab);
			gameObject3.transform.parent = GameView.GetInstance().transform;
			gameObject3.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject3.transform.localPosition = new Vector3(num / 2f, i, -10f);
			gameObject3.name = "vParticle";
			GameObject gameObject4 = Object.Instantiate(gameVictoryParticlePrefab);
			gameObject4.transform.parent = GameView.GetInstance().transform;
			gameObject4.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject4.transform.localPosition = new Vector3(num / 2f, -i, -10f);
			gameObject4.name = "vParticle";
		}
		// Top and bottom edges: at y = ±height/2, stepping j by 60 while j is strictly below
		// width/2. For example, a width of 400 gives j = 0, 60, 120, 180, which is 16 objects.
		for (int j = 0; (float)j < num / 2f; j += 60)
		{
			GameObject gameObject5 = Object.Instantiate(gameVictoryParticlePrefab);
			gameObject5.transform.parent = GameView.GetInstance().transform;
			gameObject5.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject5.transform.localPosition = new Vector3(j, (0f - num2) / 2f, -10f);
			gameObject5.name = "vParticle";
			GameObject gameObject6 = Object.Instantiate(gameVictoryParticlePrefab);
			gameObject6.transform.parent = GameView.GetInstance().transform;
			gameObject6.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject6.transform.localPosition = new Vector3(j, num2 / 2f, -10f);
			gameObject6.name = "vParticle";
			GameObject gameObject7 = Object.Instantiate(gameVictoryParticlePrefab);
			gameObject7.transform.parent = GameView.GetInstance().transform;
			gameObject7.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject7.transform.localPosition = new Vector3(-j, (0f - num2) / 2f, -10f);
			gameObject7.name = "vParticle";
			GameObject gameObject8 = Object.Instantiate(gameVictoryParticlePrefab);
			gameObject8.transform.parent = GameView.GetInstance().transform;
			gameObject8.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject8.transform.localPosition = new Vector3(-j, num2 / 2f, -10f);
			gameObject8.name = "vParticle";
		}
	}

	/// <summary>
	/// Destruction is deferred until the end of the frame, so indexing up to the childCount read at
	/// the start stays valid. The touch-to-use message window is closed as part of hiding.
	/// </summary>
	public void HideVictoryParticle()
	{
		int childCount = GameView.GetInstance().transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			GameObject gameObject = GameView.GetInstance().transform.GetChild(i).gameObject;
			if (gameObject.name.Equals("vParticle"))
			{
				Object.Destroy(gameObject);
			}
		}
		MessageWindow.GetInstance().CloseTouchToUseWindow();
	}
	/// <summary>
	/// Pairs the background splash (0.4 is passed to StartVictorySplash) with the edge particles.
	/// HideGameBackgroundParticle undoes both.
	/// </summary>
	public void ShowGameBackgroundParticle()
	{
		BackgroundSplashSprite.GetInstance().StartVictorySplash(0.4f);
		ShowVictoryParticle();
	}

	public void HideGameBackgroundParticle()
	{
		BackgroundSplashSprite.GetInstance().HideSplash();
		HideVictoryParticle();
	}


	/// <summary>
	/// Cell (i, j) is drawn at x = j·tileWidth, y = i·tileHeight, so a lower row index sits lower
	/// on screen. Every non-wall cell gets a 110×110 "CubeShadow" offset by -15 on both axes at
	/// depth -1. Non-wall, non-sun cells also get the tile sprite.
	/// </summary>
	private void GenerateGameTileBackground()
	{
		for (int i = 0; i < row; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				UISprite uISprite;
				GameObject gameObject;
				if (!StageManager.GetInstance().BackgroundWallSingle(i, j))
				{
					gameObject = Object.Instantiate(cubeBackgroundPrefab);
					gameObject.transform.parent = _backgroundTilePanel.transform;
					gameObject.transform.localScale = new Vector3(110f, 110f, 1f);
					gameObject.transform.localPosition = new Vector3((float)j * tileWidth - 15f, (float)i * tileHeight - 15f, 1f);
					gameObject.name = "BgShadow";
					uISprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
					uISprite.spriteName = "CubeShadow";
					uISprite.depth = -1;
					uISprite.alpha = 0.6f;
				}
				if (!StageManager.GetInstance().BackgroundWallSingle(i, j) && !StageManager.GetInstance().BackgroundSun(i, j))
				{
					gameObject = Object.Instantiate(cubeBackgroundPrefab);
					gameObject.transform.parent = _backgroundTilePanel.transform;
					gameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1f);
					gameObject.transform.localPosition = new Vector3((float)j * tileWidth, (float)i * tileHeight, 1f);
					// The tile object is kept per cell so that other code can reach it by
					// coordinates. Walls and sun cells leave their entry untouched.
					_backgroundBlockObjs[i, j] = gameObject;
					uISprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
					// Sprites alternate in a checkerboard on (i + j) % 2. tileBgType 1 uses tiles
					// 1/2, type 2 uses 3/4, and any other value uses 5/6.
					if (tileBgType == 1)
					{
						if ((i + j) % 2 == 0)
						{
							uISprite.spriteName = "tileBg1";
						}
						else
						{
							uISprite.spriteName = "tileBg2";
						}
					}
					else if (tileBgType == 2)
					{
						if ((i + j) % 2 == 0)
						{
							uISprite.spriteName = "tileBg3";
						}
						else
						{
							uISprite.spriteName = "tileBg4";
						}
					}
					else
					{
						if ((i + j) % 2 == 0)
						{
							uISprite.spriteName = "tileBg5";
						}
						else
						{
							uISprite.spriteName = "tileBg6";
						}
					}

					uISprite.color = new Color(0.7f, 0.7f, 0.7f, 1f);
					// The tile ends up tinted 0.35 grey, because this assignment replaces the 0.7
					// one just above.
					uISprite.color = new Color(0.35f, 0.35f, 0.35f, 1f);
					// When borders are off, an extra shadow 15 units larger and 15 units lower is
					// drawn at depth -2, beneath the tile.
					if (!displayTileBgBorder)
					{
						// shadow
						gameObject = Object.Instantiate(cubeBackgroundPrefab);
						gameObject.transform.parent = _backgroundTilePanel.transform;
						gameObject.transform.localScale = new Vector3(tileWidth + 15f, tileHeight + 15f, 1f);
						gameObject.transform.localPosition = new Vector3((float)j * tileWidth, (float)i * tileHeight - 15f, 1f);

						uISprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
						if (tileBgType == 1)
						{
							uISprite.spriteName = "tileBg1-Shadow";
						}
						else if (tileBgType == 2)
						{
							uISprite.spriteName = "tileBg3-Shadow";
						}
						else
						{
							uISprite.spriteName = "tileBg5-Shadow";
						}


						uISprite.depth = -2;
						uISprite.color = new Color(0.7f, 0.7f, 0.7f, 1f);
						uISprite.color = new Color(0.35f, 0.35f, 0.35f, 1f);
					}
				}
				// For each playfield cell, an 18-unit-thick strip is added along each side whose
				// neighbour is not playfield. num and num2 choose the end shape of each strip: 3
				// if the diagonal cell beyond that end is playfield, else 1 if the side cell along
				// the strip is playfield, else 2. For example, an isolated cell gets
				// "TileBorder_2_2" on all four sides.
				if (displayTileBgBorder && !NotValidCube(i, j))
				{
					int num = 1;
					int num2 = 1;
					// num3 shifts each strip 9 units along its own direction, so that its ends
					// line up with the tile corners.
					int num3 = 9;
					// The neighbour at i - 1 lies below the cell. This strip is rotated 180° and
					// anchored at the right end of the lower edge.
					if (NotValidCube(i - 1, j))
					{
						num = ((!NotValidCube(i - 1, j + 1)) ? 3 : ((!NotValidCube(i, j + 1)) ? 1 : 2));
						num2 = ((!NotValidCube(i - 1, j - 1)) ? 3 : ((!NotValidCube(i, j - 1)) ? 1 : 2));
						GameObject gameObject2 = Object.Instantiate(cubeBackgroundPrefab);
						gameObject2.transform.parent = _backgroundTilePanel.transform;
						gameObject2.name = "bottomBoarder" + i + "_" + j;
						// The name ends as "GameBoarder", since this line replaces the
						// coordinate-based name set just before it.
						gameObject2.name = "GameBoarder";
						UISprite uISprite2 = gameObject2.GetComponent(typeof(UISprite)) as UISprite;
						uISprite2.spriteName = "TileBorder_" + num + "_" + num2;
						uISprite2.color = tileBorderColor;
						uISprite2.MarkAsChanged();
						uISprite2.MakePixelPerfect();
						uISprite2.transform.localScale = new Vector3(91f, 18f, 1f);
						gameObject2.transform.localPosition = new Vector3((float)(j + 1) * tileWidth + (float)num3, (float)i * tileHeight, 1f);
						gameObject2.transform.Rotate(new Vector3(0f, 0f, 1f), 180f);
					}
					// The neighbour at i + 1 lies above the cell. This strip is unrotated and sits
					// on the top edge, starting 9 units left of the cell's x.
					if (NotValidCube(i + 1, j))
					{
						num = ((!NotValidCube(i + 1, j - 1)) ? 3 : ((!NotValidCube(i, j - 1)) ? 1 : 2));
						num2 = ((!NotValidCube(i + 1, j + 1)) ? 3 : ((!NotValidCube(i, j + 1)) ? 1 : 2));
						GameObject gameObject3 = Object.Instantiate(cubeBackgroundPrefab);
						gameObject3.transform.parent = _backgroundTilePanel.transform;
						gameObject3.name = "topBoarder" + i + "_" + j;
						gameObject3.name = "GameBoarder";
						UISprite uISprite3 = gameObject3.GetComponent(typeof(UISprite)) as UISprite;
						uISprite3.spriteName = "TileBorder_" + num + "_" + num2;
						uISprite3.color = tileBorderColor;
						uISprite3.MarkAsChanged();
						uISprite3.MakePixelPerfect();
						uISprite3.transform.localScale = new Vector3(91f, 18f, 1f);
						gameObject3.transform.localPosition = new Vector3((float)j * tileWidth - (float)num3, (float)(i + 1) * tileHeight, 1f);
					}
					// Left edge: the strip is rotated 90° and placed at the cell's x, starting 9
					// units below its bottom.
					if (NotValidCube(i, j - 1))
					{
						num = ((!NotValidCube(i - 1, j - 1)) ? 3 : ((!NotValidCube(i - 1, j)) ? 1 : 2));
						num2 = ((!NotValidCube(i + 1, j - 1)) ? 3 : ((!NotValidCube(i + 1, j)) ? 1 : 2));
						GameObject gameObject4 = Object.Instantiate(cubeBackgroundPrefab);
						gameObject4.transform.parent = _backgroundTilePanel.transform;
						gameObject4.name = "leftBoarder" + i + "_" + j;
						gameObject4.name = "GameBoarder";
						UISprite uISprite4 = gameObject4.GetComponent(typeof(UISprite)) as UISprite;
						uISprite4.spriteName = "TileBorder_" + num + "_" + num2;
						uISprite4.color = tileBorderColor;
						uISprite4.MarkAsChanged();
						uISprite4.MakePixelPerfect();
						uISprite4.transform.localScale = new Vector3(91f, 18f, 1f);
						gameObject4.transform.localPosition = new Vector3((float)j * tileWidth, (float)i * tileHeight - (float)num3, 1f);
						gameObject4.transform.Rotate(new Vector3(0f, 0f, 1f), 90f);
					}
					// Right edge: the strip is rotated 270° and anchored 9 units above the
					// top-right corner.
					if (NotValidCube(i, j + 1))
					{
						num = ((!NotValidCube(i + 1, j + 1)) ? 3 : ((!NotValidCube(i + 1, j)) ? 1 : 2));
						num2 = ((!NotValidCube(i - 1, j + 1)) ? 3 : ((!NotValidCube(i - 1, j)) ? 1 : 2));
						GameObject gameObject5 = Object.Instantiate(cubeBackgroundPrefab);
						gameObject5.transform.parent = _backgroundTilePanel.transform;
						gameObject5.name = "rightBoarder" + i + "_" + j;
						gameObject5.name = "GameBoarder";
						UISprite uISprite5 = gameObject5.GetComponent(typeof(UISprite)) as UISprite;
						uISprite5.spriteName = "TileBorder_" + num + "_" + num2;
						uISprite5.color = tileBorderColor;
						uISprite5.MarkAsChanged();
						uISprite5.MakePixelPerfect();
						uISprite5.transform.localScale = new Vector3(91f, 18f, 1f);
						gameObject5.transform.localPosition = new Vector3((float)(j + 1) * tileWidth, (float)(i + 1) * tileHeight + (float)num3, 1f);
						gameObject5.transform.Rotate(new Vector3(0f, 0f, 1f), 270f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns null unless the stage marks this cell as a frame colour cell and an overlay object
	/// exists for it.
	/// </summary>
	public UISprite GetBackgroundFrameColorSprite(int xCo, int yCo)
	{
		if (StageManager.GetInstance().BackgroundFrameColor(xCo, yCo) && _backgroundFrameColor[xCo, yCo] != null)
		{
			UISprite result = _backgroundFrameColor[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			return result;
		}
		return null;
	}

	public void UpdateGameFrameColors()
	{
		for (int i = 0; i < row; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (StageManager.GetInstance().BackgroundFrameColor(i, j) && _backgroundFrameColor[i, j] != null)
				{
					UISprite uISprite = _backgroundFrameColor[i, j].GetComponent(typeof(UISprite)) as UISprite;
					// Cube types 2 and 3 share "CubeColorMusk2". Any type outside 1 to 6 leaves
					// the current sprite name unchanged.
					switch (GetCubeTypeEx(i, j))
					{
					case 1:
						uISprite.spriteName = "CubeColorMusk1";
						break;
					case 2:
						uISprite.spriteName = "CubeColorMusk2";
						break;
					case 3:
						uISprite.spriteName = "CubeColorMusk2";
						break;
					case 4:
						uISprite.spriteName = "CubeColorMusk3";
						break;
					case 5:
						uISprite.spriteName = "CubeColorMusk4";
						break;
					case 6:
						uISprite.spriteName = "CubeColorMusk5";
						break;
					}
					
					// When no cube is found, the overlay keeps its position. Otherwise its x
					// follows the cube's random index: 1 to 5 give offsets of -9, -4.5, 0, +4.5
					// and +9 from the column's x. For example, if tileWidth were 80, j = 2 with
					// index 4 gives 164.5.
					GameCube gameCube = GetCubeScriptWithTarget(i, j);
					if (gameCube != null)
					{
						switch (gameCube.GetCubeRandomIndex())
						{
						case 1:
							uISprite.transform.localPosition = new Vector3((float)j * tileWidth - 9f, uISprite.transform.localPosition.y, uISprite.transform.localPosition.z);
							break;
						case 2:
							uISprite.transform.localPosition = new Vector3((float)j * tileWidth - 4.5f, uISprite.transform.localPosition.y, uISprite.transform.localPosition.z);
							break;
						case 3:
							uISprite.transform.localPosition = new Vector3((float)j * tileWidth, uISprite.transform.localPosition.y, uISprite.transform.localPosition.z);
							break;
						case 4:
							uISprite.transform.localPosition = new Vector3((float)j * tileWidth + 4.5f, uISprite.transform.localPosition.y, uISprite.transform.localPosition.z);
							break;
						case 5:
							uISprite.transform.localPosition = new Vector3((float)j * tileWidth + 9f, uISprite.transform.localPosition.y, uISprite.transform.localPosition.z);
							break;
						// Any other index puts x at 0 rather than at the column position, and y
						// and z are kept.
						default:
							uISprite.transform.localPosition = new Vector3(0f, uISprite.transform.localPosition.y, uISprite.transform.localPosition.z);
							break;
						}
					}
				}
			}
		}
	}
}
