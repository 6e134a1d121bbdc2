/*
 * Holds GameCube's state and a set of type predicates that all read the one _type field. Awake
 * caches the Background child's sprite and rotation, and lazy properties then find each named
 * child sprite or create a blank one on first read. Simple predicates compare _type against
 * GemConsts or CubeType values, or look it up in the foam, candy-pot and hat tables to get a
 * colour and a level. Behaviour sets are built from those predicates plus the chain, musk, trap
 * and power state, and the engine uses them to decide what can be dragged, targeted, moved or
 * reshuffled. OrigPosition and UpdateEggyPotAnim need Awake to have found the background.
 */
using UnityEngine;

// GameCube's state, the prefabs a scene fills, the type predicates and the few methods the other parts call.
// Sprites a prefab would hold are children of the cube, found or made blank the first time they are read.
public partial class GameCube : MonoBehaviour
{
	// prefabs (inspector fields)
	public GameObject DestroyEffectCube1, DestroyEffectCube2, DestroyEffectCube3, DestroyEffectCube4, DestroyEffectCube5, DestroyEffectCube6;
	public GameObject DestroyingEffectPrefab, EggBulletPrefab, FruitChainPrefab, GatherBulletPrefab, TrappedPrefab, TrappedLabelPrefab;
	public GameObject bombCounterLabelPrefab, bombEffectPrefab, bombPowerStarBurstPrefab, bombSplashPrefab, boost2BulletPrefab, chainDestroyPrefab;
	public GameObject cloudDestroyPrefab, cubeDestroyStarBurstPrefab, cubeLinePrefab, cubePowerPrefab, eggGrowStarPrefab, fruitTrappedBulletPrefab;
	public GameObject muskDestroyPrefab, superPowerLightPrefab;
	public bool testCube;
	public UILabel testLabel;

	// place, type, movement
	private int _xCo = -1, _yCo = -1, _lastCOX = -1, _lastCOY = -1, _lastXTemp = -1, _lastYTemp = -1;
	/// <summary>
	/// Every predicate below reads this one value. A cube's kind, which part of a 2x2 object it is,
	/// and its foam, pot or hat colour and level are all encoded in it.
	/// </summary>
	private int _type;
	private bool _moving, _falling, _falled, _fallingClear, _pendingFall, _pendingSlide, _fruitsDragFlag, _fruitsMoveFlag, _press;
	private int _pendingFallFrameCount, _pendingSlideFrameIndex, _pendingSlideX, _pendingSlideY;
	private float _moveSpeed, _speedFactor = 1f;
	private Vector3 _touchStartPosition, lastPosition, _arrowMovingHalfPos, volutionP1, volutionP2;
	private int _arrowMovingDirection;
	private bool _arrowMovingHalfFlag, _volutionHalfFlag, _volutionMovingFlag;
	private bool _reinitFlying;
	private int _reinitFlyFrameIndex, _reinitFlyDirectionX, _reinitFlyDirectionY;

	// destroying
	private bool _destroying, _pendingDestroy, _pendingDiamondGather, haveDestroyed, haveDestroyedByPower, powerFruitsLiveOneStepFlag;
	private int _pendingDestroyFrameCount, _pendingDiamondFrameIndex, _delayFrames, destroyedTimesThisRound;
	private bool _selected, _covered;
	private int _selectedType;

	// power cubes and their tips
	private bool _powerBomb, _powerBomb5, _powerDestroyAll, _powerDestroyColum, _powerDestroyCross, _powerDestroyRow, _powerDestroyThisType;
	private bool _powerFlag, _powerToBeFlag, _powerTipsFlag, _powerTipsAlphaIncreaseFlag;
	private int _powerFrameIndex, _powerTipsType, _powerTipsTargetBlockNum, _cubePowerDirection;
	private GameCube _powerTipsTargetCube;
	private GameObject _cubePowerObj;
	private UISprite _powerTipsSprite, _cubeBackgroundSprite, _cubeLine, _muskSprite, _spreadIceSprite;
	private Quaternion cubeLineOrigRotation, _muskOrigRotation;
	/// <summary>
	/// Both indexes start at -1, and GetCubeRandomIndex returns -1 until something assigns
	/// _cubeRandomIndex.
	/// </summary>
	private int _cubeRandomIndex = -1, _cubeDiamondIndex = -1, _fruitScore;

	// overlays: chains, musk, trap, bomb counter
	private int chainType, muskType;
	private int _muskMoveType, _muskMoveFrameIndex, _muskMoveDirection;
	private bool _trapped, _trappedFill;
	private int _trappedType, _trappedCredit, _targetTrappedCredit;
	private UIFilledSprite _trappedFillSprite;
	private UILabel _trappedLabel, _bombCounterLabel;
	private int _bombCounter;
	private bool _bombLabelDownFlag, _bombLabelUpFlag;
	private bool _colorTypeChanging, _colorTypeChangingDownFlag, _colorTypeChangedFlag;

