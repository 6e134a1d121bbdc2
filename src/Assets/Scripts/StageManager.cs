/*
 * Holds the one stage in play as a lazily created singleton. ReInitStageData copies StageData's
 * grids for a stage into eight freshly sized layer arrays, reads its moves, targets and boss
 * colours, zeroes the counters and gives the board size to GameEngine. Play then feeds gathered
 * pieces through AddGatherTypeN, and CheckVictory and CheckLose judge the stage from its mode, its
 * enabled gather slots or the score. The cell queries test the main layer or a frame layer against
 * codes and answer false or 0 outside the board, while the setters index directly. Saved progress
 * lives in PlayerPrefs under fixed keys.
 */
using UnityEngine;

//-------------------------------------------------------
// 关卡管理: the current stage, read from StageData (cells, frame layers, targets),
// its runtime state (moves, gathers, rescues, boss life) and the player's saved progress
//-------------------------------------------------------
public class StageManager
{
	/// <summary>
	/// StageMode value that CheckVictory answers by boss life; GatherTargetEnable switches every
	/// gather slot off for it and AddGatherTypeN hits the boss instead of counting.
	/// </summary>
	public const int STAGE_13 = 13;
	/// <summary>
	/// BIRDBLOCK has the same value, 13, as STAGE_13, and StateMode.GATHER_TIME the same value, 3,
	/// as GATHERMODE.
	/// </summary>
	public enum GameStageMode { GATHERMODE = 3, BIRDBLOCK = 13 }
	public class StateMode { public const int GATHER_TIME = 3; }	// the gather stages (GameStageMode.GATHERMODE)

	/// <summary>
	/// Every BackgroundBomb query writes this into its out counter before testing the cell, so
	/// callers get 10 even when the answer is false.
	/// </summary>
	private const int BOMB_COUNTER = 10;
	/// <summary>
	/// PlayerPrefs keys; the stars and lock keys get the stage number appended, e.g.
	/// StageStarsRecord followed by 12 for stage 12, so each stage has its own entry.
	/// </summary>
	private const string HIGHEST_STAGE_RECORD = "HighestStageRecord";
	private const string STAGE_STARS_RECORD = "StageStarsRecord";
	private const string STAGE_LOCKED_RECORD = "StageLockedRecord";
	private const string FIRST_LAUNCH_RECORD = "FirstLaunchRecord";

	/// <summary>
	/// Created by the first GetInstance call and kept for the whole run; ReInitStageData reuses it
	/// from stage to stage.
	/// </summary>
	private static StageManager _instance;

	/// <summary>
	/// Board size set by ReInitStageData; every layer array below has exactly these dimensions, and
	/// Inside uses them to reject outside cells.
	/// </summary>
	private int _row;
	private int _colum;
	/// <summary>
	/// Main layer: one object or background code per cell, x the row from the bottom and y the
	/// column; the Background queries read it and the SetBackground methods rewrite it as play
	/// changes cells.
	/// </summary>
	private int[,] _data;
	/// <summary>
	/// Frame layers from StageData: conveyor arrows, border levels, colour cells, volution portals,
	/// sand, mud and chains, each decoded by its own BackgroundFrame queries further down.
	/// </summary>
	private int[,] _dataArrow;
	private int[,] _dataBorder;
	private int[,] _dataColor;
	private int[,] _dataVolution;
	private int[,] _dataSand;
	private int[,] _dataMud;
	private int[,] _dataChain;

	/// <summary>
	/// Stage number chosen by GotoStage; ReInitStageData takes its stage as an argument rather than
	/// reading this field.
	/// </summary>
	public int CurrentStage = 1;
	/// <summary>
	/// Mode code from the stage data; CheckVictory picks its win rule from it.
	/// </summary>
	public int StageMode;
	/// <summary>
	/// Moves left; CheckLose answers true once it is 0 or less without a win.
	/// </summary>
	public int StageMoves;
	/// <summary>
	/// Starting moves, copied from StageMoves at load; GameEngine's boss check takes TargetMoves -
	/// StageMoves as the moves used, e.g. 30 - 24 = 6.
	/// </summary>
	public int TargetMoves;
	/// <summary>
	/// Number of fruit colours in play, also read through cubeTypeCount.
	/// </summary>
	public int CubeTypeCount;
	/// <summary>
	/// Score for star 1, and the win of a stage with no enabled gather slot and no special mode.
	/// </summary>
	public int TargetScore;
	public int TargetDiamondNum;
	/// <summary>
	/// Pig mode (12): the stage wins when PigNum reaches PigTarget; PigNum starts at 0 on every
	/// load.
	/// </summary>
	public int PigTarget;
	public int PigNum;
	/// <summary>
	/// Rescue modes 6 and 8 compare this against _rescueTarget; reset to 0 on load.
	/// </summary>
	public int RescueNum;
	/// <summary>
	/// Colour-sequence mode 9 compares this against _colorSeqTarget; reset to 0 on load.
	/// </summary>
	public int ColorSeqCount;
	/// <summary>
	/// Share of the boss's full life it starts with; ReInitStageData reads it but does not reset
	/// it.
	/// </summary>
	public float BossLifePercent = 1f;
	/// <summary>
	/// Seven entries read by GetColorSeq with a 0-based index; ReInitStageData leaves them as they
	/// are.
	/// </summary>
	public int[] _colorSeq = new int[7];

	/// <summary>
	/// Score that fills star 3; star 2 sits half way between it and TargetScore.
	/// </summary>
	private int _fullScore;
	private int _rescueTarget;
	private int _colorSeqTarget;
	/// <summary>
	/// Four rescue credits from StageData, read 1-based through GetRescueCredit.
	/// </summary>
	private int[] _rescueCredit = new int[4];
	/// <summary>
	/// Gather slots use indices 1 to 4 only; entry 0 stays 0, so GatherTargetEnable(0) is always
	/// false. _gatherNum counts pieces gathered, except for sand and ice types, whose progress
	/// GetGatherNum derives from the board.
	/// </summary>
	private int[] _gatherType = new int[5];
	private int[] _gatherTarget = new int[5];
	private int[] _gatherNum = new int[5];
	/// <summary>
	/// Boss colours at indices 1 to 3; entry 0 stays 0.
	/// </summary>
	private int[] _bossCubeType = new int[4];
	/// <summary>
	/// Full boss life from StageData and the life left, which AddGatherTypeN lowers and never takes
	/// below 0.
	/// </summary>
	private int _bossFullLife;
	private int _bossLife;

	public static StageManager GetInstance()
	{
		// The first call creates the instance; later calls return the same object.
		if (_instance == null) {
			_instance = new StageManager ();
		}
		return _instance;
	}

	/// <summary>
	/// Lower-case alias of CubeTypeCount for callers that use this name.
	/// </summary>
	public int cubeTypeCount { get { return CubeTypeCount; } }

	public void GotoStage(int stage)
	{
		// Only records the number; nothing is loaded until ReInitStageData runs.
		CurrentStage = stage;
	}

