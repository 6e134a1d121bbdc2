using System.Collections;
using UnityEngine;

// GameEngine's missing members: its start (instance and panels), the pause while popped cubes go, factors, tutorial boards.
public partial class GameEngine : MonoBehaviour
{
	bool _userCubesReflection = true;
	bool _newGameFlag;
	int _stageBomb1CounterBase, _stageBomb2CounterBase, _stageBomb3CounterBase, _stageBomb5CounterBase;
	int _superPowerBlockPosX, _superPowerBlockPosy;
	int chuiX = -1, chuiY = -1;
	int scoreFactor = 1, scoreFactorMagic = 1, magicFactor = 1;
	float speedFactor = 1f;
	public float updateInterval = 0.5f;
	public int tileBgType = 1;
	public Color tileBorderColor = new Color(1f, 1f, 1f, 1f);
	public bool displayTileBgBorder = true;

	void Awake()
	{
		_instance = this;
		_gamePanel = Panel("GamePanel");
		_backgroundPanel = Panel("BackgroundPanel");
		timeleft = updateInterval;
		ReadPurchaseRecords();
	}

	// the two panels are children of the engine's object (made blank if the scene has none)
	UIPanel Panel(string name)
	{
		Transform t = transform.Find(name);
		GameObject go = t != null ? t.gameObject : new GameObject(name);
		go.transform.parent = transform;
		return (go.GetComponent(typeof(UIPanel)) as UIPanel) ?? (go.AddComponent(typeof(UIPanel)) as UIPanel);
	}

	// the power shadow of each cell (SetCubePowerShadow colours it): a blank sprite on the background panel
	UISprite[,] NewShadowBlocks(int rows, int colums)
	{
		UISprite[,] blocks = new UISprite[rows, colums];
		for (int x = 0; x < rows; x++)
			for (int y = 0; y < colums; y++) {
				GameObject go = new GameObject("Shadow");
				go.transform.parent = _backgroundPanel.transform;
				go.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
				go.transform.localPosition = new Vector3(y * tileWidth, x * tileHeight, 0);
				blocks[x, y] = go.AddComponent(typeof(UISprite)) as UISprite;
			}
		return blocks;
	}

	public UIPanel GamePanel { get { return _gamePanel; } }
	public int PowerTipsFrameIndex { get { return _powerTipsFrameIndex; } }
	public bool BombPressed { get { return bombPressed; } set { bombPressed = value; } }

	// while popped cubes go, the board holds still (Update starts the stop again while the flag lasts)
	public bool DestroyingCubes { get { return destroyingCubesFlag; } }

	IEnumerator DestroyingCubesStopCo()
	{
		if (!destroyingCubesFlag) {
			destroyingCubesFlag = true;
			destroyingCubesFrameIndex = 0;
			destroyingCubesLastIndex = 0;
		}
		yield return new WaitForSeconds(DESTORYING_CUBES_TIME_MS / 1000f);
		destroyingCubesFlag = false;
	}

	public bool HaveDestroyingCubes()
	{
		foreach (GameObject cube in allCubes) {
			GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
			if (script != null && script.IsDestroying()) return true;
		}
		return false;
	}

	public void TestHaveDestroyingCubes()
	{
		foreach (GameObject cube in allCubes) {
			GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
			if (script != null && script.IsDestroying()) Debug.Log("destroying cube [" + script.GetCOX() + "," + script.GetCOY() + "]");
		}
	}

	private bool IsCubeCanReinit(GameCube cube) { return !cube.IsNonCanReinitCube(); }

	public string CubeReflectionTest(int xCo, int yCo)
	{
		GameCube script = cubesScriptReflection[xCo, yCo];
		return cubesTypeReflection[xCo, yCo] + (script == null ? "" : "[" + script.GetCOX() + "," + script.GetCOY() + "]");
	}

	// Tutorial boards: the cells the training leaves uncovered hold one group of colour 1 in a board of colours 2..4
	// where no two neighbours match, so the group is the only move.
	int[,] TutorialBoard(params int[] cells)
	{
		int[,] b = new int[row, colum];
		for (int x = 0; x < row; x++)
			for (int y = 0; y < colum; y++)
				b[x, y] = (x + 2 * y) % 3 + 2;
		for (int i = 0; i + 1 < cells.Length; i += 2)
			b[cells[i], cells[i + 1]] = 1;
		return b;
	}
	int[,] stage1 { get { return TutorialBoard(2, 3, 3, 3, 3, 4, 3, 5); } }
	int[,] stage2 { get { return TutorialBoard(2, 3, 2, 4, 2, 5, 3, 3, 3, 4, 3, 5); } }
	int[,] stage3 { get { return TutorialBoard(2, 3, 2, 4, 2, 5, 2, 6, 3, 3, 3, 4, 3, 5, 3, 6); } }
	int[,] stage4 { get { return TutorialBoard(2, 3, 2, 4, 2, 5, 2, 6, 3, 3, 3, 4, 3, 5, 3, 6, 4, 3, 4, 4); } }
	int[,] stage5 { get { return TutorialBoard(2, 3, 2, 4, 2, 5, 2, 6, 3, 3, 3, 4, 3, 5, 3, 6, 4, 3, 4, 4, 4, 5, 4, 6); } }
	int[,] stage6 { get { return TutorialBoard(2, 3, 2, 4, 3, 3, 3, 4); } }
	int[,] stage7 { get { return TutorialBoard(2, 3, 2, 4); } }
	int[,] stage10 { get { return TutorialBoard(2, 3, 2, 4, 2, 5); } }
	int[,] stage14 { get { return TutorialBoard(2, 3, 2, 4, 2, 5, 3, 4); } }
	int[,] stage42 { get { return TutorialBoard(1, 3, 1, 4, 2, 3, 2, 4); } }
	int[,] stage68 { get { return TutorialBoard(7, 5, 7, 6, 6, 5, 6, 6); } }
	int[,] stage121 { get { return TutorialBoard(2, 4, 2, 5, 1, 4); } }

	// The boss strikes after every GetBossAttackGap() moves: GetBossAttackTargetNum() fruits, one after another, become
	// a mushroom or (with two attack kinds) maybe a cloud wall. Input waits while a strike flies (BossAtttacking).
	void CheckBossAttack()
	{
		StageData data = StageData.GetInstance();
		int used = StageManager.GetInstance().TargetMoves - StageManager.GetInstance().StageMoves;
		if (data.GetBossAttackGap() <= 0 || used <= 0 || used % data.GetBossAttackGap() != 0) return;
		StartCoroutine(BossAttackCo(data.GetBossAttackTargetNum(), data.GetBossAttackTypeNum()));
	}

	IEnumerator BossAttackCo(int num, int kinds)
	{
		for (int i = 0; i < num; i++) {
			int x, y;
			GameObject fruit = GetARandomFruitForBoss(out x, out y);
			if (fruit == null) yield break;
			flyingBossBullet++;
			yield return new WaitForSeconds(0.3f);
			flyingBossBullet--;
			if (fruit == null) continue;
			GameCube cube = fruit.GetComponent(typeof(GameCube)) as GameCube;
			if (Random.Range(1, System.Math.Max(kinds, 1) + 1) == 2) cube.ChangeToCloudWall();
			else cube.ChangeToMushroom();
		}
	}
}