	// objects of the stage
	private bool _eggGrowFlag;
	private int _eggBulletNum, _liveLives;
	private GameCube _lastEggScript, _panBaseCube, _bearBaseCube;
	/// <summary>
	/// The washer, ball spot, bowling and pan levels start at 1. The eggy pot and bear start at 0,
	/// which UpdateEggyPotAnim reads as the plain sprite.
	/// </summary>
	private int _washerLevel = 1, _ballSpotLevel = 1, _eggyPotLevel, _bowlingLevel = 1, _panLevel = 1, _bearLevel, _bearMaxLevel, _bearAttackCounter = 3;
	private int _bowlingFrameIndex, _panFrameIndex, _bearFrameIndex, _flowerRotateFrameIndex;
	private bool _bowlingShakeFlag, _panShakeFlag, _bearShakeFlag, _flowerRotating;
	private float _bowlingShakeGap, _panShakeGap, _bearShakeGap;
	private int _windmillSecNum;
	private float _windmillRotateSpeed;
	private bool _windmillSec1Flag, _windmillSec2Flag, _windmillSec3Flag, _windmillSec4Flag, _windmillSec5Flag, _windmillSec6Flag;

	// sniff animations
	private int _sniff, shakeSniffIndex;
	private bool _sniffFlag, _backupedPos;
	private float _sniffHorAmt, _sniffHorAmtMax = 0.1f;
	private Vector3 _sniffOriPosition, _sniffOriScale = Vector3.one;
	private Quaternion _sniffOriRotate;
	private bool sniffFallJumpDirection, sniffSelectJumpDirection, sniffStageJumpDirection, sniffDragSwipeDirection, sniffDestroyScaleDirection;
	private bool sniffOutputIncreaseDirection, sniffDragSwipMagicFlag, sniffDragSwiping, sniffDragSwipLeft, sniffHintFlag;
	private int sniffFallJumpScaleTimes, sniffSelectJumpScaleTimes, sniffStageJumpScaleTimes, sniffDragSwipeScaleTimes, sniffOutputIncreaseScaleTimes;
	private int sniffDestroyScaleTimes = 1, sniffHintTimes, maxSniffHintTimes, sniffHintDirection, sniffHintFrameIndex;
	/// <summary>
	/// The scale amounts start at 1, a factor that leaves a scale unchanged.
	/// </summary>
	private float sniffFallJumpWScaleAmt = 1f, sniffSelectJumpWScaleAmt = 1f, sniffStageJumpWScaleAmt = 1f, sniffDragSwipeWScaleAmt = 1f;
	private float sniffOutputIncreaseAmt = 1f, sniffOutputIncreaseWScaleAmt = 1f, sniffDestroyScaleAmt = 1f, sniffStageJumpScaleStep = 0.02f;

	// the public face
	public bool Focus, MatchRowFlag, MatchColumFlag, PiggyTarget, PumpkinTarget;
	public int OutputNum = 1;
	/// <summary>
	/// Covered and CoveredEx write the same _covered field. CoveredEx has no getter, so reads
	/// always go through Covered.
	/// </summary>
	public bool Covered { get { return _covered; } set { _covered = value; } }
	public bool CoveredEx { set { _covered = value; } }

	// sprites of the objects that a prefab would hold: the background's own place, and children made when first read
	private Quaternion origRotation, _washerOrigRotation, _bowlingBallOrigRotation;
	/// <summary>
	/// These double-underscore fields back the lazy properties below. Read the single-underscore
	/// properties instead, so the child is found or made before it is used.
	/// </summary>
	private UISprite __washerSprite, __piggySprite, __ballSpotSprite, __bearLifeBarBg_1, __bearLifeBarBg_2, __bearLifeBarBg_3, __bearLifeBarBg_4;
	private UISprite __windmillSec1, __windmillSec2, __windmillSec3, __windmillSec4, __windmillSec5_1, __windmillSec5_2, __windmillSec6;
	private UIFilledSprite __bearLifeBarFg_1, __bearLifeBarFg_2, __bearLifeBarFg_3, __bearLifeBarFg_4;
	private UISprite[] __panSprites, __bowlingBallSprites;
	private GameObject __windmillWrapperObj;

	/// <summary>
	/// With no Background child, _cubeBackgroundSprite stays null and the rotation fields keep
	/// their default values.
	/// </summary>
	void Awake()
	{
		Transform bg = transform.Find("Background");
		if (bg == null) return;
		_cubeBackgroundSprite = bg.GetComponent(typeof(UISprite)) as UISprite;
		// The chained assignment copies one Quaternion struct into all three fields, so changing
		// one later leaves the other two as they were.
		origRotation = _washerOrigRotation = _bowlingBallOrigRotation = bg.localRotation;
	}

