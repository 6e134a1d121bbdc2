// Cube types: the value of GameCube._type, and of a stage cell that holds the object (StageManager.GetBackgroundBlockType).
public static class GemConsts
{
	// fruits (sprite "Fruit1".."Fruit7"), mushrooms 1..5 ("CubeIce1..5")
	public const int Cube_Dark = 1, Cube_Fire = 2, Cube_Vulcano = 3, Cube_Fruit1 = 4, Cube_Fruit2 = 5, Cube_Donut = 6, Cube_Galaxy = 7;
	public const int Cube_IceFruit1 = 8, Cube_IceFruit2 = 9, Cube_IceFruit3 = 10, Cube_IceFruit4 = 11, Cube_IceFruit5 = 12;
	// enemies, bug, eggs, flowers, pumpkins ("cubePumpkin1..4"), diamond, pig, honey pots, cloud walls, bombs of colour 1, 2, 3, 5
	public const int Cube_Xmas1 = 24, Cube_Xmas2 = 25, Cube_Xmas3 = 26, Cube_Bug = 27;
	public const int Cube_Egg1 = 32, Cube_Egg2 = 33, Cube_Egg3 = 34, Cube_Egg4 = 35;
	public const int Cube_FlowerMatch1 = 36, Cube_FlowerMatch2 = 37, Cube_FlowerMatch3 = 38;
	public const int Cube_Candy1 = 60, Cube_Candy2 = 61, Cube_Candy3 = 62, Cube_Candy4 = 63, Cube_Diamond = 64, Cube_Pig = 65;
	public const int Cube_Honey1 = 87, Cube_Honey2 = 88, Cube_Honey3 = 89, Cube_CloudWall = 96, Cube_CloudWall2 = 97, Cube_CloudWall3 = 98;
	public const int Cube_Bomb1 = 111, Cube_Bomb2 = 136, Cube_Bomb3 = 161, Cube_Bomb5 = 186;
	// foams of colour c, level l (a hit takes one level off: l - 1): 666 + (c - 1) * 6 + l - 1
	public const int Cube_WaterPuzzleFoamBranch1_1 = 666, Cube_WaterPuzzleFoamBranch1_2 = 667, Cube_WaterPuzzleFoamBranch1_3 = 668, Cube_WaterPuzzleFoamBranch1_4 = 669, Cube_WaterPuzzleFoamBranch1_5 = 670, Cube_WaterPuzzleFoamBranch1_6 = 671;
	public const int Cube_WaterPuzzleFoamBranch2_1 = 672, Cube_WaterPuzzleFoamBranch2_2 = 673, Cube_WaterPuzzleFoamBranch2_3 = 674, Cube_WaterPuzzleFoamBranch2_4 = 675, Cube_WaterPuzzleFoamBranch2_5 = 676, Cube_WaterPuzzleFoamBranch2_6 = 677;
	public const int Cube_WaterPuzzleFoamBranch3_1 = 678, Cube_WaterPuzzleFoamBranch3_2 = 679, Cube_WaterPuzzleFoamBranch3_3 = 680, Cube_WaterPuzzleFoamBranch3_4 = 681, Cube_WaterPuzzleFoamBranch3_5 = 682, Cube_WaterPuzzleFoamBranch3_6 = 683;
	public const int Cube_WaterPuzzleFoamBranch4_1 = 684, Cube_WaterPuzzleFoamBranch4_2 = 685, Cube_WaterPuzzleFoamBranch4_3 = 686, Cube_WaterPuzzleFoamBranch4_4 = 687, Cube_WaterPuzzleFoamBranch4_5 = 688, Cube_WaterPuzzleFoamBranch4_6 = 689;
	public const int Cube_WaterPuzzleFoamBranch5_1 = 690, Cube_WaterPuzzleFoamBranch5_2 = 691, Cube_WaterPuzzleFoamBranch5_3 = 692, Cube_WaterPuzzleFoamBranch5_4 = 693, Cube_WaterPuzzleFoamBranch5_5 = 694, Cube_WaterPuzzleFoamBranch5_6 = 695;
	public const int Cube_WaterPuzzleFoamBranch6_1 = 696, Cube_WaterPuzzleFoamBranch6_2 = 697, Cube_WaterPuzzleFoamBranch6_3 = 698, Cube_WaterPuzzleFoamBranch6_4 = 699, Cube_WaterPuzzleFoamBranch6_5 = 700, Cube_WaterPuzzleFoamBranch6_6 = 701;
	// fix foams: level 1 (702 is what a level 2 one becomes), level 2; soap, washer
	public const int Cube_WaterPuzzleFoamBranchFix1 = 702, Cube_WaterPuzzleFoamBranchFix2 = 703, Cube_WaterPuzzleFoamBranchFix3 = 704, Cube_WaterPuzzleFoamBranchFix4 = 705, Cube_WaterPuzzleFoamBranchFix5 = 706, Cube_WaterPuzzleFoamBranchFix6 = 707;
	public const int Cube_WaterPuzzleFoamBranch2Fix1 = 708, Cube_WaterPuzzleFoamBranch2Fix2 = 709, Cube_WaterPuzzleFoamBranch2Fix3 = 710, Cube_WaterPuzzleFoamBranch2Fix4 = 711, Cube_WaterPuzzleFoamBranch2Fix5 = 712, Cube_WaterPuzzleFoamBranch2Fix6 = 713;
	public const int Cube_WaterPuzzle1 = 714, Cube_WaterPuzzle2 = 715;
	// candy pot p, level l (a hit adds one level: l + 1): 717 + (p - 1) * 4 + l - 1; candy boxes
	public const int Cube_Candy_Pot1_1 = 717, Cube_Candy_Pot1_2 = 718, Cube_Candy_Pot1_3 = 719, Cube_Candy_Pot1_4 = 720, Cube_Candy_Pot2_1 = 721, Cube_Candy_Pot2_2 = 722, Cube_Candy_Pot2_3 = 723, Cube_Candy_Pot2_4 = 724;
	public const int Cube_Candy_Pot3_1 = 725, Cube_Candy_Pot3_2 = 726, Cube_Candy_Pot3_3 = 727, Cube_Candy_Pot3_4 = 728, Cube_Candy_Pot4_1 = 729, Cube_Candy_Pot4_2 = 730, Cube_Candy_Pot4_3 = 731, Cube_Candy_Pot4_4 = 732;
	public const int Cube_Candy_Pot5_1 = 733, Cube_Candy_Pot5_2 = 734, Cube_Candy_Pot5_3 = 735, Cube_Candy_Pot5_4 = 736, Cube_Candy_Pot6_1 = 737, Cube_Candy_Pot6_2 = 738, Cube_Candy_Pot6_3 = 739, Cube_Candy_Pot6_4 = 740;
	public const int Cube_Candy_Box1 = 741, Cube_Candy_Box2 = 742, Cube_Candy_Box3 = 743, Cube_Candy_Box4 = 744;
	// ball, ball spot, piggies, UFOs ("CubeUFO_1/2"), hats, windmills, eggies, eggy pot
	public const int Cube_Ball = 745, Cube_BallSpot = 746, Cube_Piggy1 = 747, Cube_Piggy2 = 748, Cube_Piggy3 = 749, Cube_Glue1 = 750, Cube_Glue2 = 751;
	public const int Cube_HatUniversal = 752, Cube_Hat1 = 753, Cube_Hat2 = 754, Cube_Hat3 = 755, Cube_Hat4 = 756, Cube_Hat5 = 757, Cube_Hat6 = 758;
	public const int Cube_WindHouse = 759, Cube_WindNoHouse = 790;
	public const int Cube_EggyJumper1 = 760, Cube_EggyJumper2 = 761, Cube_EggyJumper3 = 762, Cube_EggyPot = 764;
	// 2x2 objects: the base cell, then its Top, Right and TopRight cells
	public const int Cube_Bowling1 = 765, Cube_Bowling2 = 766, Cube_Bowling3 = 767, Cube_Bowling4 = 768;
	public const int Cube_Pan1 = 769, Cube_Pan2 = 770, Cube_Pan3 = 771, Cube_Pan4 = 772;
	public const int Cube_Bear1 = 773, Cube_Bear2 = 774, Cube_Bear3 = 775, Cube_Bear4 = 776;
	// plain foams, level 1..6
	public const int Cube_WaterPuzzleFoam1 = 780, Cube_WaterPuzzleFoam2 = 781, Cube_WaterPuzzleFoam3 = 782, Cube_WaterPuzzleFoam4 = 783, Cube_WaterPuzzleFoam5 = 784, Cube_WaterPuzzleFoam6 = 785;

