// Codes shared by the game's scripts.
public enum GameConstants
{
	// fruit colours (cube types 1..7)
	CUBE_FIRE = 1, CUBE_WATER = 2, CUBE_METAL = 3, CUBE_WOOD = 4, CUBE_STONE = 5, CUBE_BLACK = 6, CUBE_LIGHT = 7,
	// power types as GameCube.GetPowerType gives them and ChangeToPowerCube takes them
	SPECIAL_TYPE_BOMBX_CREATE_FLAG = 1, SPECIAL_TYPE_ROW_ELIMI_CREATE_FLAG = 2, SPECIAL_TYPE_COLUMN_ELIMI_CREATE_FLAG = 3,
	SPECIAL_TYPE_COLOR_ELIMI_CREATE_FLAG = 5, SPECIAL_TYPE_BOMBPLUS_CREATE_FLAG = 6,
	POWER_CUBE_BOMB_X = 1, POWER_CUBE_ROW_ELIMI = 2, POWER_CUBE_BOMB_PLUS = 6,
	// stage modes (12 pig and 13 boss have no banner text)
	STAGE_TARGET_SCORE = 1, STAGE_TARGET_CLEAR_MUD = 2, STAGE_TARGET_GATHER = 3, STAGE_TARGET_COLLECT_DIAMOND = 4, STAGE_TARGET_CLEAR_MUSHROOM = 5,
	STAGE_TARGET_SAVE_FRUITS = 6, STAGE_TARGET_CLEAR_ALLMONSTER = 7, STAGE_TARGET_SAVE_FRUITSFROMMUSK = 8, STAGE_TARGET_SOLVECOLORMUSK = 9,
	STAGE_TARGET_GET_BIRDS = 10, STAGE_TARGET_GET_WINDMILLFLOWER = 11
}

public enum STAGE_MODE { STAGE_MODE_GATHER = 3, STAGE_MODE_BOSS = 13 }

// the last fruit type: gather codes up to it are fruits
public enum CUBE_TYPE { CUBE_ORANGE = 7 }

public static class GameComDef
{
	public const int CUBE_TYPE_APPLE = 1;
}

// Gather codes of a stage's target slots: the cube types of what is gathered where there is one
public enum STAGE_GATHER_TYPE
{
	GATHER_ICE_CUBE = GemConsts.Cube_IceFruit5, GATHER_MUD = 18, GATHER_BOUND_TRAP = 22, GATHER_BOUND_MUDTRAP = 23,
	GATHER_ENEMY1 = GemConsts.Cube_Xmas1, GATHER_ENEMY2 = GemConsts.Cube_Xmas2, GATHER_ENEMY3 = GemConsts.Cube_Xmas3, GATHER_BRANZEE1 = 28, GATHER_BRANZEE2 = 29, GATHER_BRANZEE3 = 30,
	GATHER_EGG1 = GemConsts.Cube_Egg1, GATHER_EGG2 = GemConsts.Cube_Egg2, GATHER_EGG3 = GemConsts.Cube_Egg3, GATHER_EGG4 = GemConsts.Cube_Egg4,
	GATHER_FLOWER1 = GemConsts.Cube_FlowerMatch1, GATHER_FLOWER2 = GemConsts.Cube_FlowerMatch2, GATHER_FLOWER3 = GemConsts.Cube_FlowerMatch3,
	GATHER_DIAMOND = GemConsts.Cube_Diamond, GATHER_HONEY = 86, GATHER_CUBE_CLOUDWALL = GemConsts.Cube_CloudWall,
	GATHER_CUBE_CHAIN = 659, GATHER_CUBEPOWER = 663, GATHER_SAND = (int)CubeBackType.CUBE_BACKGROUND_SAND_ID1, GATHER_FOAM = 666, GATHER_FOAM_FIX = GemConsts.Cube_WaterPuzzleFoamBranchFix1,
	GATHER_CANDY = 716, GATHER_BALL = GemConsts.Cube_Ball, GATHER_PIGGY = GemConsts.Cube_Piggy1, GATHER_UFO = GemConsts.Cube_Glue2,
	GATHER_CUBE_HAT = GemConsts.Cube_HatUniversal, GATHER_HAT1 = GemConsts.Cube_Hat1, GATHER_HAT2 = GemConsts.Cube_Hat2, GATHER_HAT3 = GemConsts.Cube_Hat3, GATHER_HAT4 = GemConsts.Cube_Hat4,
	GATHER_WINDMILL = GemConsts.Cube_WindHouse, GATHER_CUBE_BULLET = GemConsts.Cube_WindNoHouse, GATHER_CUBE_CHOCOEGG = 763,
	GATHER_BOWLING = GemConsts.Cube_Bowling1, GATHER_INGREDIENT_PAN = GemConsts.Cube_Pan1, GATHER_BEAR = GemConsts.Cube_Bear1,
	GATHER_CUBEPOWER_BOMB5 = 786, GATHER_ICE_PENCIL = 787,
	GATHER_MUSK1 = StageData.BACKGROUND_MUSK_1, GATHER_MUSK2 = StageData.BACKGROUND_MUSK_2, GATHER_MUSK3 = StageData.BACKGROUND_MUSK_3, GATHER_MUSK4 = StageData.BACKGROUND_D_MUSK
}

// frame layer sprites: "CubeSand1", "CubeSand2"
public enum CubeBackType { CUBE_BACKGROUND_SAND_ID1 = 664, CUBE_BACKGROUND_SAND_ID2 = 665 }

public enum EnumStageStar { STAGE_STAR_1 = 1, STAGE_STAR_2 = 2, STAGE_STAR_3 = 3 }

// UIManager views: 1 the main view with the map, 13 the splash (home page)
public enum EnumView { MAIN_VIEW = 1 }

public static class ViewID
{
	public const int HOME_PAGE_VIEW = 13;
}

// sound effect ids (MusicManager.PlaySE, source 4): a chain hit (SE_CLIP_ICE), a chain/cloud/honey break (SE_CLIP_BOX_CRUSH)
public static class SE
{
	public const int cube_chain = 52, cube_chain_destroy = 45;
}

// PlaySE ids played on source GAME_SOUND_BG: OVER4 a star fills (SE_CLIP_STAR_FILL), OVER5 a target is met (SE_CLIP_CUBE_GATHER_FINISH)
public enum BACKGROUND_SOUND { OVER4 = 7, OVER5 = 6 }

public enum GAME_SOUND_TYPE { GAME_SOUND_BG = 2 }