	// where the background sits before a 2x2 object first shakes it (SetCubeType has placed it by then)
	private Vector3? __origPosition;
	/// <summary>
	/// The first read caches the background's local position, and later reads return that value
	/// even after the background has moved, so a shake can return to it. The first read must come
	/// before any shake moves the background.
	/// </summary>
	private Vector3 OrigPosition { get { if (__origPosition == null) __origPosition = _cubeBackgroundSprite.transform.localPosition; return __origPosition.Value; } }
	/// <summary>
	/// All three return the one cached OrigPosition, so whichever 2x2 object reads first fixes the
	/// origin for the others.
	/// </summary>
	private Vector3 _bearOrigPosition { get { return OrigPosition; } }
	private Vector3 _panOrigPosition { get { return OrigPosition; } }
	private Vector3 _bowlingOrigPosition { get { return OrigPosition; } }

	/// <summary>
	/// The lookup runs in three steps: return the cached component if there is one; otherwise find
	/// a direct child by name and cache its T; otherwise create a child GameObject, add T and set
	/// its alpha. For example, the first read of _windmillSec1 with no WindmillSec1 child creates
	/// one at alpha 0, and later reads return the cached field.
	/// </summary>
	T Child<T>(ref T field, string name, float alpha = 1f) where T : UISprite
	{
		if (field != null) return field;
		Transform t = transform.Find(name);
		// If a found child has no T component, field stays null and every later read searches
		// again.
		if (t != null) return field = t.GetComponent(typeof(T)) as T;
		GameObject go = new GameObject(name);
		// Parenting to the cube makes the new object a direct child, so transform.Find can locate
		// it and it moves with the cube.
		go.transform.parent = transform;
		field = go.AddComponent(typeof(T)) as T;
		// Only a newly made sprite gets this alpha; a found child keeps its own.
		field.alpha = alpha;
		return field;
	}

	/// <summary>
	/// Builds n sprites through Child, passing a throwaway local for each so that the array, not
	/// separate fields, holds them. The array is cached after the first call, so later calls ignore
	/// name and n.
	/// </summary>
	UISprite[] Children(ref UISprite[] field, string name, int n)
	{
		if (field != null) return field;
		UISprite[] a = new UISprite[n];
		// Names are 1-based: i = 0 gives BowlingBall1, and for the pan, i = 5 gives PanBall6.
		for (int i = 0; i < n; i++) { UISprite s = null; a[i] = Child(ref s, name + (i + 1)); }
		return field = a;
	}

	private UISprite _washerSprite { get { return Child(ref __washerSprite, "Washer"); } }
	private UISprite _piggySprite { get { return Child(ref __piggySprite, "Piggy"); } }
	private UISprite _ballSpotSprite { get { return Child(ref __ballSpotSprite, "BallSpot"); } }
	private UISprite _bearLifeBarBg_1 { get { return Child(ref __bearLifeBarBg_1, "BearLifeBarBg1"); } }
	private UISprite _bearLifeBarBg_2 { get { return Child(ref __bearLifeBarBg_2, "BearLifeBarBg2"); } }
	private UISprite _bearLifeBarBg_3 { get { return Child(ref __bearLifeBarBg_3, "BearLifeBarBg3"); } }
	private UISprite _bearLifeBarBg_4 { get { return Child(ref __bearLifeBarBg_4, "BearLifeBarBg4"); } }
	private UIFilledSprite _bearLifeBarFg_1 { get { return Child(ref __bearLifeBarFg_1, "BearLifeBarFg1"); } }
	private UIFilledSprite _bearLifeBarFg_2 { get { return Child(ref __bearLifeBarFg_2, "BearLifeBarFg2"); } }
	private UIFilledSprite _bearLifeBarFg_3 { get { return Child(ref __bearLifeBarFg_3, "BearLifeBarFg3"); } }
	private UIFilledSprite _bearLifeBarFg_4 { get { return Child(ref __bearLifeBarFg_4, "BearLifeBarFg4"); } }
	/// <summary>
	/// Windmill section sprites made from nothing start at alpha 0, hidden, until something raises
	/// their alpha.
	/// </summary>
	private UISprite _windmillSec1 { get { return Child(ref __windmillSec1, "WindmillSec1", 0f); } }
	private UISprite _windmillSec2 { get { return Child(ref __windmillSec2, "WindmillSec2", 0f); } }
	private UISprite _windmillSec3 { get { return Child(ref __windmillSec3, "WindmillSec3", 0f); } }
	private UISprite _windmillSec4 { get { return Child(ref __windmillSec4, "WindmillSec4", 0f); } }
	private UISprite _windmillSec5_1 { get { return Child(ref __windmillSec5_1, "WindmillSec5_1", 0f); } }
	private UISprite _windmillSec5_2 { get { return Child(ref __windmillSec5_2, "WindmillSec5_2", 0f); } }
	private UISprite _windmillSec6 { get { return Child(ref __windmillSec6, "WindmillSec6", 0f); } }
	private UISprite[] _panSprites { get { return Children(ref __panSprites, "PanBall", 6); } }
	private UISprite[] _bowlingBallSprites { get { return Children(ref __bowlingBallSprites, "BowlingBall", 10); } }
	private Vector3[] __panBallOrigPosition, __bowlingBallOrigPosition;
	/// <summary>
	/// The positions are captured once, from wherever the sprites sit at the first read. Reading
	/// this after the balls have moved would store the moved positions as the origins.
	/// </summary>
	private Vector3[] _panBallOrigPosition { get { return __panBallOrigPosition ?? (__panBallOrigPosition = System.Array.ConvertAll(_panSprites, s => s.transform.localPosition)); } }
	private Vector3[] _bowlingBallOrigPosition { get { return __bowlingBallOrigPosition ?? (__bowlingBallOrigPosition = System.Array.ConvertAll(_bowlingBallSprites, s => s.transform.localPosition)); } }
	private GameObject _windmillWrapperObj {
		get {
			// Unity's null check also treats a destroyed wrapper as null, so the wrapper is found
			// or made again.
			if (__windmillWrapperObj == null) {
				Transform t = transform.Find("WindmillWrapper");
				__windmillWrapperObj = t != null ? t.gameObject : new GameObject("WindmillWrapper");
				// This runs for a found child too, which is already under the cube and so stays
				// where it is.
				__windmillWrapperObj.transform.parent = transform;
			}
			return __windmillWrapperObj;
		}
	}