	// 依据关卡号读取关卡数据，重置局内状态
	public void ReInitStageData(int stage)
	{
		// StageData's array for the stage gives the size; its cell values arrive through
		// GetStageData below.
		StageData stageData = StageData.GetInstance ();
		int[,] data = stageData.GetStageDataArray (stage);
		// The board is three rows shorter than the array: a 12 by 9 array gives 9 rows and 9
		// columns.
		_row = data.GetLength (0) - 3;
		_colum = data.GetLength (1);
		// Fresh arrays on each load drop the last stage's layers; GetStageData then fills them
		// through ref, so they must exist with the right size first.
		_data = new int[_row, _colum];
		_dataArrow = new int[_row, _colum];
		_dataBorder = new int[_row, _colum];
		_dataColor = new int[_row, _colum];
		_dataVolution = new int[_row, _colum];
		_dataSand = new int[_row, _colum];
		_dataMud = new int[_row, _colum];
		_dataChain = new int[_row, _colum];
		stageData.GetStageData (stage, ref _data, ref _dataArrow, ref _dataBorder, ref _dataColor, ref _dataVolution, ref _dataSand,
			ref _dataMud, ref _dataChain, out StageMode, out StageMoves, out CubeTypeCount);
		TargetMoves = StageMoves;
		// Fills TargetScore (star 1) and _fullScore (star 3) in one call.
		stageData.GetStageTargetScore (out TargetScore, out _fullScore);
		TargetDiamondNum = stageData.GetDiamondTarget ();
		PigTarget = stageData.GetPigTarget ();
		// Returns the rescue target and fills the four credit entries 0 to 3.
		_rescueTarget = stageData.GetRescueTarget (out _rescueCredit[0], out _rescueCredit[1], out _rescueCredit[2], out _rescueCredit[3]);
		_colorSeqTarget = stageData.GetColorSeq ();
		// Only slots 1 to 4 are read; counts restart at 0, so progress never carries over into a
		// replayed stage.
		for (int i = 1; i <= 4; i++) {
			_gatherType[i] = stageData.GetGatherType (i);
			_gatherTarget[i] = stageData.GetGatherTarget (i);
			_gatherNum[i] = 0;
		}
		// Boss colours go to slots 1 to 3; IsCubeTypeForBoss tests exactly these.
		for (int i = 1; i <= 3; i++) {
			_bossCubeType[i] = stageData.GetBossCubeType (i);
		}
		_bossFullLife = stageData.GetBossTarget ();
		// The cast truncates: full life 15 at BossLifePercent 0.5 gives 7.
		_bossLife = (int)(_bossFullLife * BossLifePercent);
		PigNum = 0;
		RescueNum = 0;
		ColorSeqCount = 0;
		// With no GameEngine instance the size is not pushed; otherwise its row and colum follow
		// the new board, which GameEngine's TutorialBoard sizes its grids by.
		if (GameEngine.GetInstance () != null) {
			GameEngine.GetInstance ().row = _row;
			GameEngine.GetInstance ().colum = _colum;
		}
	}

	// called by GameEngine every frame: a target reached by a gathered piece (or a boss hit) landing after the board
	// has settled wins too, as the settling board's own check has passed by then
	public void Update()
	{
		// GameTimePlaying gates the check; while both hold, GameVictoryPending is called again on
		// every such frame.
		if (GameEngine.GetInstance ().GameTimePlaying () && CheckVictory ()) {
			GameEngine.GetInstance ().GameVictoryPending ();
		}
	}

	// 过关判定 (runs on every touch: reads only)
	public bool CheckVictory()
	{
		// Special modes return at once: 6 and 8 rescues, 9 colour sequences, 12 pigs, 13 boss
		// life. Any other mode falls through to the gather slots and then to the score, so the
		// score alone never wins a stage of these four kinds.
		switch (StageMode) {
		case 6:
		case 8:
			return RescueNum >= _rescueTarget;
		case 9:
			return ColorSeqCount >= _colorSeqTarget;
		case 12:
			return PigNum >= PigTarget;
		case STAGE_13:
			return _bossLife <= 0;
		}
		// When any slot is enabled, every enabled slot must reach its target and the score is
		// ignored: targets 10 and 5 with counts 10 and 4 give false. Disabled slots are skipped.
		if (GatherTargetEnable (1) || GatherTargetEnable (2) || GatherTargetEnable (3) || GatherTargetEnable (4)) {
			for (int i = 1; i <= 4; i++) {
				if (GatherTargetEnable (i) && GetGatherNum (i) < _gatherTarget[i]) {
					return false;
				}
			}
			return true;
		}
		// No enabled slot: a plain score stage, won at TargetScore.
		return GameView.GetInstance ().Score >= TargetScore;
	}

	public bool CheckLose()
	{
		// A win on the last move is not a loss: with 0 moves left and the targets met, this is
		// false.
		return StageMoves <= 0 && !CheckVictory ();
	}

	public bool IsPendingCheckLose()
	{
		// Asks GameEngine whether the game is in its pending end; no state here is read.
		return GameEngine.GetInstance ().GamePendingEnd ();
	}

	// 星星: star 1 at the target score, star 3 at the full score, star 2 half way
	public void GetStarsFillAmount(out float fill1, out float fill2, out float fill3)
	{
		// Each star bar fills over its own score band, clamped to 0..1. Example: TargetScore 1000
		// and _fullScore 3000 give star2Score 2000 (integer division); a score of 1500 gives fills
		// 1, 0.5 and 0.
		int score = GameView.GetInstance ().Score;
		int star2Score = (TargetScore + _fullScore) / 2;
		fill1 = Mathf.Clamp01 (score * 1f / TargetScore);
		fill2 = Mathf.Clamp01 ((score - TargetScore) * 1f / (star2Score - TargetScore));
		fill3 = Mathf.Clamp01 ((score - star2Score) * 1f / (_fullScore - star2Score));
	}

	// 目标物
	// a boss stage keeps its boss colours where the gather types are
	public bool GatherTargetEnable(int index) { return StageMode != STAGE_13 && _gatherType[index] > 0 && _gatherTarget[index] > 0; }
	/// <summary>
	/// Raw slot values, returned whether or not GatherTargetEnable accepts the slot.
	/// </summary>
	public int GetGatherType(int index) { return _gatherType[index]; }
	public int GetGatherTarget(int index) { return _gatherTarget[index]; }
	// sand and ice blocks fly nowhere when they clear: what is done is what has gone from the board
	public int GetGatherNum(int index)
	{
		// Types other than sand and ice return the counter that AddGatherTypeN raises.
		int type = _gatherType[index];
		if (type != (int)STAGE_GATHER_TYPE.GATHER_SAND && type != (int)STAGE_GATHER_TYPE.GATHER_ICE_CUBE) {
			return _gatherNum[index];
		}
		// Counts what is still on the board: cells with sand in the sand layer, or cells where
		// GameEngine sees a mushroom, scanning every cell on each call.
		int left = 0;
		for (int x = 0; x < _row; x++) {
			for (int y = 0; y < _colum; y++) {
				if (type == (int)STAGE_GATHER_TYPE.GATHER_SAND ? BackgroundFrameSandAll (x, y) : GameEngine.GetInstance ().IsCubeMushroom (x, y)) {
					left++;
				}
			}
		}
		// Done is target minus what is left, floored at 0: target 12 with 5 left gives 7, with 15
		// left gives 0. Counts added by AddGatherTypeN for these types do not change the result.
		return left < _gatherTarget[index] ? _gatherTarget[index] - left : 0;
	}
	/// <summary>
	/// Gives the same answer as GatherTargetEnable for the same index.
	/// </summary>
	public bool NeedUpdateTargetObjs(int index) { return GatherTargetEnable (index); }

	public void AddGatherType(int type)
	{
		AddGatherTypeN (type, 1);
	}

