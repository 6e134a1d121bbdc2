/*
 * Turns a board cell's numeric type and power flags into the look of its "Background" child
 * sprite, and manages the cover layers a cell can carry: spread ice, three numbered musk kinds and
 * a "DMusk". SetCubeType picks a sprite name per type, keeps lazily drawn variant indexes stable
 * across calls, then fixes the scale. The musk methods create or reuse a child object named
 * "MuskSprite" made from FruitChainPrefab. The move methods reparent that child to another cube
 * before enabling the matching musk there, so the sprite is carried rather than recreated. Changes
 * the board must know about are reported to the GameEngine singleton with this cube's _xCo and
 * _yCo.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
    /// <summary>
    /// Power flags are checked first, and the first one that is set returns early with its own
    /// sprite. Otherwise the switch on _type picks the sprite, and every path that reaches the end
    /// of the method gets the same fixed scale.
    /// </summary>
    public void SetCubeType(int type, bool selected=false){
        // _type is stored before any early return, so a power cube still records the type it was
        // given even though its sprite ignores it.
        _type=type;
        
        // Expects a child named "Background" that carries a UISprite; everything this method draws
        // goes to that sprite.
        GameObject cubeObject=this.transform.Find("Background").gameObject;
        // GetComponent with typeof and an "as" cast yields null when no UISprite is present, and
        // the property writes below would then throw.
        UISprite cubeSprite = cubeObject.GetComponent(typeof(UISprite)) as UISprite;
        
        // The flags are tested in a fixed order: destroy-this-type or destroy-all, row, column, 3
        // bomb, 5 bomb. The first one set wins, so a cube with both the row and bomb flags draws
        // as a row power. These returns skip the variant index draw and the scaling at the end, so
        // a power sprite keeps whatever scale its transform already had.
        if(_powerDestroyThisType||_powerDestroyAll){
            cubeSprite.spriteName ="CubePowerSuper";
            cubeSprite.depth=15;
            return;
        }
        
        if(_powerDestroyRow){
            cubeSprite.spriteName ="CubePowerRow";
            cubeSprite.depth=15;
            
            //Flip it randomly
            if(Random.Range(1,3)==1){
                // Random.Range with int arguments excludes the upper bound, so it yields 1 or 2
                // and the flip happens half the time. Rotate is relative, so a second call on the
                // same cube adds another 180 degrees and can undo an earlier flip.
                cubeSprite.transform.Rotate(new Vector3 (0.0f,0.0f,1.0f),180.0f);
            }
            
            return;
        }
        
        if(_powerDestroyColum){
            cubeSprite.spriteName ="CubePowerColum";
            cubeSprite.depth=15;
            
            //Flip it randomly
            if(Random.Range(1,3)==1){
                // The column sprite gets the same coin-flip half turn as the row sprite; a 180
                // degree turn keeps it upright in its axis and only reverses the artwork.
                cubeSprite.transform.Rotate(new Vector3 (0.0f,0.0f,1.0f),180.0f);
            }
            return;
        }
        
        if(_powerBomb){
            cubeSprite.spriteName ="CubePowerBomb3";
            cubeSprite.depth=15;
            return;
        }
        
        // _powerBomb is tested first, so a cube with both bomb flags shows the "CubePowerBomb3"
        // sprite.
        if(_powerBomb5){
            cubeSprite.spriteName ="CubePowerBomb5";
            cubeSprite.depth=15;
            return;
        }
        
        
        
        //Always generate random index, in case we need it for ice cube
         if(_cubeRandomIndex<0){
            // The index is drawn only while it is negative, so it is picked once per cube and
            // reused on every later call; Random.Range(1,6) gives 1 to 5. A cube whose index is 4
            // shows "Fruit1-4" as Cube_Dark and keeps the 4 if it later becomes Cube_IceFruit1,
            // showing "CubeIce1-4". The foam Fix1 and Fix2 types read the same index.
            _cubeRandomIndex =Random.Range(1,6);
        }
        
        //We need it if diamond have randomized the look
         if(_cubeDiamondIndex<0){
            // Drawn the same way, 1 to 5, but only the Cube_Diamond case reads it, so a diamond's
            // look does not depend on the fruit variant and also stays fixed once chosen.
            _cubeDiamondIndex =Random.Range(1,6);
        }
        
        // Every case sets depth 15 except Cube_Diamond, which keeps the sprite's current depth.
        // The non-fruit cases also call MakePixelPerfect, while the seven basic fruit types and
        // the diamond do not.
        switch(_type){
        case GemConsts.Cube_Dark:
            // The first six basic fruit types append the stored variant index, giving each five
            // looks; with index 3, Cube_Fire shows "Fruit2-3".
            cubeSprite.spriteName ="Fruit1-"+_cubeRandomIndex;
            cubeSprite.depth=15;
            break;
        case GemConsts.Cube_Fire:
            cubeSprite.spriteName ="Fruit2-"+_cubeRandomIndex;
            cubeSprite.depth=15;
            break;
        case GemConsts.Cube_Vulcano:
            cubeSprite.spriteName ="Fruit3-"+_cubeRandomIndex;
            cubeSprite.depth=15;
            break;
        case GemConsts.Cube_Fruit1:
            cubeSprite.spriteName ="Fruit4-"+_cubeRandomIndex;
            cubeSprite.depth=15;
            break;
        case GemConsts.Cube_Fruit2:
            cubeSprite.spriteName ="Fruit5-"+_cubeRandomIndex;
            cubeSprite.depth=15;
            break;
        case GemConsts.Cube_Donut:
            cubeSprite.spriteName ="Fruit6-"+_cubeRandomIndex;
            cubeSprite.depth=15;
            break;
        case GemConsts.Cube_Galaxy:
            // Cube_Galaxy has a single sprite and ignores the variant index.
            cubeSprite.spriteName ="Fruit7";
            cubeSprite.depth=15;
            break;
            
        case GemConsts.Cube_Bug:
            cubeSprite.spriteName ="CubeBug";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            // Within this switch only Cube_Bug sets OutputNum, to 1; every other case leaves it as
            // it was.
            OutputNum=1;
            break;
        case GemConsts.Cube_Pig:
            cubeSprite.spriteName ="FruitPig";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
            
        case GemConsts.Cube_Xmas3:
            cubeSprite.spriteName ="CubeEnemy3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
            
       case GemConsts.Cube_Xmas2:
            cubeSprite.spriteName ="CubeEnemy2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
            
        case GemConsts.Cube_Xmas1:
            cubeSprite.spriteName ="CubeEnemy1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
        case GemConsts.Cube_Egg1:
            // Egg, pumpkin, honey, cloud-wall, hat, piggy and candy-box types map one to one onto
            // fixed sprite names. Each constant therefore needs a sprite of exactly that name in
            // the UISprite's atlas.
            cubeSprite.spriteName ="cubeEgg1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
        case GemConsts.Cube_Egg2:
            cubeSprite.spriteName ="cubeEgg2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
        case GemConsts.Cube_Egg3:
            cubeSprite.spriteName ="cubeEgg3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
        case GemConsts.Cube_Egg4:
            cubeSprite.spriteName ="cubeEgg4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
        case GemConsts.Cube_Bomb1:
            cubeSprite.spriteName ="CubeBomb1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();   
            break; 
        case GemConsts.Cube_Bomb2:
            cubeSprite.spriteName ="CubeBomb2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();   
            break; 
        case GemConsts.Cube_Bomb3:
            cubeSprite.spriteName ="CubeBomb3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();   
            break; 
        case GemConsts.Cube_Bomb5:
            cubeSprite.spriteName ="CubeBomb5";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();   
            break; 
        
        case GemConsts.Cube_Candy1:
            // The Candy1 to Candy4 types draw "cubePumpkin" sprites; sprite names here need not
            // match the constant names.
            cubeSprite.spriteName ="cubePumpkin1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
        case GemConsts.Cube_Candy2:
            cubeSprite.spriteName ="cubePumpkin2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
        case GemConsts.Cube_Candy3:
            cubeSprite.spriteName ="cubePumpkin3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
        case GemConsts.Cube_Candy4:
            cubeSprite.spriteName ="cubePumpkin4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
            
        case GemConsts.Cube_Honey1:
            cubeSprite.spriteName ="CubeHoneyPot1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
        case GemConsts.Cube_Honey2:
            cubeSprite.spriteName ="CubeHoneyPot2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
        case GemConsts.Cube_Honey3:
            cubeSprite.spriteName ="CubeHoneyPot3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
            
        case GemConsts.Cube_CloudWall:
            cubeSprite.spriteName ="CloudWall1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
        case GemConsts.Cube_CloudWall2:
            cubeSprite.spriteName ="CloudWall2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
        case GemConsts.Cube_CloudWall3:
            cubeSprite.spriteName ="CloudWall3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
            
        case GemConsts.Cube_IceFruit1:
            // Ice fruits reuse the cube's variant index. If the index was already drawn, a cube
            // turned into Cube_IceFruit1 by ChangeToMushroom shows the ice sprite with the same
            // number it had before.
            cubeSprite.spriteName ="CubeIce1-"+_cubeRandomIndex;
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();   
            break; 
        case GemConsts.Cube_IceFruit2:
            cubeSprite.spriteName ="CubeIce2-"+_cubeRandomIndex;
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();   
            break; 
        case GemConsts.Cube_IceFruit3:
            cubeSprite.spriteName ="CubeIce3-"+_cubeRandomIndex;
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();   
            break; 
        case GemConsts.Cube_IceFruit4:
            cubeSprite.spriteName ="CubeIce4-"+_cubeRandomIndex;
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();   
            break; 
        case GemConsts.Cube_IceFruit5:
            cubeSprite.spriteName ="CubeIce5-"+_cubeRandomIndex;
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();   
            break; 
            
            
        case GemConsts.Cube_Bowling1:
            cubeSprite.spriteName ="CubeBowling";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Bowling2:
            cubeSprite.spriteName ="CubeBowling";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();   
            // Bowling2 to Bowling4 load the same sprite as Bowling1 but set alpha to 0, so of the
            // four bowling types only Bowling1 is visible.
            cubeSprite.alpha=0.0f;
            break;
       case GemConsts.Cube_Bowling3:
            cubeSprite.spriteName ="CubeBowling";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            cubeSprite.alpha=0.0f;
            break;
       case GemConsts.Cube_Bowling4:
            cubeSprite.spriteName ="CubeBowling";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            cubeSprite.alpha=0.0f;
            break;
            
        case GemConsts.Cube_Pan1:
            cubeSprite.spriteName ="CubePanBase";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Pan2:
            cubeSprite.spriteName ="CubePanBase";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            // Pan2 to Pan4 follow the same rule: they use the shared "CubePanBase" sprite at alpha
            // 0, and only Pan1 shows.
            cubeSprite.alpha=0.0f;
            break;
       case GemConsts.Cube_Pan3:
            cubeSprite.spriteName ="CubePanBase";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            cubeSprite.alpha=0.0f;
            break;
       case GemConsts.Cube_Pan4:
            cubeSprite.spriteName ="CubePanBase";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            cubeSprite.alpha=0.0f;
            break;
            
            
        case GemConsts.Cube_Bear1:
            cubeSprite.spriteName ="CubeBear";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Bear2:
            cubeSprite.spriteName ="CubeBear";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            // Bear2 to Bear4 also share Bear1's sprite at alpha 0, leaving only Bear1 visible.
            cubeSprite.alpha=0.0f;
            break;
       case GemConsts.Cube_Bear3:
            cubeSprite.spriteName ="CubeBear";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            cubeSprite.alpha=0.0f;
            break;
       case GemConsts.Cube_Bear4:
            cubeSprite.spriteName ="CubeBear";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            cubeSprite.alpha=0.0f;
            break;
        
        case GemConsts.Cube_EggyPot:
            cubeSprite.spriteName ="CubeEggyPot";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_EggyJumper1:
            cubeSprite.spriteName ="CubeEggy-1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_EggyJumper2:
            cubeSprite.spriteName ="CubeEggy-2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_EggyJumper3:
            cubeSprite.spriteName ="CubeEggy-3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
            
        case GemConsts.Cube_WindHouse:
        // Both windmill types start from the same empty-windmill sprite; nothing in this method
        // draws them differently.
        case GemConsts.Cube_WindNoHouse:
            cubeSprite.spriteName ="CubeWindmill-empty";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_HatUniversal:
            cubeSprite.spriteName ="CubeHat_universal";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Hat1:
            cubeSprite.spriteName ="CubeHat_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Hat2:
            cubeSprite.spriteName ="CubeHat_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Hat3:
            cubeSprite.spriteName ="CubeHat_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Hat4:
            cubeSprite.spriteName ="CubeHat_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Hat5:
            cubeSprite.spriteName ="CubeHat_5";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Hat6:
            cubeSprite.spriteName ="CubeHat_6";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Glue1:
            cubeSprite.spriteName ="CubeUFO_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Glue2:
            cubeSprite.spriteName ="CubeUFO_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
            
        case GemConsts.Cube_Piggy1:
            cubeSprite.spriteName ="CubePiggy1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Piggy2:
            cubeSprite.spriteName ="CubePiggy2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Piggy3:
            cubeSprite.spriteName ="CubePiggy3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
            
        case GemConsts.Cube_BallSpot:
            cubeSprite.spriteName ="CubeBallSpot";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Ball:
            cubeSprite.spriteName ="CubeBall";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
            
        case GemConsts.Cube_Candy_Box1:
            cubeSprite.spriteName ="CubeCandyBox1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Box2:
            cubeSprite.spriteName ="CubeCandyBox2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Box3:
            cubeSprite.spriteName ="CubeCandyBox3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Box4:
            cubeSprite.spriteName ="CubeCandyBox4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Pot1_1:
            // Candy pot sprites are named by pot number and then step, so Cube_Candy_Pot3_2 shows
            // "CubeCandyPot_3_2"; there are six pots with four steps each.
            cubeSprite.spriteName ="CubeCandyPot_1_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Candy_Pot1_2:
            cubeSprite.spriteName ="CubeCandyPot_1_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Pot1_3:
            cubeSprite.spriteName ="CubeCandyPot_1_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Pot1_4:
            cubeSprite.spriteName ="CubeCandyPot_1_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Candy_Pot2_1:
            cubeSprite.spriteName ="CubeCandyPot_2_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Candy_Pot2_2:
            cubeSprite.spriteName ="CubeCandyPot_2_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Pot2_3:
            cubeSprite.spriteName ="CubeCandyPot_2_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Pot2_4:
            cubeSprite.spriteName ="CubeCandyPot_2_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Candy_Pot3_1:
            cubeSprite.spriteName ="CubeCandyPot_3_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Candy_Pot3_2:
            cubeSprite.spriteName ="CubeCandyPot_3_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Pot3_3:
            cubeSprite.spriteName ="CubeCandyPot_3_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Pot3_4:
            cubeSprite.spriteName ="CubeCandyPot_3_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Candy_Pot4_1:
            cubeSprite.spriteName ="CubeCandyPot_4_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Candy_Pot4_2:
            cubeSprite.spriteName ="CubeCandyPot_4_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Pot4_3:
            cubeSprite.spriteName ="CubeCandyPot_4_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Pot4_4:
            cubeSprite.spriteName ="CubeCandyPot_4_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
            
        case GemConsts.Cube_Candy_Pot5_1:
            cubeSprite.spriteName ="CubeCandyPot_5_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Candy_Pot5_2:
            cubeSprite.spriteName ="CubeCandyPot_5_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Pot5_3:
            cubeSprite.spriteName ="CubeCandyPot_5_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Pot5_4:
            cubeSprite.spriteName ="CubeCandyPot_5_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Candy_Pot6_1:
            cubeSprite.spriteName ="CubeCandyPot_6_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_Candy_Pot6_2:
            cubeSprite.spriteName ="CubeCandyPot_6_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Pot6_3:
            cubeSprite.spriteName ="CubeCandyPot_6_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_Candy_Pot6_4:
            cubeSprite.spriteName ="CubeCandyPot_6_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_WaterPuzzle1:
            cubeSprite.spriteName ="CubeSoap";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
        case GemConsts.Cube_WaterPuzzle2:
            cubeSprite.spriteName ="CubeWasher";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();  
            break;
            
        case GemConsts.Cube_WaterPuzzleFoam1:
            // Foam has six plain steps named "CubeFoam_normal_N" and six branches of six steps
            // named "CubeFoam_B_N", so Cube_WaterPuzzleFoamBranch4_5 shows "CubeFoam_4_5".
            cubeSprite.spriteName ="CubeFoam_normal_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoam2:
            cubeSprite.spriteName ="CubeFoam_normal_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoam3:
            cubeSprite.spriteName ="CubeFoam_normal_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoam4:
            cubeSprite.spriteName ="CubeFoam_normal_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoam5:
            cubeSprite.spriteName ="CubeFoam_normal_5";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoam6:
            cubeSprite.spriteName ="CubeFoam_normal_6";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
            
            
        case GemConsts.Cube_WaterPuzzleFoamBranch1_1:
            cubeSprite.spriteName ="CubeFoam_1_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch1_2:
            cubeSprite.spriteName ="CubeFoam_1_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch1_3:
            cubeSprite.spriteName ="CubeFoam_1_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch1_4:
            cubeSprite.spriteName ="CubeFoam_1_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch1_5:
            cubeSprite.spriteName ="CubeFoam_1_5";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch1_6:
            cubeSprite.spriteName ="CubeFoam_1_6";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
       
            
        case GemConsts.Cube_WaterPuzzleFoamBranch2_1:
            cubeSprite.spriteName ="CubeFoam_2_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch2_2:
            cubeSprite.spriteName ="CubeFoam_2_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch2_3:
            cubeSprite.spriteName ="CubeFoam_2_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch2_4:
            cubeSprite.spriteName ="CubeFoam_2_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch2_5:
            cubeSprite.spriteName ="CubeFoam_2_5";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch2_6:
            cubeSprite.spriteName ="CubeFoam_2_6";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
            
            
        case GemConsts.Cube_WaterPuzzleFoamBranch3_1:
            cubeSprite.spriteName ="CubeFoam_3_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch3_2:
            cubeSprite.spriteName ="CubeFoam_3_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch3_3:
            cubeSprite.spriteName ="CubeFoam_3_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch3_4:
            cubeSprite.spriteName ="CubeFoam_3_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch3_5:
            cubeSprite.spriteName ="CubeFoam_3_5";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch3_6:
            cubeSprite.spriteName ="CubeFoam_3_6";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
            
            
        case GemConsts.Cube_WaterPuzzleFoamBranch4_1:
            cubeSprite.spriteName ="CubeFoam_4_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch4_2:
            cubeSprite.spriteName ="CubeFoam_4_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch4_3:
            cubeSprite.spriteName ="CubeFoam_4_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch4_4:
            cubeSprite.spriteName ="CubeFoam_4_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch4_5:
            cubeSprite.spriteName ="CubeFoam_4_5";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch4_6:
            cubeSprite.spriteName ="CubeFoam_4_6";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
            
            
        case GemConsts.Cube_WaterPuzzleFoamBranch5_1:
            cubeSprite.spriteName ="CubeFoam_5_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch5_2:
            cubeSprite.spriteName ="CubeFoam_5_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch5_3:
            cubeSprite.spriteName ="CubeFoam_5_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch5_4:
            cubeSprite.spriteName ="CubeFoam_5_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch5_5:
            cubeSprite.spriteName ="CubeFoam_5_5";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch5_6:
            cubeSprite.spriteName ="CubeFoam_5_6";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
            
            
        case GemConsts.Cube_WaterPuzzleFoamBranch6_1:
            cubeSprite.spriteName ="CubeFoam_6_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch6_2:
            cubeSprite.spriteName ="CubeFoam_6_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch6_3:
            cubeSprite.spriteName ="CubeFoam_6_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch6_4:
            cubeSprite.spriteName ="CubeFoam_6_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch6_5:
            cubeSprite.spriteName ="CubeFoam_6_5";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        case GemConsts.Cube_WaterPuzzleFoamBranch6_6:
            cubeSprite.spriteName ="CubeFoam_6_6";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
            
        case GemConsts.Cube_WaterPuzzleFoamBranchFix1:
            // Fix1 and Fix2 append the random index, so they can only reach suffixes 1 to 5. Fix1
            // with index 3 therefore shows "CubeFoam_Fix_3", the same sprite as Fix3. Fix2 with
            // index 2 shows "CubeFoam_Fix2_2", the same sprite as Branch2Fix2.
            cubeSprite.spriteName ="CubeFoam_Fix_"+_cubeRandomIndex;
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
        
        case GemConsts.Cube_WaterPuzzleFoamBranchFix2:
            cubeSprite.spriteName ="CubeFoam_Fix2_"+_cubeRandomIndex;
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
            
         case GemConsts.Cube_WaterPuzzleFoamBranchFix3:
            cubeSprite.spriteName ="CubeFoam_Fix_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
         case GemConsts.Cube_WaterPuzzleFoamBranchFix4:
            cubeSprite.spriteName ="CubeFoam_Fix_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
         case GemConsts.Cube_WaterPuzzleFoamBranchFix5:
            cubeSprite.spriteName ="CubeFoam_Fix_5";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
         case GemConsts.Cube_WaterPuzzleFoamBranchFix6:
            cubeSprite.spriteName ="CubeFoam_Fix_6";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
            
         case GemConsts.Cube_WaterPuzzleFoamBranch2Fix1:
            cubeSprite.spriteName ="CubeFoam_Fix2_1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
         case GemConsts.Cube_WaterPuzzleFoamBranch2Fix2:
            cubeSprite.spriteName ="CubeFoam_Fix2_2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
         case GemConsts.Cube_WaterPuzzleFoamBranch2Fix3:
            cubeSprite.spriteName ="CubeFoam_Fix2_3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
         case GemConsts.Cube_WaterPuzzleFoamBranch2Fix4:
            cubeSprite.spriteName ="CubeFoam_Fix2_4";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
         case GemConsts.Cube_WaterPuzzleFoamBranch2Fix5:
            cubeSprite.spriteName ="CubeFoam_Fix2_5";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
         case GemConsts.Cube_WaterPuzzleFoamBranch2Fix6:
            cubeSprite.spriteName ="CubeFoam_Fix2_6";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect(); 
            break;
            
        
        case GemConsts.Cube_FlowerMatch1:
            cubeSprite.spriteName ="cubeFlower1";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
        case GemConsts.Cube_FlowerMatch2:
            cubeSprite.spriteName ="cubeFlower2";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
        case GemConsts.Cube_FlowerMatch3:
            cubeSprite.spriteName ="cubeFlower3";
            cubeSprite.depth=15;
            cubeSprite.MakePixelPerfect();
            break;
           
        case GemConsts.Cube_Diamond:
             // The diamond sprite is "CubeDiamond" plus its own index from 1 to 5; depth and
             // pixel-perfect sizing are left unchanged for this type.
             cubeSprite.spriteName ="CubeDiamond"+_cubeDiamondIndex;
            break;
            
        default:
            // Unknown types remove the UISprite component instead of drawing. Unity's Destroy
            // takes effect at the end of the frame, so the scaling lines below still run on this
            // call against the sprite's transform.
            Destroy(cubeSprite);
            break;   
        }
        
        // Every type that reaches this point is set to a 72 by 72 local scale, replacing whatever
        // size MakePixelPerfect gave it in the switch.
        cubeSprite.transform.localScale = new Vector3(72.0f, 72.0f, 1.0f);

        if(_type == 765 || _type == 769 || _type == 773)
        {
            // These three type values get a sprite twice the tile width and height, moved half a
            // tile along x and y from its current local position. With 72 by 72 tiles that is a
            // 144 by 144 scale and a shift of 36 on each axis. Because the shift is added to the
            // current position rather than assigned, the result depends on where the sprite was
            // before the call.
            cubeSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * 2.0f, GameEngine.GetInstance().tileHeight * 2.0f, 1.0f);
            cubeSprite.transform.localPosition = new Vector3(cubeSprite.transform.localPosition.x + (GameEngine.GetInstance().tileWidth / 2.0f), cubeSprite.transform.localPosition.y + (GameEngine.GetInstance().tileHeight / 2.0f), cubeSprite.transform.localPosition.z);
        }
    }
    
    
    /// <summary>
    /// Turns this cube into Cube_IceFruit1 unless IsNonCanChangeToMushroom returns true. It then
    /// reports the change at (_xCo, _yCo) to the engine and sets OutputNum to 1, in that order.
    /// </summary>
    public void ChangeToMushroom(){
        if(IsNonCanChangeToMushroom()){
            return;   
        }
        ChangeCubeType(GemConsts.Cube_IceFruit1);
        GameEngine.GetInstance().NotifyCubeChangeToMushroom(_xCo,_yCo, this.gameObject);
        OutputNum=1;
    }
    
     /// <summary>
     /// Gives the same engine report and OutputNum as ChangeToMushroom, but sets Cube_CloudWall and
     /// skips the eligibility check, so any cube it is called on changes. The engine is told
     /// through NotifyCubeChangeToMushroom for this case as well.
     /// </summary>
     public void ChangeToCloudWall(){
         ChangeCubeType(GemConsts.Cube_CloudWall);
        GameEngine.GetInstance().NotifyCubeChangeToMushroom(_xCo,_yCo, this.gameObject);
        OutputNum=1;
    }
    
    /// <summary>
    /// Per-frame fade for the spread-ice overlay. While muskType is Musk_SpreadIce, alpha climbs by
    /// MUSK_ALPHA_SPEED per second and is capped at 1; otherwise it falls at the same rate. A full
    /// fade in either direction takes 1 / MUSK_ALPHA_SPEED seconds. It scales by Time.deltaTime, so
    /// it is meant to run once per frame, and it does nothing when no overlay exists.
    /// </summary>
    public void UpdateSpreadIceAnim(){
        if(_spreadIceSprite==null){
            return;   
        }
        if(muskType==GemConsts.Musk_SpreadIce){
            _spreadIceSprite.alpha+=MUSK_ALPHA_SPEED*Time.deltaTime;
            // The cap holds alpha at exactly 1, so the overlay stays fully opaque for as long as
            // the spread-ice musk lasts.
            if(_spreadIceSprite.alpha>1.0f){
                _spreadIceSprite.alpha=1.0f;   
            }
        }else{
            _spreadIceSprite.alpha-=MUSK_ALPHA_SPEED*Time.deltaTime;
            if(_spreadIceSprite.alpha<=0.0f){
                // Clearing the field after destroying the object lets EnableMuskSpreadIce build a
                // fresh overlay next time, and makes later calls here stop at the null check.
                Destroy( _spreadIceSprite.gameObject);
                _spreadIceSprite=null;
            }
        }
    }
    
    /// <summary>
    /// Only clears muskType; the overlay itself is left for UpdateSpreadIceAnim to fade out and
    /// destroy. It also sets SpreadIceDestroyed on the engine and asks it to launch a spread-ice
    /// bullet using this cell's grid coordinates and world position.
    /// </summary>
    public void DisableMuskSpreadIce(){
        muskType =0;
        
        GameEngine.GetInstance().SpreadIceDestroyed =true;
        GameEngine.GetInstance().BirthASpreadIceBulletRandom(_xCo,_yCo,this.transform.position);
    }
    
    /// <summary>
    /// Reuses the existing overlay when there is one; otherwise it instantiates FruitChainPrefab as
    /// a child at the cube's centre, scaled to one tile. Alpha restarts at 0 on every call, so even
    /// a reused overlay fades in again through UpdateSpreadIceAnim. OutputNum is set to 1, as in
    /// the change-type methods.
    /// </summary>
    public void EnableMuskSpreadIce(){
        if(_spreadIceSprite==null){
            GameObject muskSpriteObject = Instantiate(FruitChainPrefab) as GameObject;
            muskSpriteObject.transform.parent = this.transform;
            muskSpriteObject.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
             muskSpriteObject.transform.localScale=new Vector3(GameEngine.GetInstance().tileWidth ,GameEngine.GetInstance().tileHeight, 1.0f);
            // The overlay gets the same child name as the musk sprites, so the Find("MuskSprite")
            // lookups in the musk methods can return it.
            muskSpriteObject.name ="MuskSprite";
            _spreadIceSprite = muskSpriteObject.GetComponent(typeof(UISprite)) as UISprite;
        }
        _spreadIceSprite.spriteName="CubeSpreadIce";
        _spreadIceSprite.alpha =0.0f;
        muskType=GemConsts.Musk_SpreadIce;
        
        OutputNum=1;
    }
    
    /// <summary>
    /// Creates a "MuskSprite" child from FruitChainPrefab only when Find returns null, placing it
    /// at the cube centre at one tile in size. It then shows "CubeMusk1" and sets muskType. On a
    /// cube that already has a musk child, this only relabels that child.
    /// </summary>
    public void EnableMusk1(){
        UISprite muskSprite;
        if(this.transform.Find("MuskSprite")==null){
            GameObject muskSpriteObject = Instantiate(FruitChainPrefab) as GameObject;
            muskSpriteObject.transform.parent = this.transform;
            muskSpriteObject.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
             muskSpriteObject.transform.localScale=new Vector3(GameEngine.GetInstance().tileWidth ,GameEngine.GetInstance().tileHeight, 1.0f);
            muskSpriteObject.name ="MuskSprite";
            muskSprite = muskSpriteObject.GetComponent(typeof(UISprite)) as UISprite;
        }else{
            muskSprite = (this.transform.Find("MuskSprite").GetComponent(typeof(UISprite)) as UISprite);
        }
        muskSprite.spriteName="CubeMusk1";
        muskType=GemConsts.Musk_Type1;
    }
    
    /// <summary>
    /// Uses the same create-or-reuse steps as EnableMusk1, with "CubeMusk2" and Musk_Type2.
    /// </summary>
    public void EnableMusk2(){
        UISprite muskSprite;
        if(this.transform.Find("MuskSprite")==null){
            GameObject muskSpriteObject = Instantiate(FruitChainPrefab) as GameObject;
            muskSpriteObject.transform.parent = this.transform;
            muskSpriteObject.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
             muskSpriteObject.transform.localScale=new Vector3(GameEngine.GetInstance().tileWidth ,GameEngine.GetInstance().tileHeight, 1.0f);
            muskSpriteObject.name ="MuskSprite";
            muskSprite = muskSpriteObject.GetComponent(typeof(UISprite)) as UISprite;
        }else{
            muskSprite = (this.transform.Find("MuskSprite").GetComponent(typeof(UISprite)) as UISprite);
        }
        muskSprite.spriteName="CubeMusk2";
        muskType=GemConsts.Musk_Type2;
    }
    
    /// <summary>
    /// Uses the same create-or-reuse steps as EnableMusk1, with "CubeMusk3" and Musk_Type3.
    /// </summary>
    public void EnableMusk3(){
        UISprite muskSprite;
        if(this.transform.Find("MuskSprite")==null){
            GameObject muskSpriteObject = Instantiate(FruitChainPrefab) as GameObject;
            muskSpriteObject.transform.parent = this.transform;
            muskSpriteObject.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
             muskSpriteObject.transform.localScale=new Vector3(GameEngine.GetInstance().tileWidth ,GameEngine.GetInstance().tileHeight, 1.0f);
            muskSpriteObject.name ="MuskSprite";
            muskSprite = muskSpriteObject.GetComponent(typeof(UISprite)) as UISprite;
        }else{
            muskSprite = (this.transform.Find("MuskSprite").GetComponent(typeof(UISprite)) as UISprite);
        }
        muskSprite.spriteName="CubeMusk3";
        muskType=GemConsts.Musk_Type3;
    }
    
     /// <summary>
     /// Uses the same create-or-reuse steps with "CubeDMusk" and Musk_DMusk. MoveDMuskToCube
     /// depends on the reuse branch to keep the sprite it carried over.
     /// </summary>
     public void EnableDMusk(){
         UISprite muskSprite;
        if(this.transform.Find("MuskSprite")==null){
            GameObject muskSpriteObject = Instantiate(FruitChainPrefab) as GameObject;
            muskSpriteObject.transform.parent = this.transform;
            muskSpriteObject.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
            muskSpriteObject.transform.localScale=new Vector3(GameEngine.GetInstance().tileWidth ,GameEngine.GetInstance().tileHeight, 1.0f);
            muskSpriteObject.name ="MuskSprite";
            muskSprite = muskSpriteObject.GetComponent(typeof(UISprite)) as UISprite;
        }else{
            muskSprite = (this.transform.Find("MuskSprite").GetComponent(typeof(UISprite)) as UISprite);
        }
        muskSprite.spriteName="CubeDMusk";
        muskType=GemConsts.Musk_DMusk;
    }
    
    /// <summary>
    /// muskType is cleared before the lookup, so the cube counts as unmusked even when it has no
    /// sprite child. Only the child that Find returns for "MuskSprite" is destroyed.
    /// </summary>
    public void DisableMusk(){
        muskType=0;
        if(this.transform.Find("MuskSprite")==null){
            return;   
        }
        GameObject muskSpriteObject = this.transform.Find("MuskSprite").gameObject;
        
        Destroy(muskSpriteObject);
    }
    
    /// <summary>
    /// Carries a numbered musk (1, 2 or 3) from this cube to targetCube. Nothing happens unless
    /// this cube has such a musk, the target is not musked, and the sprite child exists. The sprite
    /// is reparented first, so the target's EnableMusk call finds it and relabels it instead of
    /// instantiating a new one.
    /// </summary>
    public void MoveMuskToCube( GameCube targetCube){
        if(!IsMusk1() && !IsMusk2() && !IsMusk3()){
            return;
        }
        if(targetCube.IsMusked()){
            return;
        }
        if(this.transform.Find("MuskSprite")==null){
            return;
        }
        GameObject muskSpriteObject = this.transform.Find("MuskSprite").gameObject;
        // Setting the parent keeps the object's world position by default, so the sprite stays at
        // its old spot on screen when it changes owner.
        muskSpriteObject.transform.parent = targetCube.transform;
        
        if(IsMusk1()){
            targetCube.EnableMusk1();
        }
        if(IsMusk2()){
            targetCube.EnableMusk2();
        }
        if(IsMusk3()){
            targetCube.EnableMusk3();
        }
        
        // This runs after the target has been enabled. By now the sprite belongs to the target, so
        // DisableMusk finds no child here and only resets this cube's muskType.
        this.DisableMusk();
        
        // Compares the horizontal distance between the two cubes' local positions with
        // WINDMILL_ROTATE_MIN_SPEED. Above it, this cube's _muskMoveDirection becomes 1; otherwise
        // it becomes 2, so two cubes with the same x give a difference of 0 and the value 2.
        if(Mathf.Abs(targetCube.transform.localPosition.x-this.transform.localPosition.x)> WINDMILL_ROTATE_MIN_SPEED){
            _muskMoveDirection = 1;
        }else{
            _muskMoveDirection = 2;
        }
        
        // StartMuskMove is called on the target only after its sprite, musk type and this cube's
        // direction value are all set.
        targetCube.StartMuskMove();
        
        // The notice carries this cube's coordinates and reference, that is, the cell the musk was
        // taken from.
        GameEngine.GetInstance().NotifyCubeNMusked(_xCo,_yCo,this);
    }
    
    /// <summary>
    /// Acts only when IsPiggyCube3 holds and the target is not musked; the target is not used
    /// beyond that check. BirthPiggyRandom receives this cell's coordinates. Only when it returns
    /// true is this cube reported destroyed and its GameObject destroyed, so if it returns false
    /// the cube stays in place.
    /// </summary>
    public void JumpPiggyToCube(GameCube targetCube){
        if(!IsPiggyCube3()){
            return;   
        }
        
        
        if(targetCube.IsMusked()){
            return;
        }
        
        if(GameEngine.GetInstance().BirthPiggyRandom(_xCo,_yCo)){
            // The engine is notified before the Destroy call, while this.gameObject is still live.
            // The last coordinates and false are passed along with it.
            GameEngine.GetInstance().NotifyCubeDestroyed(_xCo,_yCo, this.gameObject,_lastCOX,_lastCOY, false);
            Destroy(this.gameObject);
        }
        
    }
    

    
    /// <summary>
    /// DMusk counterpart of MoveMuskToCube, with the same guards and reparenting. Here DisableMusk
    /// runs before EnableDMusk, but the sprite has already moved, so DisableMusk only clears
    /// muskType and EnableDMusk picks up the moved child. No move direction is recorded on this
    /// path.
    /// </summary>
    public void MoveDMuskToCube( GameCube targetCube){
        if(!IsDMusk()){
            return;
        }
        if(targetCube.IsMusked()){
            return;
        }
        if(this.transform.Find("MuskSprite")==null){
            return;
        }
        GameObject muskSpriteObject = this.transform.Find("MuskSprite").gameObject;
        // As in MoveMuskToCube, the reparented sprite keeps its world position until
        // StartDMuskMove runs on the target.
        muskSpriteObject.transform.parent = targetCube.transform;
        
        this.DisableMusk();
        targetCube.EnableDMusk();
        
        targetCube.StartDMuskMove();
        
        // The same engine notice as MoveMuskToCube, with this cube's coordinates and reference.
        GameEngine.GetInstance().NotifyCubeNMusked(_xCo,_yCo,this);
    }
}