	// methods other parts call
	public int GetCubeRandomIndex() { return _cubeRandomIndex; }

	// a pan takes any fruit; its own parts pass its type on to it
	public int GetPanOfCubeType() { return _type; }

	// no label shows the output number on a cube: nothing to hide or refresh
	public void HideOutputNum() { }
	public void OutputUpdate() { }

	// the idle hint: the cubes of a group that can pop jump
	public void ShowHint() { SniffSelectJump(); }

	public void UpdateDragHighlightScale() { }

	/// <summary>
	/// Only an eggy pot's sprite changes. For example, level 0 uses CubeEggyPot and level 3 gives
	/// CubeEggyPot3.
	/// </summary>
	public void UpdateEggyPotAnim()
	{
		if (!IsEggyPotCube()) return;
		_cubeBackgroundSprite.spriteName = _eggyPotLevel > 0 ? "CubeEggyPot" + _eggyPotLevel : "CubeEggyPot";
	}

	/// <summary>
	/// The first call creates the Piggy child if the cube has none, then shows the animation sprite
	/// fully opaque.
	/// </summary>
	public void InitPiggyAnimSprite()
	{
		_piggySprite.spriteName = "CubePiggyAnim";
		_piggySprite.alpha = 1f;
	}

	// a flying power lands on the cube and turns it into that power
	public void NotifyCubePowerGen(GameObject powerObj, int powerType)
	{
		// The power change is applied before the flying object goes; Unity's Destroy removes that
		// object at the end of the frame.
		ChangeToPowerCube(powerType);
		Destroy(powerObj);
	}

	/// <summary>
	/// Makes the same change as NotifyCubePowerGen when there is no flying object to remove.
	/// </summary>
	public void NotifyCubePowerGenEx(int powerType) { ChangeToPowerCube(powerType); }