	public void AddGatherTypeN(int type, int num)
	{
		// Boss stage: only a boss colour hurts the boss, and life floors at 0, e.g. life 3 hit by
		// 5 becomes 0. Gather counts are left alone.
		if (StageMode == STAGE_13) {
			if (IsCubeTypeForBoss (type)) {
				_bossLife = _bossLife > num ? _bossLife - num : 0;
			}
		} else {
			// Other stages: every enabled slot with this type gains num, so two slots of the same
			// type both advance; counts are not capped at the target.
			for (int i = 1; i <= 4; i++) {
				if (GatherTargetEnable (i) && _gatherType[i] == type) {
					_gatherNum[i] += num;
				}
			}
		}
		// the top banner shows the counts (or the boss life) left
		if (GameTopBannerView.GetInstance () != null) {
			// When no banner instance exists the counts still change; only the refresh is skipped.
			GameTopBannerView.GetInstance ().UpdateTargetObj ();
		}
	}

	public bool IsCubeTypeInGather(int type)
	{
		// Only enabled slots count, so on a boss stage this is always false.
		for (int i = 1; i <= 4; i++) {
			if (GatherTargetEnable (i) && _gatherType[i] == type) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Every IsGather test below goes through IsCubeTypeInGather, so each one also answers false on
	/// boss stages and for slots with no target.
	/// </summary>
	bool IsGather(STAGE_GATHER_TYPE type) { return IsCubeTypeInGather ((int)type); }
	/// <summary>
	/// IsGather5Power and IsGatherSuperBlock test the same gather code and always agree.
	/// </summary>
	public bool IsGather5Power() { return IsGather (STAGE_GATHER_TYPE.GATHER_CUBEPOWER); }
	public bool IsGatherSuperBlock() { return IsGather (STAGE_GATHER_TYPE.GATHER_CUBEPOWER); }
	public bool IsGatherBomb5() { return IsGather (STAGE_GATHER_TYPE.GATHER_CUBEPOWER_BOMB5); }
	public bool IsGatherBall() { return IsGather (STAGE_GATHER_TYPE.GATHER_BALL); }
	public bool IsGatherBear() { return IsGather (STAGE_GATHER_TYPE.GATHER_BEAR); }
	/// <summary>
	/// Bird stages are recognised by the fourth egg type in a slot, the same value as GATHER_EGG4.
	/// </summary>
	public bool IsGatherBird() { return IsCubeTypeInGather (CubeType.EGG_4); }
	public bool IsGatherBowling() { return IsGather (STAGE_GATHER_TYPE.GATHER_BOWLING); }
	public bool IsGatherCandy() { return IsGather (STAGE_GATHER_TYPE.GATHER_CANDY); }
	public bool IsGatherChain() { return IsGather (STAGE_GATHER_TYPE.GATHER_CUBE_CHAIN); }
	/// <summary>
	/// Cube type 6 is GemConsts.Cube_Donut.
	/// </summary>
	public bool IsGatherCube6() { return IsCubeTypeInGather (6); }
	public bool IsGatherDiamond() { return IsGather (STAGE_GATHER_TYPE.GATHER_DIAMOND); }
	public bool IsGatherEggy() { return IsGather (STAGE_GATHER_TYPE.GATHER_CUBE_CHOCOEGG); }
	/// <summary>
	/// True if any one of the listed codes is in an enabled slot.
	/// </summary>
	public bool IsGatherEnemy() { return IsGather (STAGE_GATHER_TYPE.GATHER_ENEMY1) || IsGather (STAGE_GATHER_TYPE.GATHER_ENEMY2) || IsGather (STAGE_GATHER_TYPE.GATHER_ENEMY3); }
	public bool IsGatherFlower() { return IsGather (STAGE_GATHER_TYPE.GATHER_FLOWER1) || IsGather (STAGE_GATHER_TYPE.GATHER_FLOWER2) || IsGather (STAGE_GATHER_TYPE.GATHER_FLOWER3); }
	public bool IsGatherFoam() { return IsGather (STAGE_GATHER_TYPE.GATHER_FOAM); }
	public bool IsGatherFoamFix() { return IsGather (STAGE_GATHER_TYPE.GATHER_FOAM_FIX); }
	public bool IsGatherHat() { return IsGather (STAGE_GATHER_TYPE.GATHER_CUBE_HAT); }
	public bool IsGatherMud() { return IsGather (STAGE_GATHER_TYPE.GATHER_MUD); }
	public bool IsGatherMushroom() { return IsGather (STAGE_GATHER_TYPE.GATHER_ICE_CUBE); }
	public bool IsGatherMusk() { return IsGather (STAGE_GATHER_TYPE.GATHER_MUSK1) || IsGather (STAGE_GATHER_TYPE.GATHER_MUSK2) || IsGather (STAGE_GATHER_TYPE.GATHER_MUSK3) || IsGather (STAGE_GATHER_TYPE.GATHER_MUSK4); }
	public bool IsGatherPan() { return IsGather (STAGE_GATHER_TYPE.GATHER_INGREDIENT_PAN); }
	public bool IsGatherPiggy() { return IsGather (STAGE_GATHER_TYPE.GATHER_PIGGY); }
	public bool IsGatherRescue() { return IsGather (STAGE_GATHER_TYPE.GATHER_BOUND_TRAP); }
	public bool IsGatherRescueInMud() { return IsGather (STAGE_GATHER_TYPE.GATHER_BOUND_MUDTRAP); }
	public bool IsGatherTrapped() { return IsGatherRescue () || IsGatherRescueInMud (); }
	public bool IsGatherSand() { return IsGather (STAGE_GATHER_TYPE.GATHER_SAND); }
	public bool IsGatherSpreadIce() { return IsGather (STAGE_GATHER_TYPE.GATHER_ICE_PENCIL); }
	public bool IsGatherUFO() { return IsGather (STAGE_GATHER_TYPE.GATHER_UFO); }
	public bool IsGatherWindmill() { return IsGather (STAGE_GATHER_TYPE.GATHER_WINDMILL); }
	// bird stages: the egg that a random cube of colour 4 becomes at birth
	public int GetGatherBirtStartType() { return CubeType.EGG_1; }

	/// <summary>
	/// The slot index is 1-based: GetRescueCredit(1) reads _rescueCredit[0]; an index of 0 or above
	/// 4 is out of range and throws.
	/// </summary>
	public int GetRescueCredit(int index) { return _rescueCredit[index - 1]; }
	/// <summary>
	/// The index is 0-based here, unlike the slot getters.
	/// </summary>
	public int GetColorSeq(int index) { return _colorSeq[index]; }

	// 最终BOSS关
	public bool BossCubeEnable(int index) { return _bossCubeType[index] > 0; }
	/// <summary>
	/// Boss slot index 1 to 3, as filled by ReInitStageData; BossCubeEnable answers whether that
	/// slot holds a colour.
	/// </summary>
	public int GetBossCubeType(int index) { return _bossCubeType[index]; }
	/// <summary>
	/// A whole percent, truncated: 7 left of 20 gives 35; a stage with no boss life gives 0 instead
	/// of dividing by 0.
	/// </summary>
	public int GetBossLifePercent() { return _bossFullLife > 0 ? _bossLife * 100 / _bossFullLife : 0; }
	/// <summary>
	/// Shown as left/full, e.g. 7/20.
	/// </summary>
	public string GetBossLifeString() { return _bossLife + "/" + _bossFullLife; }

	public bool IsCubeTypeForBoss(int type)
	{
		// The type > 0 test keeps an empty boss slot, which holds 0, from matching type 0.
		return type > 0 && (type == _bossCubeType[1] || type == _bossCubeType[2] || type == _bossCubeType[3]);
	}

	// 关卡形状
	public int GetToppestRow() { return StageData.GetInstance ().GetToppestRow (); }
	/// <summary>
	/// These shape queries are passed straight to StageData.
	/// </summary>
	public int GetBottomRow() { return StageData.GetInstance ().GetBottomRow (); }
	public bool IsDiamondForbiddenBirthInColum(int colum) { return StageData.GetInstance ().DiamondForbiddenBirthInColum (colum); }
	public int GetStageKeyNum() { return StageData.GetInstance ().GetStageKeyNum (); }
	public bool IsBirthBall() { return StageData.GetInstance ().IsBirthBall (); }

	/// <summary>
	/// A row or column counts as wall only when every cell is code 1; a sun cell, which
	/// BackgroundBlockWall also treats as wall, breaks it.
	/// </summary>
	bool IsWallRow(int x) { for (int y = 0; y < _colum; y++) if (!BackgroundWallSingle (x, y)) return false; return true; }
	bool IsWallColum(int y) { for (int x = 0; x < _row; x++) if (!BackgroundWallSingle (x, y)) return false; return true; }
	/// <summary>
	/// Gaps count whole wall rows or columns from an edge inward: if rows 0 and 1 are all wall and
	/// row 2 is not, GetBottomGap gives 2; an all-wall board gives the full size, as the
	/// gap-below-size test ends the loop.
	/// </summary>
	public int GetBottomGap() { int gap = 0; while (gap < _row && IsWallRow (gap)) gap++; return gap; }
	public int GetTopGap() { int gap = 0; while (gap < _row && IsWallRow (_row - 1 - gap)) gap++; return gap; }
	public int GetLeftGap() { int gap = 0; while (gap < _colum && IsWallColum (gap)) gap++; return gap; }
	public int GetRightGap() { int gap = 0; while (gap < _colum && IsWallColum (_colum - 1 - gap)) gap++; return gap; }

	// 进度记录
	public static int HighestStage {
		// Defaults to 0 when nothing is saved; the setter saves PlayerPrefs at once.
		get { return PlayerPrefs.GetInt (HIGHEST_STAGE_RECORD, 0); }
		set { PlayerPrefs.SetInt (HIGHEST_STAGE_RECORD, value); PlayerPrefs.Save (); }
	}

	public static int StageStars(int stage)
	{
		// 0 stars for a stage never saved.
		return PlayerPrefs.GetInt (STAGE_STARS_RECORD + stage, 0);
	}

	// keeps the best stars of a passed stage
	public static void SetStageStars(int stage, int stars)
	{
		// Only a better result is written: stored 2 and new 1 leaves 2; stored 2 and new 3 writes
		// 3.
		if (stars > StageStars (stage)) {
			PlayerPrefs.SetInt (STAGE_STARS_RECORD + stage, stars);
			PlayerPrefs.Save ();
		}
	}

	public static bool StageLocked(int stage)
	{
		// Stage 1, and any number below it, is never locked; any other stage is locked until a 0
		// has been saved for it.
		return stage > 1 && PlayerPrefs.GetInt (STAGE_LOCKED_RECORD + stage, 1) == 1;
	}

	public static void SetStageLocked(int stage, bool locked)
	{
		// Each call saves PlayerPrefs immediately.
		PlayerPrefs.SetInt (STAGE_LOCKED_RECORD + stage, locked ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public bool IsFirstLaunch()
	{
		// True until DisableFirstLaunch saves 0.
		return PlayerPrefs.GetInt (FIRST_LAUNCH_RECORD, 1) == 1;
	}

	public void DisableFirstLaunch()
	{
		PlayerPrefs.SetInt (FIRST_LAUNCH_RECORD, 0);
		PlayerPrefs.Save ();
	}

	// progress from the server or Facebook: every stage up to level passed, the next one open
	public void SyncToStageByFacebook(int level)
	{
		// HighestStage is overwritten even with a lower level, and stages above level + 1 keep
		// their saved locks: level 5 unlocks stages 1 to 6.
		HighestStage = level;
		// Each SetStageLocked saves PlayerPrefs, so this writes once per stage.
		for (int i = 1; i <= level + 1; i++) {
			SetStageLocked (i, false);
		}
	}

	// 格子数据 (x = row from the bottom, y = colum; outside the board is nothing)
	bool Inside(int x, int y) { return x >= 0 && y >= 0 && x < _row && y < _colum; }
	/// <summary>
	/// Is, In and Frame answer false or 0 for a cell outside the board instead of throwing, so
	/// queries can be asked about neighbours at the edges; In takes its range inclusive.
	/// </summary>
	bool Is(int x, int y, int value) { return Inside (x, y) && _data[x, y] == value; }
	bool In(int x, int y, int min, int max) { return Inside (x, y) && _data[x, y] >= min && _data[x, y] <= max; }
	int Frame(int[,] layer, int x, int y) { return Inside (x, y) ? layer[x, y] : 0; }

	/// <summary>
	/// Indexes directly, unlike the Background queries: a cell outside the board throws here.
	/// </summary>
	public int GetBackgroundBlockType(int x, int y) { return _data[x, y]; }
	/// <summary>
	/// The setters also index directly and change the main layer as the object on a cell changes.
	/// </summary>
	public void SetBackgroundBlank(int x, int y) { _data[x, y] = 0; }
	public void SetBackgroundGold(int x, int y) { _data[x, y] = StageData.BACKGROUND_GOLD; }
	public void SetBackgroundMud1(int x, int y) { _data[x, y] = StageData.BACKGROUND_MUD_1; }
	public void SetBackgroundMud2(int x, int y) { _data[x, y] = StageData.BACKGROUND_MUD_2; }
	public void SetBackgroundMud3(int x, int y) { _data[x, y] = StageData.BACKGROUND_MUD_3; }
	public void SetBackgroundMud4(int x, int y) { _data[x, y] = StageData.BACKGROUND_MUD_4; }

	/// <summary>
	/// BackgroundBlockWall counts sun cells as wall too; BackgroundWallSingle only code 1.
	/// </summary>
	public bool BackgroundBlockWall(int x, int y) { return Is(x, y, 1) || Is(x, y, StageData.BACKGROUND_SUN); }
	public bool BackgroundWallSingle(int x, int y) { return Is(x, y, 1); }
	public bool BackgroundSun(int x, int y) { return Is(x, y, StageData.BACKGROUND_SUN); }
	public bool BackgroundBlockBlank(int x, int y) { return Is(x, y, 0); }
	public bool BackgroundBlockGold(int x, int y) { return Is(x, y, StageData.BACKGROUND_GOLD); }
	public bool BackgroundBlockBlankNoCube(int x, int y) { return Is(x, y, StageData.BACKGROUND_BLANK_NO_CUBE); }
	public bool BackgroundBlankNoCubeMud1(int x, int y) { return Is(x, y, 14); }
	public bool BackgroundBlankNoCubeMud2(int x, int y) { return Is(x, y, 15); }
	public bool BackgroundBlankNoCubeMud3(int x, int y) { return Is(x, y, 16); }
	public bool BackgroundBlankNoCubeMud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_BLANK_NO_CUBE_MUD_4); }
	public bool BackgroundMud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUD_1); }
	public bool BackgroundMud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUD_2); }
	public bool BackgroundMud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUD_3); }
	public bool BackgroundMud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUD_4); }
	public bool BackgroundMudAll(int x, int y) { return BackgroundMud1(x, y) || BackgroundMud2(x, y) || BackgroundMud3(x, y) || BackgroundMud4(x, y); }
	/// <summary>
	/// Mushroom codes 8 to 12 equal GemConsts.Cube_IceFruit1 to Cube_IceFruit5;
	/// BackgroundMushroomAll covers them inclusive.
	/// </summary>
	public bool BackgroundMushroom1(int x, int y) { return Is(x, y, 8); }
	public bool BackgroundMushroom2(int x, int y) { return Is(x, y, 9); }
	public bool BackgroundMushroom3(int x, int y) { return Is(x, y, 10); }
	public bool BackgroundMushroom4(int x, int y) { return Is(x, y, 11); }
	public bool BackgroundMushroom5(int x, int y) { return Is(x, y, 12); }
	public bool BackgroundMushroomAll(int x, int y) { return In(x, y, 8, 12); }
	public bool BackgroundBlankMushroom1Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_1_MUD_1); }
	public bool BackgroundBlankMushroom1Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_1_MUD_2); }
	public bool BackgroundBlankMushroom1Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_1_MUD_3); }
	public bool BackgroundBlankMushroom1Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_1_MUD_4); }
	public bool BackgroundBlankMushroom2Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_2_MUD_1); }
	public bool BackgroundBlankMushroom2Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_2_MUD_2); }
	public bool BackgroundBlankMushroom2Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_2_MUD_3); }
	public bool BackgroundBlankMushroom2Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_2_MUD_4); }
	public bool BackgroundBlankMushroom3Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_3_MUD_1); }
	public bool BackgroundBlankMushroom3Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_3_MUD_2); }
	public bool BackgroundBlankMushroom3Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_3_MUD_3); }
	public bool BackgroundBlankMushroom3Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_3_MUD_4); }
	public bool BackgroundBlankMushroom4Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_4_MUD_1); }
	public bool BackgroundBlankMushroom4Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_4_MUD_2); }
	public bool BackgroundBlankMushroom4Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_4_MUD_3); }
	public bool BackgroundBlankMushroom4Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_4_MUD_4); }
	public bool BackgroundBlankMushroom5Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_5_MUD_1); }
	public bool BackgroundBlankMushroom5Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_5_MUD_2); }
	public bool BackgroundBlankMushroom5Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_5_MUD_3); }
	public bool BackgroundBlankMushroom5Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_5_MUD_4); }
	/// <summary>
	/// Chain levels 1 to 5 are codes 3 to 7 here, the same codes the chain frame layer uses.
	/// </summary>
	public bool BackgroundBlockChain1(int x, int y) { return Is(x, y, 3); }
	public bool BackgroundBlockChain2(int x, int y) { return Is(x, y, 4); }
	public bool BackgroundBlockChain3(int x, int y) { return Is(x, y, 5); }
	public bool BackgroundBlockChain4(int x, int y) { return Is(x, y, 6); }
	public bool BackgroundBlockChain5(int x, int y) { return Is(x, y, 7); }
	public bool BackgroundChain1Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_1_MUD_1); }
	public bool BackgroundChain1Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_1_MUD_2); }
	public bool BackgroundChain1Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_1_MUD_3); }
	public bool BackgroundChain1Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_1_MUD_4); }
	public bool BackgroundChain2Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_2_MUD_1); }
	public bool BackgroundChain2Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_2_MUD_2); }
	public bool BackgroundChain2Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_2_MUD_3); }
	public bool BackgroundChain2Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_2_MUD_4); }
	public bool BackgroundChain3Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_3_MUD_1); }
	public bool BackgroundChain3Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_3_MUD_2); }
	public bool BackgroundChain3Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_3_MUD_3); }
	public bool BackgroundChain3Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_3_MUD_4); }
	public bool BackgroundChain4Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_4_MUD_1); }
	public bool BackgroundChain4Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_4_MUD_2); }
	public bool BackgroundChain4Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_4_MUD_3); }
	public bool BackgroundChain4Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_4_MUD_4); }
	public bool BackgroundChain5Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_5_MUD_1); }
	public bool BackgroundChain5Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_5_MUD_2); }
	public bool BackgroundChain5Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_5_MUD_3); }
	public bool BackgroundChain5Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_5_MUD_4); }
	public bool BackgroundCloudWall1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_1); }
	public bool BackgroundCloudWall2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_2); }
	public bool BackgroundCloudWall3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_3); }
	/// <summary>
	/// Cloud wall with mud codes run on from BACKGROUND_CLOUD_WALL_MUD: wall level w and mud level
	/// m sit at offset (w - 1) * 4 + m - 1, so wall 2 with mud 3 is + 6; BackgroundCloudWallAll
	/// takes offsets 0 to 11.
	/// </summary>
	public bool BackgroundCloudWall1Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_MUD + 0); }
	public bool BackgroundCloudWall1Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_MUD + 1); }
	public bool BackgroundCloudWall1Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_MUD + 2); }
	public bool BackgroundCloudWall1Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_MUD + 3); }
	public bool BackgroundCloudWall2Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_MUD + 4); }
	public bool BackgroundCloudWall2Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_MUD + 5); }
	public bool BackgroundCloudWall2Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_MUD + 6); }
	public bool BackgroundCloudWall2Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_MUD + 7); }
	public bool BackgroundCloudWall3Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_MUD + 8); }
	public bool BackgroundCloudWall3Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_MUD + 9); }
	public bool BackgroundCloudWall3Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_MUD + 10); }
	public bool BackgroundCloudWall3Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_MUD + 11); }
	public bool BackgroundCloudWallAll(int x, int y) { return BackgroundCloudWall1(x, y) || BackgroundCloudWall2(x, y) || BackgroundCloudWall3(x, y) || In(x, y, StageData.BACKGROUND_CLOUD_WALL_MUD, StageData.BACKGROUND_CLOUD_WALL_MUD + 11); }
	/// <summary>
	/// Cloud chain levels 1 to 3 are offsets 0 to 2 from BACKGROUND_CLOUD_CHAIN.
	/// </summary>
	public bool BackgroundCloudChain1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN + 0); }
	public bool BackgroundCloudChain2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN + 1); }
	public bool BackgroundCloudChain3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN + 2); }
	public bool BackgroundCloudChain1Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_1_MUD_1); }
	public bool BackgroundCloudChain1Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_1_MUD_2); }
	public bool BackgroundCloudChain1Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_1_MUD_3); }
	public bool BackgroundCloudChain1Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_1_MUD_4); }
	public bool BackgroundCloudChain2Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_2_MUD_1); }
	public bool BackgroundCloudChain2Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_2_MUD_2); }
	public bool BackgroundCloudChain2Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_2_MUD_3); }
	public bool BackgroundCloudChain2Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_2_MUD_4); }
	public bool BackgroundCloudChain3Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_3_MUD_1); }
	public bool BackgroundCloudChain3Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_3_MUD_2); }
	public bool BackgroundCloudChain3Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_3_MUD_3); }
	public bool BackgroundCloudChain3Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_3_MUD_4); }
	public bool BackgroundKey(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY); }
	public bool BackgroundKeyCloudChain1(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_1); }
	public bool BackgroundKeyCloudChain2(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_2); }
	public bool BackgroundKeyCloudChain3(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_3); }
	public bool BackgroundKeyCloudChain1Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_1); }
	public bool BackgroundKeyCloudChain1Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_2); }
	public bool BackgroundKeyCloudChain1Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_3); }
	public bool BackgroundKeyCloudChain1Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_4); }
	public bool BackgroundKeyCloudChain2Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_1); }
	public bool BackgroundKeyCloudChain2Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_2); }
	public bool BackgroundKeyCloudChain2Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_3); }
	public bool BackgroundKeyCloudChain2Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_4); }
	public bool BackgroundKeyCloudChain3Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_1); }
	public bool BackgroundKeyCloudChain3Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_2); }
	public bool BackgroundKeyCloudChain3Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_3); }
	public bool BackgroundKeyCloudChain3Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_4); }
	/// <summary>
	/// Cube6 chain levels 1 to 5 are offsets 0 to 4, which BackgroundCube6ChainAll covers.
	/// </summary>
	public bool BackgroundCube6Chain1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CUBE6_CHAIN + 0); }
	public bool BackgroundCube6Chain2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CUBE6_CHAIN + 1); }
	public bool BackgroundCube6Chain3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CUBE6_CHAIN + 2); }
	public bool BackgroundCube6Chain4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CUBE6_CHAIN + 3); }
	public bool BackgroundCube6Chain5(int x, int y) { return Is(x, y, StageData.BACKGROUND_CUBE6_CHAIN + 4); }
	public bool BackgroundCube6ChainAll(int x, int y) { return In(x, y, StageData.BACKGROUND_CUBE6_CHAIN, StageData.BACKGROUND_CUBE6_CHAIN + 4); }
	public bool BackgroundCube6CloudChain1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CUBE6_CLOUD_CHAIN + 0); }
	public bool BackgroundCube6CloudChain2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CUBE6_CLOUD_CHAIN + 1); }
	public bool BackgroundCube6CloudChain3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CUBE6_CLOUD_CHAIN + 2); }
	public bool BackgroundMusk1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_1); }
	public bool BackgroundMusk2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_2); }
	public bool BackgroundMusk3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_3); }
	public bool BackgroundMusk1Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_1_MUD_1); }
	public bool BackgroundMusk1Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_1_MUD_2); }
	public bool BackgroundMusk1Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_1_MUD_3); }
	public bool BackgroundMusk1Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_1_MUD_4); }
	public bool BackgroundMusk2Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_2_MUD_1); }
	public bool BackgroundMusk2Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_2_MUD_2); }
	public bool BackgroundMusk2Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_2_MUD_3); }
	public bool BackgroundMusk2Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_2_MUD_4); }
	public bool BackgroundMusk3Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_3_MUD_1); }
	public bool BackgroundMusk3Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_3_MUD_2); }
	public bool BackgroundMusk3Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_3_MUD_3); }
	public bool BackgroundMusk3Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_3_MUD_4); }
	public bool BackgroundDMusk(int x, int y) { return Is(x, y, StageData.BACKGROUND_D_MUSK); }
	public bool BackgroundDMuskMud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_D_MUSK_MUD_1); }
	public bool BackgroundDMuskMud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_D_MUSK_MUD_2); }
	public bool BackgroundDMuskMud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_D_MUSK_MUD_3); }
	public bool BackgroundDMuskMud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_D_MUSK_MUD_4); }
	public bool BackgroundSpreadIce(int x, int y) { return Is(x, y, StageData.BACKGROUND_SPREAD_ICE); }
	public bool BackgroundBlockEnemy1(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_1); }
	public bool BackgroundBlockEnemy2(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_2); }
	public bool BackgroundBlockEnemy3(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_3); }
	public bool BackgroundBlockEnemyAll(int x, int y) { return BackgroundBlockEnemy1(x, y) || BackgroundBlockEnemy2(x, y) || BackgroundBlockEnemy3(x, y); }
	public bool BackgroundEnemy1Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_1_MUD_1); }
	public bool BackgroundEnemy1Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_1_MUD_2); }
	public bool BackgroundEnemy1Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_1_MUD_3); }
	public bool BackgroundEnemy1Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_1_MUD_4); }
	public bool BackgroundEnemy2Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_2_MUD_1); }
	public bool BackgroundEnemy2Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_2_MUD_2); }
	public bool BackgroundEnemy2Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_2_MUD_3); }
	public bool BackgroundEnemy2Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_2_MUD_4); }
	public bool BackgroundEnemy3Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_3_MUD_1); }
	public bool BackgroundEnemy3Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_3_MUD_2); }
	public bool BackgroundEnemy3Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_3_MUD_3); }
	public bool BackgroundEnemy3Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_3_MUD_4); }
	public bool BackgroundBlankFruitBug(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG); }
	/// <summary>
	/// Bug chain levels 1 to 5 are offsets 0 to 4 from BACKGROUND_BUG_CHAIN_1.
	/// </summary>
	public bool BackgroundBugChain1(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_CHAIN_1 + 0); }
	public bool BackgroundBugChain2(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_CHAIN_1 + 1); }
	public bool BackgroundBugChain3(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_CHAIN_1 + 2); }
	public bool BackgroundBugChain4(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_CHAIN_1 + 3); }
	public bool BackgroundBugChain5(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_CHAIN_1 + 4); }
	public bool BackgroundBugMud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_MUD_1); }
	public bool BackgroundBugMud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_MUD_2); }
	public bool BackgroundBugMud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_MUD_3); }
	public bool BackgroundBugMud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_MUD_4); }
	/// <summary>
	/// Plain bombs of colour 1, 2, 3 and 5 are offsets 0 to 3 from BACKGROUND_BOMB. Chained ones
	/// use five codes per bomb in that order: bomb slot b (0 for colour 1 up to 3 for colour 5)
	/// with chain level c is BACKGROUND_BOMB_CHAIN + b * 5 + c - 1, e.g. bomb 3 chain 2 is + 11.
	/// </summary>
	public bool BackgroundBomb1(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB + 0); }
	public bool BackgroundBomb1Chain1(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 0); }
	public bool BackgroundBomb1Chain2(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 1); }
	public bool BackgroundBomb1Chain3(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 2); }
	public bool BackgroundBomb1Chain4(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 3); }
	public bool BackgroundBomb1Chain5(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 4); }
	public bool BackgroundBomb2(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB + 1); }
	public bool BackgroundBomb2Chain1(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 5); }
	public bool BackgroundBomb2Chain2(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 6); }
	public bool BackgroundBomb2Chain3(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 7); }
	public bool BackgroundBomb2Chain4(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 8); }
	public bool BackgroundBomb2Chain5(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 9); }
	public bool BackgroundBomb3(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB + 2); }
	public bool BackgroundBomb3Chain1(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 10); }
	public bool BackgroundBomb3Chain2(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 11); }
	public bool BackgroundBomb3Chain3(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 12); }
	public bool BackgroundBomb3Chain4(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 13); }
	public bool BackgroundBomb3Chain5(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 14); }
	public bool BackgroundBomb5(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB + 3); }
	public bool BackgroundBomb5Chain1(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 15); }
	public bool BackgroundBomb5Chain2(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 16); }
	public bool BackgroundBomb5Chain3(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 17); }
	public bool BackgroundBomb5Chain4(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 18); }
	public bool BackgroundBomb5Chain5(int x, int y, out int counter) { counter = BOMB_COUNTER; return Is(x, y, StageData.BACKGROUND_BOMB_CHAIN + 19); }
	public bool BackgroundFlower1(int x, int y) { return Is(x, y, StageData.BACKGROUND_FLOWER_1); }
	public bool BackgroundPumpkin2(int x, int y) { return Is(x, y, StageData.BACKGROUND_PUMPKIN_2); }
	public bool BackgroundHoneyPot1(int x, int y) { return Is(x, y, StageData.BACKGROUND_HONEY_POT + 0); }
	public bool BackgroundHoneyPot2(int x, int y) { return Is(x, y, StageData.BACKGROUND_HONEY_POT + 1); }
	public bool BackgroundHoneyPot3(int x, int y) { return Is(x, y, StageData.BACKGROUND_HONEY_POT + 2); }
	public bool BackgroundHoney(int x, int y) { return Is(x, y, StageData.BACKGROUND_HONEY); }
	public bool BackgroundBlockBlankTrappedFruit(int x, int y) { return Is(x, y, StageData.BACKGROUND_TRAPPED_FRUIT); }
	public bool BackgroundBlockTrappedInMudFruit(int x, int y) { return Is(x, y, StageData.BACKGROUND_TRAPPED_IN_MUD_FRUIT); }
	/// <summary>
	/// Any of the three foam ranges, each inclusive: the 1_1 to 6_6 foams, the Normal foams and the
	/// FIX foams.
	/// </summary>
	public bool BackgroundFoamBlocksAll(int x, int y) { return In(x, y, StageData.BACKGROUND_FOAMBLOCK_1_1, StageData.BACKGROUND_FOAMBLOCK_6_6) || In(x, y, StageData.BACKGROUND_FOAMBLOCK_Normal_1, StageData.BACKGROUND_FOAMBLOCK_Normal_6) || In(x, y, StageData.BACKGROUND_FOAMBLOCK_FIX_1, StageData.BACKGROUND_FOAMBLOCK_FIX_6); }
	public bool BackgroundWasher(int x, int y) { return Is(x, y, StageData.BACKGROUND_WASHER); }
	public bool BackgroundSoap(int x, int y) { return Is(x, y, StageData.BACKGROUND_SOAP); }
	/// <summary>
	/// Ranges are inclusive: four candy box codes, and candy pots from 1_1 to 6_4.
	/// </summary>
	public bool BackgroundCandyBox(int x, int y) { return In(x, y, StageData.BACKGROUND_CANDY_BOX_1, StageData.BACKGROUND_CANDY_BOX_4); }
	public bool BackgroundCandyPot(int x, int y) { return In(x, y, StageData.BACKGROUND_CANDY_POT_1_1, StageData.BACKGROUND_CANDY_POT_6_4); }
	/// <summary>
	/// These objects are stored in the main layer under their GemConsts cube type.
	/// </summary>
	public bool BackgroundBall(int x, int y) { return Is(x, y, GemConsts.Cube_Ball); }
	public bool BackgroundBallSpot(int x, int y) { return Is(x, y, GemConsts.Cube_BallSpot); }
	public bool BackgroundPiggy(int x, int y) { return In(x, y, GemConsts.Cube_Piggy1, GemConsts.Cube_Piggy3); }
	public bool BackgroundUFO(int x, int y) { return Is(x, y, GemConsts.Cube_Glue1) || Is(x, y, GemConsts.Cube_Glue2); }
	public bool BackgroundHat(int x, int y) { return In(x, y, GemConsts.Cube_Hat1, GemConsts.Cube_Hat6) || Is(x, y, GemConsts.Cube_HatUniversal); }
	public bool BackgroundWindmill(int x, int y) { return Is(x, y, GemConsts.Cube_WindHouse) || Is(x, y, GemConsts.Cube_WindNoHouse); }
	public bool BackgroundWindmill5(int x, int y) { return Is(x, y, StageData.BACKGROUND_WINDMILL_5); }
	public bool BackgroundEggy(int x, int y) { return In(x, y, GemConsts.Cube_EggyJumper1, GemConsts.Cube_EggyJumper3); }
	public bool BackgroundEggyPot(int x, int y) { return Is(x, y, StageData.BACKGROUND_EGGY_POT); }
	/// <summary>
	/// 2x2 objects fill four cells with four codes, base, Top, Right and TopRight, so each cell of
	/// the object is told apart by its own code.
	/// </summary>
	public bool BackgroundBowlingTop(int x, int y) { return Is(x, y, GemConsts.Cube_Bowling2); }
	public bool BackgroundBowlingRight(int x, int y) { return Is(x, y, GemConsts.Cube_Bowling3); }
	public bool BackgroundBowlingTopRight(int x, int y) { return Is(x, y, GemConsts.Cube_Bowling4); }
	public bool BackgroundPan(int x, int y) { return Is(x, y, GemConsts.Cube_Pan1); }
	public bool BackgroundPanTop(int x, int y) { return Is(x, y, GemConsts.Cube_Pan2); }
	public bool BackgroundPanRight(int x, int y) { return Is(x, y, GemConsts.Cube_Pan3); }
	public bool BackgroundPanTopRight(int x, int y) { return Is(x, y, GemConsts.Cube_Pan4); }
	public bool BackgroundBear(int x, int y) { return Is(x, y, GemConsts.Cube_Bear1); }
	public bool BackgroundBearTop(int x, int y) { return Is(x, y, GemConsts.Cube_Bear2); }
	public bool BackgroundBearRight(int x, int y) { return Is(x, y, GemConsts.Cube_Bear3); }
	public bool BackgroundBearTopRight(int x, int y) { return Is(x, y, GemConsts.Cube_Bear4); }
	/// <summary>
	/// The All forms take the whole inclusive run of four codes, so they match any of the four
	/// cells.
	/// </summary>
	public bool BackgroundBowlingAll(int x, int y) { return In(x, y, GemConsts.Cube_Bowling1, GemConsts.Cube_Bowling4); }
	public bool BackgroundPanAll(int x, int y) { return In(x, y, GemConsts.Cube_Pan1, GemConsts.Cube_Pan4); }
	public bool BackgroundBear20(int x, int y) { return Is(x, y, 777); }
	public bool BackgroundBear30(int x, int y) { return Is(x, y, 778); }
	public bool BackgroundBear40(int x, int y) { return Is(x, y, 779); }
	/// <summary>
	/// Besides the four bear cells, codes 777 to 779 also count as bear.
	/// </summary>
	public bool BackgroundBearAll(int x, int y) { return In(x, y, GemConsts.Cube_Bear1, GemConsts.Cube_Bear4) || In(x, y, 777, 779); }

	// 帧层: mud, sand, chains and colour cells hold their value; borders hold right level + bottom level * 10 (5 = fixed)
	public bool BackgroundFrameMud1(int x, int y) { return Frame (_dataMud, x, y) == StageData.BACKGROUND_MUD_1; }
	/// <summary>
	/// Frame mud uses the same mud codes as the main layer, read from the mud layer.
	/// </summary>
	public bool BackgroundFrameMud2(int x, int y) { return Frame (_dataMud, x, y) == StageData.BACKGROUND_MUD_2; }
	public bool BackgroundFrameMud3(int x, int y) { return Frame (_dataMud, x, y) == StageData.BACKGROUND_MUD_3; }
	public bool BackgroundFrameMud4(int x, int y) { return Frame (_dataMud, x, y) == StageData.BACKGROUND_MUD_4; }
	/// <summary>
	/// GetGatherNum counts cells still holding either sand level as sand left.
	/// </summary>
	public bool BackgroundFrameSand1(int x, int y) { return Frame (_dataSand, x, y) == StageData.FRAME_SAND_1; }
	public bool BackgroundFrameSand2(int x, int y) { return Frame (_dataSand, x, y) == StageData.FRAME_SAND_2; }
	public bool BackgroundFrameSandAll(int x, int y) { return BackgroundFrameSand1 (x, y) || BackgroundFrameSand2 (x, y); }
	/// <summary>
	/// The sand setters index directly; a cell outside the board throws.
	/// </summary>
	public void SetBackgroundFrameSand0(int x, int y) { _dataSand[x, y] = 0; }
	public void SetBackgroundFrameSand1(int x, int y) { _dataSand[x, y] = StageData.FRAME_SAND_1; }
	public void SetBackgroundFrameSand2(int x, int y) { _dataSand[x, y] = StageData.FRAME_SAND_2; }
	public bool BackgroundFrameChain1(int x, int y) { return Frame (_dataChain, x, y) == 3; }
	public bool BackgroundFrameChain2(int x, int y) { return Frame (_dataChain, x, y) == 4; }
	public bool BackgroundFrameChain3(int x, int y) { return Frame (_dataChain, x, y) == 5; }
	public bool BackgroundFrameChain4(int x, int y) { return Frame (_dataChain, x, y) == 6; }
	public bool BackgroundFrameChain5(int x, int y) { return Frame (_dataChain, x, y) == 7; }
	/// <summary>
	/// Any non-zero colour code counts.
	/// </summary>
	public bool BackgroundFrameColor(int x, int y) { return Frame (_dataColor, x, y) != 0; }

	/// <summary>
	/// The right level is value % 10 and the bottom level value / 10: 32 has right level 2 and
	/// bottom level 3; 55 has both borders fixed.
	/// </summary>
	public bool BackgroundFrameBorderRight1(int x, int y) { return Frame (_dataBorder, x, y) % 10 == 1; }
	public bool BackgroundFrameBorderRight2(int x, int y) { return Frame (_dataBorder, x, y) % 10 == 2; }
	public bool BackgroundFrameBorderRight3(int x, int y) { return Frame (_dataBorder, x, y) % 10 == 3; }
	public bool BackgroundFrameBorderRight4(int x, int y) { return Frame (_dataBorder, x, y) % 10 == 4; }
	public bool BackgroundFrameBorderRightFix(int x, int y) { return Frame (_dataBorder, x, y) % 10 == 5; }
	public bool BackgroundFrameBorderBottom1(int x, int y) { return Frame (_dataBorder, x, y) / 10 == 1; }
	public bool BackgroundFrameBorderBottom2(int x, int y) { return Frame (_dataBorder, x, y) / 10 == 2; }
	public bool BackgroundFrameBorderBottom3(int x, int y) { return Frame (_dataBorder, x, y) / 10 == 3; }
	public bool BackgroundFrameBorderBottom4(int x, int y) { return Frame (_dataBorder, x, y) / 10 == 4; }
	public bool BackgroundFrameBorderBottomFix(int x, int y) { return Frame (_dataBorder, x, y) / 10 == 5; }
	/// <summary>
	/// Right setters keep the bottom digit: 32 becomes 30 with Right0 or 31 with Right1.
	/// </summary>
	public void SetBackgroundFrameBorderRight0(int x, int y) { _dataBorder[x, y] = _dataBorder[x, y] / 10 * 10; }
	public void SetBackgroundFrameBorderRight1(int x, int y) { _dataBorder[x, y] = _dataBorder[x, y] / 10 * 10 + 1; }
	public void SetBackgroundFrameBorderRight2(int x, int y) { _dataBorder[x, y] = _dataBorder[x, y] / 10 * 10 + 2; }
	public void SetBackgroundFrameBorderRight3(int x, int y) { _dataBorder[x, y] = _dataBorder[x, y] / 10 * 10 + 3; }
	/// <summary>
	/// Bottom setters keep the right digit: 32 becomes 2 with Bottom0 or 12 with Bottom1.
	/// </summary>
	public void SetBackgroundFrameBorderBottom0(int x, int y) { _dataBorder[x, y] = _dataBorder[x, y] % 10; }
	public void SetBackgroundFrameBorderBottom1(int x, int y) { _dataBorder[x, y] = _dataBorder[x, y] % 10 + 10; }
	public void SetBackgroundFrameBorderBottom2(int x, int y) { _dataBorder[x, y] = _dataBorder[x, y] % 10 + 20; }
	public void SetBackgroundFrameBorderBottom3(int x, int y) { _dataBorder[x, y] = _dataBorder[x, y] % 10 + 30; }

	// conveyor arrows: 1 up, 2 down, 3 left, 4 right; + 10 the first cell of a belt, + 20 its last cell,
	// whose cube goes back to the first cell (the out values of an end are its start, those of a start its end)
	bool Find(int[,] layer, int value, out int toX, out int toY)
	{
		// Scans row by row from x = 0 and stops at the first cell holding value, using the out
		// parameters themselves as loop counters; the first match is the lowest row, then the
		// lowest column.
		for (toX = 0; toX < _row; toX++) {
			for (toY = 0; toY < _colum; toY++) {
				if (layer[toX, toY] == value) {
					return true;
				}
			}
		}
		// Not found: toX has run to _row and toY is set to 0, so the out cell (_row, 0) lies
		// outside the board and only the bool tells whether it is real.
		toY = 0;
		return false;
	}
	/// <summary>
	/// Plain arrow codes 1 to 4 do not match start or end cells, whose codes are 11 to 14 and 21 to
	/// 24.
	/// </summary>
	public bool BackgroundFrameArrowUp(int x, int y) { return Frame (_dataArrow, x, y) == 1; }
	public bool BackgroundFrameArrowDown(int x, int y) { return Frame (_dataArrow, x, y) == 2; }
	public bool BackgroundFrameArrowLeft(int x, int y) { return Frame (_dataArrow, x, y) == 3; }
	public bool BackgroundFrameArrowRight(int x, int y) { return Frame (_dataArrow, x, y) == 4; }
	/// <summary>
	/// Each start or end query looks up its partner code (start + 10 or end - 10) before testing
	/// the cell, whatever the cell holds, and drops whether it was found: with no partner the out
	/// cell is (_row, 0).
	/// </summary>
	public bool BackgroundFrameArrowUpStart(int x, int y, out int toX, out int toY) { Find (_dataArrow, 21, out toX, out toY); return Frame (_dataArrow, x, y) == 11; }
	public bool BackgroundFrameArrowDownStart(int x, int y, out int toX, out int toY) { Find (_dataArrow, 22, out toX, out toY); return Frame (_dataArrow, x, y) == 12; }
	public bool BackgroundFrameArrowLeftStart(int x, int y, out int toX, out int toY) { Find (_dataArrow, 23, out toX, out toY); return Frame (_dataArrow, x, y) == 13; }
	public bool BackgroundFrameArrowRightStart(int x, int y, out int toX, out int toY) { Find (_dataArrow, 24, out toX, out toY); return Frame (_dataArrow, x, y) == 14; }
	public bool BackgroundFrameArrowUpEnd(int x, int y, out int toX, out int toY) { Find (_dataArrow, 11, out toX, out toY); return Frame (_dataArrow, x, y) == 21; }
	public bool BackgroundFrameArrowDownEnd(int x, int y, out int toX, out int toY) { Find (_dataArrow, 12, out toX, out toY); return Frame (_dataArrow, x, y) == 22; }
	public bool BackgroundFrameArrowLeftEnd(int x, int y, out int toX, out int toY) { Find (_dataArrow, 13, out toX, out toY); return Frame (_dataArrow, x, y) == 23; }
	public bool BackgroundFrameArrowRightEnd(int x, int y, out int toX, out int toY) { Find (_dataArrow, 14, out toX, out toY); return Frame (_dataArrow, x, y) == 24; }

	// volution portals: 100 + k the entry of pair k, 200 + k its exit; an exit gives the cell of its entry
	public bool BackgroundFrameVolumIn(int x, int y, out int index, out int end)
	{
		// Entry codes 100 to 199 give pair index 0 to 99, and end is the exit code, not a cell:
		// 105 gives index 5 and end 205. An empty cell gives -100 and false.
		index = Frame (_dataVolution, x, y) - 100;
		end = index + 200;
		return index >= 0 && index < 100;
	}

	public bool BackgroundFrameVolumOut(int x, int y, out int fromX, out int fromY)
	{
		// An exit code looks up its entry code one hundred lower: 205 finds the first cell holding
		// 105, and the answer is false when no such cell exists.
		int value = Frame (_dataVolution, x, y);
		// Zeroed first because && may skip Find, and out values must be set on every path.
		fromX = fromY = 0;
		return value >= 200 && Find (_dataVolution, value - 100, out fromX, out fromY);
	}
}