	// musk overlay of a cube (GameCube.muskType, 0 = none); GameCube.MUSK_TYPE_* are the same values
	public const int Musk_Type1 = 1, Musk_Type2 = 2, Musk_Type3 = 3, Musk_DMusk = 4, Musk_SpreadIce = 5;
}

// Other names of some cube types
public static class CubeType
{
	public const int EGG_1 = GemConsts.Cube_Egg1, EGG_2 = GemConsts.Cube_Egg2, EGG_3 = GemConsts.Cube_Egg3, EGG_4 = GemConsts.Cube_Egg4;
	public const int FLOWER_1 = GemConsts.Cube_FlowerMatch1, FLOWER_2 = GemConsts.Cube_FlowerMatch2, FLOWER_3 = GemConsts.Cube_FlowerMatch3;
	public const int HONEY_POT_1 = GemConsts.Cube_Honey1, HONEY_POT_2 = GemConsts.Cube_Honey2, HONEY_POT_3 = GemConsts.Cube_Honey3;
	public const int CLOUD_WALL_1 = GemConsts.Cube_CloudWall, CLOUD_WALL_2 = GemConsts.Cube_CloudWall2;
	public const int CANDY_BOX_1 = GemConsts.Cube_Candy_Box1, CANDY_BOX_2 = GemConsts.Cube_Candy_Box2, CANDY_BOX_3 = GemConsts.Cube_Candy_Box3, CANDY_BOX_4 = GemConsts.Cube_Candy_Box4;
	public const int PUMPKIN_1 = GemConsts.Cube_Candy1, PUMPKIN_2 = GemConsts.Cube_Candy2, PUMPKIN_3 = GemConsts.Cube_Candy3, PUMPKIN_4 = GemConsts.Cube_Candy4;
}