	// type predicates
	static readonly int[][] foamTypes = {
		new[] { GemConsts.Cube_WaterPuzzleFoam1, GemConsts.Cube_WaterPuzzleFoam2, GemConsts.Cube_WaterPuzzleFoam3, GemConsts.Cube_WaterPuzzleFoam4, GemConsts.Cube_WaterPuzzleFoam5, GemConsts.Cube_WaterPuzzleFoam6 },
		new[] { GemConsts.Cube_WaterPuzzleFoamBranch1_1, GemConsts.Cube_WaterPuzzleFoamBranch1_2, GemConsts.Cube_WaterPuzzleFoamBranch1_3, GemConsts.Cube_WaterPuzzleFoamBranch1_4, GemConsts.Cube_WaterPuzzleFoamBranch1_5, GemConsts.Cube_WaterPuzzleFoamBranch1_6 },
		new[] { GemConsts.Cube_WaterPuzzleFoamBranch2_1, GemConsts.Cube_WaterPuzzleFoamBranch2_2, GemConsts.Cube_WaterPuzzleFoamBranch2_3, GemConsts.Cube_WaterPuzzleFoamBranch2_4, GemConsts.Cube_WaterPuzzleFoamBranch2_5, GemConsts.Cube_WaterPuzzleFoamBranch2_6 },
		new[] { GemConsts.Cube_WaterPuzzleFoamBranch3_1, GemConsts.Cube_WaterPuzzleFoamBranch3_2, GemConsts.Cube_WaterPuzzleFoamBranch3_3, GemConsts.Cube_WaterPuzzleFoamBranch3_4, GemConsts.Cube_WaterPuzzleFoamBranch3_5, GemConsts.Cube_WaterPuzzleFoamBranch3_6 },
		new[] { GemConsts.Cube_WaterPuzzleFoamBranch4_1, GemConsts.Cube_WaterPuzzleFoamBranch4_2, GemConsts.Cube_WaterPuzzleFoamBranch4_3, GemConsts.Cube_WaterPuzzleFoamBranch4_4, GemConsts.Cube_WaterPuzzleFoamBranch4_5, GemConsts.Cube_WaterPuzzleFoamBranch4_6 },
		new[] { GemConsts.Cube_WaterPuzzleFoamBranch5_1, GemConsts.Cube_WaterPuzzleFoamBranch5_2, GemConsts.Cube_WaterPuzzleFoamBranch5_3, GemConsts.Cube_WaterPuzzleFoamBranch5_4, GemConsts.Cube_WaterPuzzleFoamBranch5_5, GemConsts.Cube_WaterPuzzleFoamBranch5_6 },
		new[] { GemConsts.Cube_WaterPuzzleFoamBranch6_1, GemConsts.Cube_WaterPuzzleFoamBranch6_2, GemConsts.Cube_WaterPuzzleFoamBranch6_3, GemConsts.Cube_WaterPuzzleFoamBranch6_4, GemConsts.Cube_WaterPuzzleFoamBranch6_5, GemConsts.Cube_WaterPuzzleFoamBranch6_6 } };
	/// <summary>
	/// Indexes 0 to 5 hold the first fix set and 6 to 11 the second. IsFoamCube_Fix_2 relies on
	/// that order through its &gt;= 6 test.
	/// </summary>
	static readonly int[] foamFixTypes = {
		GemConsts.Cube_WaterPuzzleFoamBranchFix1, GemConsts.Cube_WaterPuzzleFoamBranchFix2, GemConsts.Cube_WaterPuzzleFoamBranchFix3, GemConsts.Cube_WaterPuzzleFoamBranchFix4, GemConsts.Cube_WaterPuzzleFoamBranchFix5, GemConsts.Cube_WaterPuzzleFoamBranchFix6,
		GemConsts.Cube_WaterPuzzleFoamBranch2Fix1, GemConsts.Cube_WaterPuzzleFoamBranch2Fix2, GemConsts.Cube_WaterPuzzleFoamBranch2Fix3, GemConsts.Cube_WaterPuzzleFoamBranch2Fix4, GemConsts.Cube_WaterPuzzleFoamBranch2Fix5, GemConsts.Cube_WaterPuzzleFoamBranch2Fix6 };
	/// <summary>
	/// Row c - 1 holds pot c's four levels in order, so a cube's index within its row, plus 1, is
	/// its level.
	/// </summary>
	static readonly int[][] candyPotTypes = {
		new[] { GemConsts.Cube_Candy_Pot1_1, GemConsts.Cube_Candy_Pot1_2, GemConsts.Cube_Candy_Pot1_3, GemConsts.Cube_Candy_Pot1_4 },
		new[] { GemConsts.Cube_Candy_Pot2_1, GemConsts.Cube_Candy_Pot2_2, GemConsts.Cube_Candy_Pot2_3, GemConsts.Cube_Candy_Pot2_4 },
		new[] { GemConsts.Cube_Candy_Pot3_1, GemConsts.Cube_Candy_Pot3_2, GemConsts.Cube_Candy_Pot3_3, GemConsts.Cube_Candy_Pot3_4 },
		new[] { GemConsts.Cube_Candy_Pot4_1, GemConsts.Cube_Candy_Pot4_2, GemConsts.Cube_Candy_Pot4_3, GemConsts.Cube_Candy_Pot4_4 },
		new[] { GemConsts.Cube_Candy_Pot5_1, GemConsts.Cube_Candy_Pot5_2, GemConsts.Cube_Candy_Pot5_3, GemConsts.Cube_Candy_Pot5_4 },
		new[] { GemConsts.Cube_Candy_Pot6_1, GemConsts.Cube_Candy_Pot6_2, GemConsts.Cube_Candy_Pot6_3, GemConsts.Cube_Candy_Pot6_4 } };
	/// <summary>
	/// The universal hat sits at index 0, so HatColor returns 0 for it and 1 to 6 for the coloured
	/// hats, which is what IsHatCubeNormal and IsHatCube1 to 6 test.
	/// </summary>
	static readonly int[] hatTypes = { GemConsts.Cube_HatUniversal, GemConsts.Cube_Hat1, GemConsts.Cube_Hat2, GemConsts.Cube_Hat3, GemConsts.Cube_Hat4, GemConsts.Cube_Hat5, GemConsts.Cube_Hat6 };

