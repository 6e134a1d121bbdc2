/*
 * Checks a table of cube type numbers against the sprites they must show. For each row, a bare
 * cube gets a child UISprite named Background, and SetCubeType is called with the number. The
 * child's sprite name is then matched against the row's pattern.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ConstantsTests : GameTest {
	// The cube types other code writes as numbers must land on their case in GameCube.SetCubeType (a switch on GemConsts).
	[Theory]
	[InlineData(1, "^Fruit1-")] [InlineData(8, "^CubeIce1-")] [InlineData(12, "^CubeIce5-")] [InlineData(24, "^CubeEnemy1$")]
	[InlineData(26, "^CubeEnemy3$")] [InlineData(27, "^CubeBug$")] [InlineData(32, "^cubeEgg1$")] [InlineData(35, "^cubeEgg4$")]
	[InlineData(36, "^cubeFlower1$")] [InlineData(61, "^cubePumpkin2$")] [InlineData(64, "^CubeDiamond")] [InlineData(65, "^FruitPig$")]
	[InlineData(87, "^CubeHoneyPot1$")] [InlineData(96, "^CloudWall1$")] [InlineData(98, "^CloudWall3$")] [InlineData(111, "^CubeBomb1$")]
	[InlineData(136, "^CubeBomb2$")] [InlineData(186, "^CubeBomb5$")] [InlineData(702, "^CubeFoam_Fix_")] [InlineData(745, "^CubeBall$")]
	[InlineData(746, "^CubeBallSpot$")] [InlineData(749, "^CubePiggy3$")] [InlineData(750, "^CubeUFO_1$")] [InlineData(759, "^CubeWindmill-empty$")]
	[InlineData(760, "^CubeEggy-1$")] [InlineData(764, "^CubeEggyPot$")] [InlineData(790, "^CubeWindmill-empty$")]
	public void ACubeTypeWrittenAsANumberShowsItsSprite(int type, string sprite) {
		var cube = new GameObject("Cube");
		var background = new GameObject("Background").AddComponent<UISprite>();
		// The sprite is read back from this child, so it is parented under the cube before the
		// type is set.
		background.transform.parent = cube.transform;
		cube.AddComponent<GameCube>().SetCubeType(type);
		// A pattern ending in $ must match the whole name, while one ending in "-" or "_" fixes
		// only the start; 759 and 790 both expect the same sprite.
		Assert.Matches(new Regex(sprite), background.spriteName);
	}
}
