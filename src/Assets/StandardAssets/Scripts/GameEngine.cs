/*
 * Holds all the fields and constants of the GameEngine MonoBehaviour: board size and tile metrics,
 * prefab references, per-cell grids, counters and flags, plus integer codes for cube types, game
 * states, directions and power kinds. Being partial, everything declared here belongs to the one
 * GameEngine class. Public fields are serialized by Unity, so values set in the Inspector replace
 * the initializers written here. Private fields that are not initialized take C# defaults until
 * assigned: false, 0, null, a zero vector, or DateTime.MinValue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Board dimensions, default 5 by 8. As serialized fields, any Inspector value wins over these
    /// defaults, so reading the literals alone can mislead about a scene's real board size.
    /// </summary>
    public int colum = 5;
    public int row = 8;
    
    /// <summary>
    /// Default tile size of 60 by 60. BIRTH_PLACE_OFFSET (1200) equals twenty of these default tile
    /// heights, and MAX_DRAG_OFF (80) is larger than one default tile.
    /// </summary>
    public float tileWidth = 60;
    public float tileHeight = 60;
    
    /// <summary>
    /// Defaults to 4, fewer than the seven GAME_CUBE_TYPE codes declared below, so not every type
    /// code is covered by this count unless the Inspector raises it.
    /// </summary>
    public int _cubeTypeCount = 4;

    /// <summary>
    /// Serialized float default 0.1f; as with the other public fields, the scene's stored value
    /// takes precedence.
    /// </summary>
    public float _cubeMoveSpeed = 0.1f;

    public bool slideFlag = false;

    /// <summary>
    /// Prefab references are filled in through the Inspector; any left unassigned stays null.
    /// </summary>
    public UnityEngine.GameObject cubePrefab;
    public UnityEngine.GameObject myStarParticle1;
    public UnityEngine.GameObject cubePowerPrefab;
    public UnityEngine.GameObject cubePowerPiecePrefab;
    public UnityEngine.GameObject cubeIcePowerPiecePrefab;
    public UnityEngine.GameObject kingCubePowerPiecePrefab;
    public UnityEngine.GameObject cubePowerGenBulletPrefab;
    public UnityEngine.GameObject wellDownPrefab;
    public UnityEngine.GameObject finalCatchPrefab;
    public UnityEngine.GameObject victorySpritePrefab;
    public UnityEngine.GameObject gameTextPrefab;
    public UnityEngine.GameObject volutionInPrefab;
    public UnityEngine.GameObject volutionOutPrefab;
    public UnityEngine.GameObject volutionCirclePrefab;

    public UnityEngine.GameObject panDropEffectPrefab_1;
    public UnityEngine.GameObject panDropEffectPrefab_2;
    public UnityEngine.GameObject panDropEffectPrefab_3;
    public UnityEngine.GameObject panDropEffectPrefab_4;
    public UnityEngine.GameObject panDropEffectPrefab_5;
    public UnityEngine.GameObject panDropEffectPrefab_6;
    public UnityEngine.GameObject panBreakEffectPrefab;
    public UnityEngine.GameObject bearDropEffectPrefab;

    public UnityEngine.GameObject destroyFoamEffect1Prefab;
    public UnityEngine.GameObject destroyFoamEffect2Prefab;
    public UnityEngine.GameObject destroyFoamEffect3Prefab;
    public UnityEngine.GameObject destroyFoamEffect4Prefab;
    public UnityEngine.GameObject destroyFoamEffect5Prefab;
    public UnityEngine.GameObject destroyFoamEffect6Prefab;
    public UnityEngine.GameObject destroyFoamFixPrefab;
    public UnityEngine.GameObject destroyFoamEffectNormalPrefab;
    
    public UnityEngine.GameObject downgradeFoamPrefab;
    public UnityEngine.GameObject destroyUFOPrefab;
    public UnityEngine.GameObject destroyBallPrefab;
    public UnityEngine.GameObject spreadIceBreakPrefab;
    public UnityEngine.GameObject spreadIceBulletPrefab;
    public UnityEngine.GameObject outputStarPrefab;
    
    public UnityEngine.GameObject booster2Prefab;
    public UnityEngine.GameObject booster4Prefab;

    public UnityEngine.GameObject gameBackgroundParticlePrefab;
    public UnityEngine.GameObject gameVictoryParticlePrefab;

    public UnityEngine.GameObject splashBulletPrefab;
    public UnityEngine.GameObject gatherGeneralBulletPrefab;
    public UnityEngine.GameObject gatherGeneralSpriteBulletPrefab;
    public UnityEngine.GameObject gatherCandyBulletPrefab;
    public UnityEngine.GameObject propBulletPrefab;
    public UnityEngine.GameObject pumpkinBulletPrefab;
    public UnityEngine.GameObject ballBulletPrefab;
    public UnityEngine.GameObject eggyBulletPrefab;
    public UnityEngine.GameObject piggyBulletPrefab;
    public UnityEngine.GameObject mudBulletPrefab;
    public UnityEngine.GameObject honeyBulletPrefab;
    public UnityEngine.GameObject bossBulletPrefab;

	public UnityEngine.GameObject candyPotBreakPrefab;
	public UnityEngine.GameObject candyPotCoverBreakPrefab1;
	public UnityEngine.GameObject candyPotCoverBreakPrefab2;
	public UnityEngine.GameObject candyPotCoverBreakPrefab3;
	public UnityEngine.GameObject candyPotCoverBreakPrefab4;
	public UnityEngine.GameObject candyPotCoverBreakPrefab5;
	public UnityEngine.GameObject candyPotCoverBreakPrefab6;

    public UnityEngine.GameObject mushroomDowngradePrefab;
    public UnityEngine.GameObject flowerDowngradePrefab;

    public UnityEngine.GameObject mudDowngradePrefab;
    public UnityEngine.GameObject enemyDowngradePrefab;

    public UnityEngine.GameObject piggyDowngradePrefab1;
    public UnityEngine.GameObject piggyDowngradePrefab2;
    public UnityEngine.GameObject eggyDowngradePrefab;

    public UnityEngine.GameObject bowlingBallDropPrefab;
    public UnityEngine.GameObject bowlingBreakPrefab;

    public UnityEngine.GameObject borderDowngradePrefab;


    public UnityEngine.GameObject superPowerPiecePrefab;
    public UnityEngine.GameObject magicPowerPiecePrefab;
    public UnityEngine.GameObject props3PowerPrefab;

    public UnityEngine.GameObject superBulletPrefab;
    public UnityEngine.GameObject prop3BulletPrefab;
    public UnityEngine.GameObject boost3BulletPrefab;

    public GameObject _powerPanel;
    public UIImageButton bombButton;
    public UIImageButton brushButton;

    public UIPanel _backgroundPanel1;
    public UnityEngine.GameObject cubeBackgroundPrefab;
    public UnityEngine.GameObject cubeFramePrefab;
    /// <summary>
    /// Private and initialized to false, so unlike cubeTestPrefab it cannot be switched on from the
    /// Inspector.
    /// </summary>
    bool testCube = false;
    public UnityEngine.GameObject cubeTestPrefab;

    /// <summary>
    /// Serialized camera reference; null unless assigned in the scene.
    /// </summary>
    public Camera _camera;
   
    public UnityEngine.GameObject cubeBuletFire;
	public UnityEngine.GameObject cubeBuletWater;
	public UnityEngine.GameObject cubeBuletStone;
	public UnityEngine.GameObject cubeBuletMetal;
	public UnityEngine.GameObject cubeBuletWood;
	public UnityEngine.GameObject cubeBuletBlack;
	public UnityEngine.GameObject cubeBuletLight;

    public GameObject fireAttackEffectPrefab;
    public GameObject waterAttackEffectPrefab;
    public GameObject woodHealEffectPrefab;
    public GameObject metalAttackEffectPrefab;
    public GameObject stoneAttackEffectPrefab;
    public GameObject blackAttackEffectPrefab;
    public GameObject lightAttackEffectPrefab;

    public GameObject magicColumPrefab;
    public GameObject magicRowPrefab;
    public GameObject magicSquarePrefab;
    public GameObject magicAllPrefab;
    public GameObject magicTimePrefab;
    public GameObject magicScoreFactorPrefab;

    public GameObject starScaleInPrefab = null;
    public GameObject starScaleOutPrefab = null;
    public GameObject whiteSquareScaleOutPrefab = null;

    public bool timeMode = false;

    public UnityEngine.GameObject DestroyWallEffectPrefab;
    public UnityEngine.GameObject DestroySandEffectPrefab;
   
    public UIPanel _background1Panel;
    public UIPanel _backgroundTilePanel;
    public UISprite _backgroundSprite;

    public GameObject _gameParticleObjs;

    public UISprite _activeLine;

    /// <summary>
    /// DateTime is a value type, so before assignment this holds DateTime.MinValue rather than
    /// null.
    /// </summary>
    private DateTime backupPauseTime;

    /// <summary>
    /// Static, so one value is shared by every GameEngine object rather than stored per component.
    /// </summary>
    static GameEngine _instance;

    private UnityEngine.GameObject _trappedFruit1;
    private UnityEngine.GameObject _trappedFruit2;

    /// <summary>
    /// Both trapped-fruit type fields start at the GameComDef apple constant instead of the int
    /// default of 0.
    /// </summary>
    private int _trappedFruit1Type = GameComDef.CUBE_TYPE_APPLE;
    private int _trappedFruit2Type = GameComDef.CUBE_TYPE_APPLE;
    
    private UIPanel _gamePanel;
    private UIPanel _backgroundPanel;
   
    /// <summary>
    /// The two negative codes lie outside the 0..7 range of GAME_CUBE_NONE and the type codes, so
    /// they can never equal a real cube type.
    /// </summary>
    const int GAME_CUBE_SWITCHING = -2;
    const int GAME_CUBE_DESTROYING = -1;
    public const int GAME_CUBE_NONE = 0;
    public const int GAME_CUBE_TYPE1 = 1;
    public const int GAME_CUBE_TYPE2 = 2;
    public const int GAME_CUBE_TYPE3 = 3;
    public const int GAME_CUBE_TYPE4 = 4;
    public const int GAME_CUBE_TYPE5 = 5;
    public const int GAME_CUBE_TYPE6 = 6;
    public const int GAME_CUBE_TYPE7 = 7;

    /// <summary>
    /// These element codes reuse the values 1..7 of GAME_CUBE_TYPE1..TYPE7, so FIRE == TYPE1 and
    /// LIGHT == TYPE7; both sets compare equal against the same stored int.
    /// </summary>
    public const int GAME_CUBE_FIRE = 1;
    public const int GAME_CUBE_WATER = 2;
    public const int GAME_CUBE_METAL = 3;
    public const int GAME_CUBE_WOOD = 4;
    public const int GAME_CUBE_STONE = 5;
    public const int GAME_CUBE_BLACK = 6;
    public const int GAME_CUBE_LIGHT = 7;

    /// <summary>
    /// 1200 is twenty times the default tile height of 60.
    /// </summary>
    const int BIRTH_PLACE_OFFSET = 1200;

    const int CUBE_DAMAGE = 15;

    /// <summary>
    /// Rectangular arrays declared without initializers stay null until allocated; indexing one
    /// before that throws NullReferenceException.
    /// </summary>
    private int[,] _data;

    /// <summary>
    /// Several grids below pair a GameObject array with a parallel bool array of the same shape;
    /// indices are shared by position only, so both need matching dimensions.
    /// </summary>
    private UnityEngine.GameObject[,] _cubeData;
    private UnityEngine.GameObject[,] _backgroundBlockObjs;

    /// <summary>
    /// A bool[,] starts all false once allocated.
    /// </summary>
    private bool[,] backgroundBlockDestroyFlag;
    
    private UnityEngine.GameObject[,] _backgroundBlock;

    private UnityEngine.GameObject[,] _backgroundFrameArrow;
    private UnityEngine.GameObject[,] _backgroundFrameBorderRight;
    private UnityEngine.GameObject[,] _backgroundFrameBorderBottom;

    private bool[,] _backgroundFrameBorderRightDestroyFlag;
    private bool[,] _backgroundFrameBorderBottomDestroyFlag;

    private UnityEngine.GameObject[,] _backgroundFrameColor;
    private UnityEngine.GameObject[,] _backgroundFrameVolutionIn;
    private UnityEngine.GameObject[,] _backgroundFrameVolutionOut;
    private UnityEngine.GameObject[,] _backgroundFrameSand;
    
    private int _moveCubeX;
    private int _moveCubeY;
    private bool _moveCubeFlag;

    private bool _stageBomb1Flag;
    private bool _stageBomb2Flag;
    private bool _stageBomb3Flag;
    private bool _stageBomb5Flag;

    private const int STAGE_BOMB_COUNTER_RANDOM_OFFSET = 3;


    /// <summary>
    /// Uninitialized, so it starts at 0, which equals GAME_STATE_NONE.
    /// </summary>
    private int _gameState;

    const int GAME_STATE_NONE = 0;
    const int GAME_STATE_INIT = 1;
    const int GAME_STATE_READY = 2;
    const int GAME_STATE_DISTROYING = 3;
    const int GAME_STATE_OVER = 4;
    
    private int _gameInitIndexX;
    private int _gameInitIndexY;
    private int _gameInitFrameIndex;
    const int GAME_INIT_FRMAE_GAP = 1;

    /// <summary>
    /// Queue and ArrayList are the non-generic collections: elements are stored as object and must
    /// be cast on read, and a wrong cast fails only at run time. Neither is created here, so both
    /// start null.
    /// </summary>
    private Queue birthQueue;
    private int birthQueueIndex;
    private ArrayList fallingCubes;

    /// <summary>
    /// Also non-generic and null until created.
    /// </summary>
    private ArrayList allCubes; 

    /// <summary>
    /// Three parallel grids of GameObject, int type and GameCube script; nothing in the types ties
    /// them together, so they must be kept in step by index.
    /// </summary>
    UnityEngine.GameObject[,] cubesReflection;
    int[,] cubesTypeReflection;
    GameCube[,] cubesScriptReflection;

    private int _pressedCubeX;
    private int _pressedCubeY;
   
    private int _draggedCubeX;
    private int _draggedCubeY;

    private bool _switching;

    private int _switchingCube1X;
    private int _switchingCube1Y;
    private int _switchingCube2X;
    private int _switchingCube2Y;
    private int _switchingCount;

    private bool _switchingPass;

    /// <summary>
    /// The game flags below all start false.
    /// </summary>
    private bool _gamePause;

    private bool _gamePlaying;

    private bool _gameClear;

    private bool _timeBonus;
    private int _timeBonusValue;
    private int _timeFrameIndex;

    private bool _gamePendingV;
    private int _gameClearIndex;
    /// <summary>
    /// 200 is one hundred times the gap of 2.
    /// </summary>
    const int GAME_CLEAR_GAP = 2;
    const int GAME_CLEAR_FRAME_COUNTS = 200;

    private UnityEngine.GameObject _cubeBackground;

    private bool _pendingGameLose;
    private bool _pendingGameVictory;
    private int _pendingFrameCount;
    /// <summary>
    /// Two pending frames for game over, and a separate lose counter of 3.
    /// </summary>
    const int GAME_OVER_PENDING_FRAMES = 2;

    const int GAME_LOSE_PENDING_COUNTER = 3;

    //for synchronize local time
    private DateTime lastUpdateTime;

    //for calculate gamePlaying time
    private DateTime _gameStartTime;

    //for optimize game run
    private int totalJewels;

    #region for hint

    /// <summary>
    /// Hint coordinates start at 0, a valid cell index, so a 0 here does not by itself mean no hint
    /// is set.
    /// </summary>
    private int hintX;
    private int hintY;
    private int hintDirection;

    private int hintX1;
    private int hintY1;
    private int hintX2;
    private int hintY2;
    private int hintX3;
    private int hintY3;

    private int hintCubeType;


    /// <summary>
    /// Hint directions number LEFT=1, RIGHT=2, UP=3, DOWN=4, the same as SWIPE_DIRECTION_LEFT..DOWN
    /// but not the same as KING_POWER_DIRECT or CHECK_DIRECTION.
    /// </summary>
    public const int HINT_DRECTION_LEFT = 1;
    public const int HINT_DRECTION_RIGHT = 2;
    public const int HINT_DRECTION_UP = 3;
    public const int HINT_DRECTION_DOWN = 4;

    private bool _holeAutoFill;

    private int gatherType1;
    private int gatherType2;
    private int gatherType3;
    private int gatherType4;

    public const int HINT_GAP_SEC = 4;
   
    /// <summary>
    /// Starts as DateTime.MinValue; any elapsed-time figure computed from it before it is set comes
    /// out enormous.
    /// </summary>
    private DateTime lastMatchTime;
    #endregion


    #region for backgroundSplash
    private int frameIndex = 0;
    /// <summary>
    /// Public const, so its value 10 is copied into any code that references it when that code is
    /// compiled.
    /// </summary>
    public const int GAME_BACKGROUND_SPLASH_GAP = 10;
    #endregion

    #region for destroying delay moveup
    const int DESTROYING_CUBES_FRAME_GAP = 1;
    const int DESTROYING_CUBES_AFTER_LAST_FRAME = 2;
    private int destroyingCubesFrameIndex = 0;
    private int destroyingCubesLastIndex = 0;
    private int destroyingCubeNum;
    private bool destroyingCubesFlag;
    private DateTime destroyingTime;
    /// <summary>
    /// Unlike the frame gaps around it, this duration is expressed in milliseconds: 400 ms.
    /// </summary>
    const int DESTORYING_CUBES_TIME_MS = 400;
    #endregion

    private bool bombPressed;
    #region for interstitialAds
    private bool _pausedByInterstitial;
    private bool _pendingDisplayInterstitial;
    private int _pendingDisplayInterstitialIndex;
    /// <summary>
    /// A gap of 20 for interstitial handling.
    /// </summary>
    const int INTERSTITIAL_GAP_FRAMES = 20;
    #endregion

    #region FPS
    /// <summary>
    /// frames and currentFrameRate start at 0, and timeleft at 0.0f.
    /// </summary>
    int frames = 0;
    float timeleft;
    int currentFrameRate;
    #endregion

    public bool PowerTipsFlashWhiteFlag = false;
    int _powerTipsFrameIndex;
    bool _loseAnimingFlag = false;
    bool _victoryDialogAniming = false;

    public const float SPLASH_BULLET_GATHER_RATIO = 0.05f;

    bool destroyCubeCurrentFrameFlag = false;

    int splashBulletNum;
    bool _splashTime;
    int _splashTimeIndex;
    const int SPLASH_TIME_GAP = 20;

    int _splashMaxStep = 0;

    #region power Cubes
    UnityEngine.GameObject cubePowerObj;
    int _cubePower;
    int _cubePowerX;
    int _cubePowerY;
    int _cubePower1Direction;
    /// <summary>
    /// Power codes 0..4 overlap the GAME_CUBE values 0..4 numerically, so an int holding one kind
    /// of code must not be compared with the other.
    /// </summary>
    const int CUBE_POWER_0 = 0;
    const int CUBE_POWER_1 = 1;
    const int CUBE_POWER_2 = 2;
    const int CUBE_POWER_3 = 3;
    const int CUBE_POWER_4 = 4;


    int _eggFlyingNum = 0;
    int _flyingBeansNum = 0;
    int _flyingMudNum = 0;
    int _flyingHoneyNum = 0;
    int flyingPropsNum = 0;
    int _powerGenNum = 0;
    int _powerFlyNum = 0;

    /// <summary>
    /// King power directions number UP=1, DOWN=2, LEFT=3, RIGHT=4, which differs from
    /// HINT_DRECTION, where LEFT=1 and UP=3.
    /// </summary>
    const int KING_POWER_DIRECT_UP = 1;
    const int KING_POWER_DIRECT_DOWN = 2;
    const int KING_POWER_DIRECT_LEFT = 3;
    const int KING_POWER_DIRECT_RIGHT = 4;

    /// <summary>
    /// Same 0.7f value as CUBE_POWER_GEN_BULLET_ALPHA, but a separate constant, so changing one
    /// leaves the other alone.
    /// </summary>
    const float KING_CUBE_POWER_PIECE = 0.7f;

    bool powerAnimingFlag= false;

    #endregion

    #region power4
    int _5PowerX;
    int _5PowerY;
    int _5PowerCubeType;
    GameCube _5PowerCubeTarget;
    Vector3 _powerCubePos;
    #endregion

    #region for training range
    bool _checkTraningPending;
    int _checkTraningPendingFrameIndex;
    #endregion

    bool victoryAnimingFlag = false;
    
    public const float VICTORY_STAR_PARTICLE_TWEEN_TIME = 0.5f;
    
    private GameObject particleObj1;
    private GameObject particleObj2;

    //reinit
    bool _gameReinitFlaging;
    int _gameReinitFrameIndex;
    private bool _gameNewReinitFlaging;
    const int GAME_NEW_REINIT_FRAME_COUNT = 60;
    int _gameNewReinitFrameIndex;
    int _gameReinitX;
    int _gameReinitY;
    const int GAME_REINIT_FRAME_COUNT = 30;
    /// <summary>
    /// Reinit frame counts: the new reinit count of 60 is twice GAME_REINIT_FRAME_COUNT (30).
    /// </summary>
    int reinitTryTimes = 0;
    
    bool _userPlayedThisRound;
    // a mark when player matched sth in this round

    bool _output2Flag;

    /// <summary>
    /// Diamond counters start at 0.
    /// </summary>
    int _currentDiamondNum;
    int _leftDiamondNum;
    int _nextDiamondPos;

    #region super_power_arrow
    bool _superPowerFlag;
    int _superPowerFrameIndex;
    const int SUPER_POWER_FRAME_MAX = 5;
    #endregion

    #region for shadow power
    /// <summary>
    /// Arrays not allocated here, so both stay null until created with a length.
    /// </summary>
    bool[] shadowRowFlag;
    bool[] shadowColumFlag;
    /// <summary>
    /// Both start at 2, so the current and previous shadow directions begin equal.
    /// </summary>
    int shadowDirect = 2;
    int lastShadowDirect = 2;
    int shadowPowerSelectedNum;
    #endregion

    UISprite[,] _backgroundShadowBlock;

    bool _trapped1FruitSelected;
    bool _trapped2FruitSelected;

	#region drag and hammer
	bool _dragging = false;
	int _lastDragX;
	int _lastDragY;
	int _selectedJewels;
	int _selectedJewelType;
	#endregion

	#region drag and shake
	/// <summary>
	/// Public, so Unity serializes it; it starts null.
	/// </summary>
	public GameCube _lastEggScript = null;
	#endregion

	int flyingCubePowerCount = 0;

	bool stage3PowerFlag = false;
	bool stage2PowerFlag = false;

	//temp
	Stack lineStack = new Stack();

	#region for purchase recommand
	/// <summary>
	/// All five power amounts start at 0.
	/// </summary>
	int powerAmtType1 = 0;
	int powerAmtType2 = 0;
	int powerAmtType3 = 0;
	int powerAmtType4 = 0;
	int powerAmtType5 = 0;
	#endregion
	
	//for showing the dragged fruit nums
	public UILabel _fruitsNumDraggedLabel = null;
	public UISprite _fruitNumDraggedBgSprite = null;
	/// <summary>
	/// An uninitialized Quaternion is all zeros, not Quaternion.identity, so this holds no usable
	/// rotation until assigned.
	/// </summary>
	Quaternion _fruitNumDraggedBgOrigRotation;

	bool escPressed;

	int _lastDragBlockNum;
	/// <summary>
	/// 80 is larger than the default tile width of 60.
	/// </summary>
	const float MAX_DRAG_OFF = 80.0f;
	
	int popStoneFocusNum = 0;
	
	public const float CUBE_POWER_GEN_BULLET_ALPHA = 0.7f;
	
	/// <summary>
	/// Block power codes 11..15 sit clear of the cube codes -2..7, so the two ranges cannot
	/// collide.
	/// </summary>
	public const int BLOCKS_POWER_NONE = 0;
	public const int BLOCKS_POWER_ROW = 11;
	public const int BLOCKS_POWER_COLUM = 12;
	
	
	
    public const int BLOCKS_POWER_BOMB3 = 13;
    public const int BLOCKS_POWER_BOMB5 = 14;
	public const int BLOCKS_POWER_TYPE = 15;
	
	/// <summary>
	/// Block-count constants in ascending order: ROW and COLUM at 5, BOMB3 at 7, TYPE at 9, BOMB5
	/// at 11.
	/// </summary>
	public const int BLOCKS_TO_POWER_NUMBER_ROW = 5;
	public const int BLOCKS_TO_POWER_NUMBER_COLUM = 5;
	public const int BLOCKS_TO_POWER_NUMBER_BOMB3 = 7;
	
	
	public const int BLOCKS_TO_POWER_NUMBER_BOMB5 = 11;
	
	public const int BLOCKS_TO_POWER_NUMBER_TYPE = 9;
	
	public const int VICTORY_PARTICLE_GAP = 60;
	
	
    private const int TILE_BACKGROUND_SHADOW_SIZE = 15;
	
	/// <summary>
	/// FRAME_ARROW_ALPHA (0.8) matches FRAME_ARROW_ALPHA_MAN, so it sits at the top of the 0.2..0.8
	/// span.
	/// </summary>
	public const float FRAME_ARROW_ALPHA = 0.8f;
    public const float FRAME_VOLUTION_ALPHA = 0.9f;
	public const float FRAME_ARROW_ALPHA_MIN = 0.2f;
	public const float FRAME_ARROW_ALPHA_MAN = 0.8f;
    public const float FRAME_ARROW_ALPHA_STEP = 1.2f;
	
	/// <summary>
	/// Going from the initial 2.0 to the 2.4 cap takes four increments of 0.1.
	/// </summary>
	private const float SPEED_FACTOR_INIT = 2.0f;
    private const float SPEED_FACTOR_ACC = 0.1f;
    private const float SPEED_MAX = 2.4f;
	
	
	bool _checkFruitsMovingFlag;

	#region pendingCheckFruitsMoveStone
	bool _pendingCheckFruitsMoveFlag;
	int _pendingCheckFruitsFrameIndex;
	const int PENDING_CHECK_FRUITS_MOVE_FRAME_GAP = 14;
	#endregion

	bool _bugDestroyed;

	int _cubeArrowMovingNum;

	int _cubeColorTypeChangingNum;

	int _cubeColorChangingNum;

    bool _spreadIceDestroyed;
	
	int _moveMuskNum;

	bool _boostAttackingFlag;

	int flyingBossBullet;

	/// <summary>
	/// Swipe directions 1..8 put the four straight directions first; diagonals are 5..8.
	/// </summary>
	const int SWIPE_DIRECTION_LEFT = 1;
	const int SWIPE_DIRECTION_RIGHT = 2;
	const int SWIPE_DIRECTION_UP = 3;
	const int SWIPE_DIRECTION_DOWN = 4;
	const int SWIPE_DIRECTION_LEFTUP = 5;
	const int SWIPE_DIRECTION_LEFTDOWN = 6;
	const int SWIPE_DIRECTION_RIGHTUP = 7;
	const int SWIPE_DIRECTION_RIGHTDOWN = 8;

	int _backupDragSwipDirection;
	
	/// <summary>
	/// Check directions use a different order from SWIPE_DIRECTION: DOWN is 6 here but 4 there, and
	/// LEFTUP is 4 here but 5 there, so values must not be passed between the two sets unconverted.
	/// </summary>
	const int CHECK_DIRECTION_LEFT = 1;
	const int CHECK_DIRECTION_RIGHT = 2;
	const int CHECK_DIRECTION_UP = 3;
	const int CHECK_DIRECTION_LEFTUP = 4;
	const int CHECK_DIRECTION_RIGHTUP = 5;
	const int CHECK_DIRECTION_DOWN = 6;
	const int CHECK_DIRECTION_LEFTDOWN = 7;
	const int CHECK_DIRECTION_RIGHTDOWN = 8;

	bool _pendingCheckIfCanSwitch = false;
	int _pendingCheckFrameIndex;
	const int PENDING_CHECK_FRAME_GAP = 25;

	bool _pendingCheckDisappear = false;
	int _pendingCheckDisappearFrameIndex;
	const int PENDING_CHECK_DISAPPEAR_FRAME_GAP = 10;

	bool _pendingCheckEmpty;
	int _pendingCheckEmptyFrameIndex;
	const int PENDING_CHECK_EMPTY_FRAME_GAP = 8;

	
	bool _hintValid;

	private UnityEngine.GameObject _superBombTargetCube;
	private int _superBombTargetCubeType;
	private int _superBombTargetPowerType;
	
	private bool _powerCubesCombine;
	private int _powerCubeType1;
	private int _powerCubeType2;
	private GameCube _powerCubeScript1;
	private GameCube _powerCubeScript2;
	private GameCube _superTargetCubeScript;
	
	private bool _userDragFlag;
	private bool _userDragMatched;

    //only used while userDragFlag is true
    private bool _userDragMatchedExFlag;
    private int matchCombo;
	
	int flyingGatherBulletNum;
	int flyingGatherBulletSpriteNum;

    private bool _purchaseTestFlag = false;

    /// <summary>
    /// Const strings are copied into referencing code at compile time, so renaming one changes what
    /// every caller uses the next time it is built.
    /// </summary>
    public const string PURCHASE_TOTAL_AMT_RECORD = "PurchaseTotalAmtRecord";

    public const string PURCHASE_TOTAL_TIMES_RECORD = "PurchaseTotalTimesRecord";

    int _purchaseTotalAmount = 0;

    int _purchaseTotalTimes = 0;

	bool chuiMode;
	
	/// <summary>
	/// Uninitialized Vector3, so it starts as the zero vector until assigned.
	/// </summary>
	Vector3 _orignalPosition;
	
	/// <summary>
	/// Shake settings: 1.0 offset, 6 frames and a 0.3 factor.
	/// </summary>
	const float SHAKE_Y_OFFSET = 1.0f;
	const int SHAKE_FRAME = 6;
	const float SHAKE_BACK_FACTOR = 0.3f;
	int shakeIndex = 0;
	
	
	// 当前窗口起始行
	int _currentWindowStartRow = 0;
	
	
	/// <summary>
	/// Window height of 10, higher than the default row count of 8.
	/// </summary>
	public const int CURRENT_WINDOW_HEIGHT = 10;

    bool _viewWindowSlipping = false;
	
	const int VIEW_WINDOW_MOVE_INIT_SPEED = 100;
	
	/// <summary>
	/// A float seeded from the int constant 100; moving from 100 to the 240 maximum in steps of 2
	/// takes 70 steps.
	/// </summary>
	float viewWindowSpeed = VIEW_WINDOW_MOVE_INIT_SPEED;
	
	const int VIEW_WINDOW_MOVE_SPEED_STEP = 2;
	const int VIEW_WINDOW_MOVE_SPEED_MAX = 240;

	const int SPEED_DE_Y_POS_LEVEL_MAGIC = 150;

    /// <summary>
    /// Each element kind has its own offset gap, all currently 5; separate constants let one change
    /// without touching the others.
    /// </summary>
    const int FOAM_VIEW_WINDOW_OFFSET_GAP = 5;
    const int FOAM_FIX_VIEW_WINDOW_OFFSET_GAP = 5;

    const int MUSHROOM_VIEW_WINDOW_OFFSET_GAP = 5;

    const int ENEMY_VIEW_WINDOW_OFFSET_GAP = 5;

    const int PIGGY_VIEW_WINDOW_OFFSET_GAP = 5;

    const int BALL_VIEW_WINDOW_OFFSET_GAP = 5;

    const int EGGY_VIEW_WINDOW_OFFSET_GAP = 5;

    const int UFO_VIEW_WINDOW_OFFSET_GAP = 5;

    const int GLASSES_VIEW_WINDOW_OFFSET_GAP = 5;

    const int MUD_VIEW_WINDOW_OFFSET_GAP = 5;

    const int PAO_VIEW_WINDOW_OFFSET_GAP = 5;

    const int CHAIN_VIEW_WINDOW_OFFSET_GAP = 5;

    const int MUSK_VIEW_WINDOW_OFFSET_GAP = 5;

    const int SPREAD_ICE_VIEW_WINDOW_OFFSET_GAP = 5;

    const int FLOWER_VIEW_WINDOW_OFFSET_GAP = 5;

    const int CUBE6_VIEW_WINDOW_OFFSET_GAP = 5;

    const int TRAPPED_VIEW_WINDOW_OFFSET_GAP = 5;

    const int SAND_VIEW_WINDOW_OFFSET_GAP = 5;

    const int CANDY_POT_VIEW_WINDOW_OFFSET_GAP = 5;

    /// <summary>
    /// Starts false.
    /// </summary>
    bool gameInitFinished = false;
}