	/// <summary>
	/// IndexOf returns -1 when _type is not in the listed types, which makes the result false.
	/// </summary>
	bool TypeIn(params int[] types) { return System.Array.IndexOf(types, _type) >= 0; }
	// colour of a foam (0 = normal) or -1, and its level 1..6
	int FoamColor() { for (int c = 0; c < 7; c++) if (System.Array.IndexOf(foamTypes[c], _type) >= 0) return c; return -1; }
	/// <summary>
	/// The level is the index within the colour's row plus one, and a non-foam gives 0. For
	/// example, Cube_WaterPuzzleFoamBranch2_4 sits in row 2 at index 3, giving colour 2 and level
	/// 4.
	/// </summary>
	int FoamLevel() { int c = FoamColor(); return c < 0 ? 0 : System.Array.IndexOf(foamTypes[c], _type) + 1; }
	/// <summary>
	/// Unlike FoamColor, this returns the row plus one, so 0 means no pot rather than a colour;
	/// rows 0 to 5 give pots 1 to 6.
	/// </summary>
	int CandyPotColor() { for (int c = 0; c < 6; c++) if (System.Array.IndexOf(candyPotTypes[c], _type) >= 0) return c + 1; return 0; }
	/// <summary>
	/// c - 1 turns the pot number back into its row.
	/// </summary>
	int CandyPotLevel() { int c = CandyPotColor(); return c == 0 ? 0 : System.Array.IndexOf(candyPotTypes[c - 1], _type) + 1; }
	/// <summary>
	/// Returns -1 when _type is not a hat.
	/// </summary>
	int HatColor() { return System.Array.IndexOf(hatTypes, _type); }

	public bool IsBugCube() { return _type == GemConsts.Cube_Bug; }
	public bool IsPigCube() { return _type == GemConsts.Cube_Pig; }
	public bool IsDiamondCube() { return _type == GemConsts.Cube_Diamond; }
	public bool IsBombCube() { return TypeIn(GemConsts.Cube_Bomb1, GemConsts.Cube_Bomb2, GemConsts.Cube_Bomb3, GemConsts.Cube_Bomb5); }
	/// <summary>
	/// Only t values of 1, 2, 3 and 5 can match, the same bombs IsBombCube accepts; any other t
	/// gives false.
	/// </summary>
	public bool IsBombOfCubeType(int t)
	{
		return (t == 1 && _type == GemConsts.Cube_Bomb1) || (t == 2 && _type == GemConsts.Cube_Bomb2)
			|| (t == 3 && _type == GemConsts.Cube_Bomb3) || (t == 5 && _type == GemConsts.Cube_Bomb5);
	}
	public bool IsMushroom1() { return _type == GemConsts.Cube_IceFruit1; }
	public bool IsMushroom2() { return _type == GemConsts.Cube_IceFruit2; }
	public bool IsMushroom3() { return _type == GemConsts.Cube_IceFruit3; }
	public bool IsMushroom4() { return _type == GemConsts.Cube_IceFruit4; }
	public bool IsMushroom5() { return _type == GemConsts.Cube_IceFruit5; }
	public bool IsMushroomCube() { return IsMushroom1() || IsMushroom2() || IsMushroom3() || IsMushroom4() || IsMushroom5(); }
	public bool IsCloudWall1() { return _type == GemConsts.Cube_CloudWall; }
	public bool IsCloudWall2() { return _type == GemConsts.Cube_CloudWall2; }
	public bool IsCloudWall3() { return _type == GemConsts.Cube_CloudWall3; }
	public bool IsCloudWallCube() { return IsCloudWall1() || IsCloudWall2() || IsCloudWall3(); }
	public bool IsFlowerCube() { return TypeIn(CubeType.FLOWER_1, CubeType.FLOWER_2, CubeType.FLOWER_3); }
	public bool IsHoneyPotCube() { return TypeIn(CubeType.HONEY_POT_1, CubeType.HONEY_POT_2, CubeType.HONEY_POT_3); }
	public bool IsPumpkinCube() { return TypeIn(CubeType.PUMPKIN_1, CubeType.PUMPKIN_2, CubeType.PUMPKIN_3, CubeType.PUMPKIN_4); }
	public bool IsCandyBoxCube() { return TypeIn(CubeType.CANDY_BOX_1, CubeType.CANDY_BOX_2, CubeType.CANDY_BOX_3, CubeType.CANDY_BOX_4); }
	public bool IsSoapCube() { return _type == GemConsts.Cube_WaterPuzzle1; }
	public bool IsWasherCube() { return _type == GemConsts.Cube_WaterPuzzle2; }

