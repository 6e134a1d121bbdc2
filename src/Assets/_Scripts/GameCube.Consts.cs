/*
 * Defines constants shared across GameCube's partial class: drag directions, chain overlay codes,
 * musk and object type aliases taken from GemConsts, frame counts, per-second speeds and two
 * enums. The aliases are the GemConsts values themselves, so testing _type against either name
 * gives the same answer.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour {
	// drag direction from CheckDirection: 0 a tap, 1 up, 2 down, 3 left, 4 right on screen;
	// the engine moves RIGHT to row x+1 (above), LEFT to x-1, UP to column y-1, DOWN to y+1
	public const int TOUCH_DIRECTION_NONE = 0, TOUCH_DIRECTION_RIGHT = 1, TOUCH_DIRECTION_LEFT = 2, TOUCH_DIRECTION_UP = 3, TOUCH_DIRECTION_DOWN = 4;

	/// <summary>
	/// Chain codes run from 0 to 9, where 0 is no chain, 1 to 5 are the numbered chains, and 6 to 9
	/// are the honey chain and the three cloud chains.
	/// </summary>
	public const int CUBE_CHAIN_TYPE_NONE = 0, CUBE_CHAIN_TYPE_1 = 1, CUBE_CHAIN_TYPE_2 = 2, CUBE_CHAIN_TYPE_3 = 3, CUBE_CHAIN_TYPE_4 = 4, CUBE_CHAIN_TYPE_5 = 5;
	public const int CUBE_CHAIN_TYPE_HONEY = 6, CUBE_CHAIN_TYPE_CLOUD1 = 7, CUBE_CHAIN_TYPE_CLOUD2 = 8, CUBE_CHAIN_TYPE_CLOUD3 = 9;
	public const int MUSK_TYPE_1 = GemConsts.Musk_Type1, MUSK_TYPE_2 = GemConsts.Musk_Type2, MUSK_TYPE_3 = GemConsts.Musk_Type3, MUSK_TYPE_D = GemConsts.Musk_DMusk, MUSK_TYPE_SPREAD = GemConsts.Musk_SpreadIce;

	/// <summary>
	/// These aliases carry the same values the predicates test. TYPE_WASHER matches IsWasherCube,
	/// and TYPE_BOWLING, TYPE_PAN and TYPE_BEAR are the base cells of their 2x2 objects.
	/// </summary>
	public const int TYPE_BALL_SPOT = GemConsts.Cube_BallSpot, TYPE_UFO2 = GemConsts.Cube_Glue2, TYPE_WASHER = GemConsts.Cube_WaterPuzzle2;
	public const int TYPE_BOWLING = GemConsts.Cube_Bowling1, TYPE_PAN = GemConsts.Cube_Pan1, TYPE_BEAR = GemConsts.Cube_Bear1;
	public const int TYPE_WINDMILL = GemConsts.Cube_WindHouse, TYPE_WINDMILL2 = GemConsts.Cube_WindNoHouse;
	public const int TYPE_PIGGY1 = GemConsts.Cube_Piggy1, TYPE_TRESURE1 = GemConsts.Cube_Piggy2, TYPE_TRESURE2 = GemConsts.Cube_Piggy3;

	// frames
	public const int MUSK_MOVE_FRAME_NORMAL = 26, SNIFF_SHAKE_FRAME_COUNT = 80, BALL_SPOT_SCALE_5 = 40, POWER_TIPS_FRAME_COUNT = 100;
	public const int BOWLING_SHAKE_FRAME_COUNT = 90, BEAR_SHAKE_FRAME_COUNT = 60, DIAMOND_GATHER_PENDING_FRAMES = 12;
	public const int DEPTH_CLOUD_CHAIN_BOTTOM = 14;
	// speeds per second, steps
	public const float BLOCK_FALL_ROTATE_SPEED = 360f, FLOWER_ROATE_STEP = 100f, MUSK_ALPHA_SPEED = 2f, BOMB_LABEL_ALPHA_STEP = 0.1f;
	public const float POWER_TIPS_HIDE_ALPHA_SPEED = 1.414f, POWER_TIPS_SHOW_ALPHA_MIN = 0.3f, SNIFF_SHAKE_SCALE_STEP = 0.005f, SPLIT_SCALE_STEP = 1f;
	public const float WINDMILL_ROTATE_MAX_SPEED = 720f, WINDMILL_ROTATE_MIN_SPEED = 30f, WINDMILL_ROTATE_MINUSE_ACC = 360f;

	public enum GameCubeState { DESTORYING = -1 }
	/// <summary>
	/// SniffType skips 5 and 6, so not every number from 1 to 8 is a member.
	/// </summary>
	public enum SniffType { SNIFF_TYPE_FALL_JUMP = 1, SNIFF_TYPE_SELECT_JUMP = 2, SNIFF_TYPE_STAGE_JUMP = 3, SNIFF_TYPE_DRAG_SWIPE = 4, SNIFF_TYPE_DESTROY_JUMP = 7, SNIFF_TYPE_OUTPUT_INCREASE = 8 }
}