	// 2x2 objects: the base cell, the cell above it (Top), right of it (Right) and both (TopRight)
	public bool IsBowlingCube() { return _type == GemConsts.Cube_Bowling1; }
	public bool IsBowlingTopCube() { return _type == GemConsts.Cube_Bowling2; }
	public bool IsBowlingRightCube() { return _type == GemConsts.Cube_Bowling3; }
	public bool IsBowlingTopRightCube() { return _type == GemConsts.Cube_Bowling4; }
	/// <summary>
	/// True for any of the four cells of a bowling object, not just the base cell.
	/// </summary>
	public bool IsBowlingCubeAll() { return IsBowlingCube() || IsBowlingTopCube() || IsBowlingRightCube() || IsBowlingTopRightCube(); }
	public bool IsPanCube() { return _type == GemConsts.Cube_Pan1; }
	public bool IsPanTopCube() { return _type == GemConsts.Cube_Pan2; }
	public bool IsPanRightCube() { return _type == GemConsts.Cube_Pan3; }
	public bool IsPanTopRightCube() { return _type == GemConsts.Cube_Pan4; }
	public bool IsPanCubeAll() { return IsPanCube() || IsPanTopCube() || IsPanRightCube() || IsPanTopRightCube(); }
	/// <summary>
	/// The result does not depend on whether this cube is a pan: any cube answers true for t from 1
	/// to 7, and true for t equal to its own _type.
	/// </summary>
	public bool IsPanOfCubeType(int t) { return t == _type || (t >= 1 && t <= 7); }
	public bool IsBearCube() { return _type == GemConsts.Cube_Bear1; }
	public bool IsBearTopCube() { return _type == GemConsts.Cube_Bear2; }
	public bool IsBearRightCube() { return _type == GemConsts.Cube_Bear3; }
	public bool IsBearTopRightCube() { return _type == GemConsts.Cube_Bear4; }
	public bool IsBearCubeAll() { return IsBearCube() || IsBearTopCube() || IsBearRightCube() || IsBearTopRightCube(); }

	// foams: colour 1..6 (k) or normal, each with levels 1..6
	public bool IsFoamCube() { return FoamColor() >= 0; }
	public bool IsFoamCube1() { return FoamColor() == 1; }
	public bool IsFoamCube2() { return FoamColor() == 2; }
	public bool IsFoamCube3() { return FoamColor() == 3; }
	public bool IsFoamCube4() { return FoamColor() == 4; }
	public bool IsFoamCube5() { return FoamColor() == 5; }
	public bool IsFoamCube6() { return FoamColor() == 6; }
	public bool IsFoamCubeNormal() { return FoamColor() == 0; }
	public bool IsFoamCubeLevel1() { return FoamLevel() == 1; }
	public bool IsFoamCubeLevel2() { return FoamLevel() == 2; }
	public bool IsFoamCubeLevel3() { return FoamLevel() == 3; }
	public bool IsFoamCubeLevel4() { return FoamLevel() == 4; }
	public bool IsFoamCubeLevel5() { return FoamLevel() == 5; }
	public bool IsFoamCubeLevel6() { return FoamLevel() == 6; }
	/// <summary>
	/// A foam of colour t matches t, and a normal foam (colour 0) matches any t from 1 to 7. For a
	/// non-foam, c is -1, which matches only t = -1.
	/// </summary>
	public bool IsFoamOfCubeType(int t) { int c = FoamColor(); return c == t || (c == 0 && t >= 1 && t <= 7); }
	public bool IsFoamCubeFix() { return System.Array.IndexOf(foamFixTypes, _type) >= 0; }
	/// <summary>
	/// Fix 1 is the first six entries of foamFixTypes.
	/// </summary>
	public bool IsFoamCube_Fix_1() { return IsFoamCubeFix() && !IsFoamCube_Fix_2(); }
	/// <summary>
	/// A type not in the table gives -1, which fails the &gt;= 6 test.
	/// </summary>
	public bool IsFoamCube_Fix_2() { return System.Array.IndexOf(foamFixTypes, _type) >= 6; }

	// candy pots: pot 1..6, levels 1..4
	public bool IsCandyPotCube() { return CandyPotColor() > 0; }
	public bool IsCandyPotCube1() { return CandyPotColor() == 1; }
	public bool IsCandyPotCube2() { return CandyPotColor() == 2; }
	public bool IsCandyPotCube3() { return CandyPotColor() == 3; }
	public bool IsCandyPotCube4() { return CandyPotColor() == 4; }
	public bool IsCandyPotCube5() { return CandyPotColor() == 5; }
	public bool IsCandyPotCube6() { return CandyPotColor() == 6; }
	public bool IsCandyPotCubeLevel1() { return CandyPotLevel() == 1; }
	public bool IsCandyPotCubeLevel2() { return CandyPotLevel() == 2; }
	public bool IsCandyPotCubeLevel3() { return CandyPotLevel() == 3; }
	public bool IsCandyPotCubeLevel4() { return CandyPotLevel() == 4; }
	/// <summary>
	/// Pots have no universal case: only the matching pot number counts, and a non-pot (0) matches
	/// only t = 0.
	/// </summary>
	public bool IsCandyPotOfCubeType(int t) { return CandyPotColor() == t; }

	// hats: hat 1..6, and the universal one that takes any fruit
	public bool IsHatCube() { return HatColor() >= 0; }
	public bool IsHatCube1() { return HatColor() == 1; }
	public bool IsHatCube2() { return HatColor() == 2; }
	public bool IsHatCube3() { return HatColor() == 3; }
	public bool IsHatCube4() { return HatColor() == 4; }
	public bool IsHatCube5() { return HatColor() == 5; }
	public bool IsHatCube6() { return HatColor() == 6; }
	public bool IsHatCubeNormal() { return HatColor() == 0; }
	/// <summary>
	/// This follows the same rule as foams: the universal hat (0) matches any t from 1 to 7, and a
	/// non-hat (-1) matches only t = -1.
	/// </summary>
	public bool IsHatOfCubeType(int t) { int c = HatColor(); return c == t || (c == 0 && t >= 1 && t <= 7); }

	// behaviour sets. An object is every cube that is no fruit (1..7) and no coloured bomb.
	bool IsObjectCube() { return _type > 7 && !IsBombCube(); }
	/// <summary>
	/// True when the cube is a power cube, chained, musked or trapped, whatever its type.
	/// </summary>
	bool IsHeldCube() { return IsPowerCube() || IsChained() || IsMusked() || Trapped; }
	public bool IsFixedCube()
	{
		// Every cell of the bowling, pan and bear objects counts, along with the cannot-destroy
		// set. That makes IsFixedCubeAndCanDestroy the fixed set minus the washer, soap, ball spot
		// and eggy pot.
		return IsMushroomCube() || IsCloudWallCube() || IsFoamCube() || IsFoamCubeFix() || IsFixedCubeAndCanNotDestroy() || IsWindmillCube()
			|| IsBowlingCubeAll() || IsPanCubeAll() || IsBearCubeAll() || IsCandyPotCube() || IsCandyBoxCube() || IsHatCube()
			|| IsHoneyPotCube() || IsFlowerCube() || IsPumpkinCube();
	}
	public bool IsFixedCubeAndCanNotDestroy() { return IsWasherCube() || IsSoapCube() || IsBallSpotCube() || IsEggyPotCube(); }
	public bool IsFixedCubeAndCanDestroy() { return IsFixedCube() && !IsFixedCubeAndCanNotDestroy(); }
	/// <summary>
	/// Power cubes are not in this set, so a power fruit can still be dragged, while a chained,
	/// musked or trapped fruit cannot.
	/// </summary>
	public bool IsNonDraggableCube() { return IsObjectCube() || IsChained() || IsMusked() || Trapped; }
	public bool IsNonDraggingCube() { return IsNonDraggableCube(); }
	/// <summary>
	/// Any fruit or coloured bomb can be clicked, even a held one.
	/// </summary>
	public bool IsNonClickableCube() { return IsObjectCube(); }
	public bool IsNonBoosterCanUse() { return IsFixedCubeAndCanNotDestroy() || IsDiamondCube(); }
	public bool IsNonBoosterCanDestroy() { return IsNonBoosterCanUse(); }
	/// <summary>
	/// Types above the engine's _cubeTypeCount are also excluded. For example, with a count of 5, a
	/// fruit of type 6 or 7 is left out even though it is no object.
	/// </summary>
	public bool IsNonCanReinitCube() { return IsObjectCube() || IsHeldCube() || _type > GameEngine.GetInstance()._cubeTypeCount; }
	public bool IsNonCanChangeToMushroom() { return IsObjectCube() || IsHeldCube(); }
	public bool IsNonCanDestroyMudCube() { return IsFixedCubeAndCanNotDestroy(); }
	/// <summary>
	/// The boss-target, musk-move, piggy-move, spread-ice and bug-duplicate sets below all use this
	/// same rule: objects and held cubes.
	/// </summary>
	public bool IsNonNormalTargetCube() { return IsObjectCube() || IsHeldCube(); }
	/// <summary>
	/// Unlike the normal-target set, this allows held cubes and most objects, excluding only
	/// diamonds and the cannot-destroy set.
	/// </summary>
	public bool IsNonMudTargetCube() { return IsFixedCubeAndCanNotDestroy() || IsDiamondCube(); }
	public bool IsNonBossTargetCube() { return IsNonNormalTargetCube(); }
	public bool IsNonMuskCanMoveCube() { return IsObjectCube() || IsHeldCube(); }
	public bool IsNonPiggyCanMoveCube() { return IsObjectCube() || IsHeldCube(); }
	public bool IsNonSpreadIceCanSpreadCube() { return IsObjectCube() || IsHeldCube(); }
	public bool IsNonBugCanDuplicateCube() { return IsObjectCube() || IsHeldCube(); }
	// a cube falling off the board gives up its cell; one on its way out holds it until NotifyDestroyCubes frees it
	public bool IsNonNormalCubeWithTarget() { return _fallingClear; }
	/// <summary>
	/// This leaves chained, musked and trapped cubes in, excluding only objects and power cubes.
	/// </summary>
	public bool IsNonNormalMuskCube() { return IsObjectCube() || IsPowerCube(); }
	// a power cube met by a rocket fires and so counts as the power that disappears
	public bool IsNonRocketPowerObstacle() { return IsPowerCube(); }
}
