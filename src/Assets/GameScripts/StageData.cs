/*
 * Answers queries about one stage's integer grid. GetStageData loads the grid into _data through
 * GetStageDataArray, copies it and the arrow, border, color, volution, sand, mud and chain layers
 * into caller arrays, and returns the mode, moves and cube-type count. The grid holds
 * GetStageRow() board rows, then three settings rows. The first settings row holds mode, moves,
 * target score, full score and four target amounts. The second holds sequence, rescue or boss
 * values and a ball flag, and the third holds the cube-type count and the target types. Most other
 * getters read _data and the layers as last loaded, so GetStageData must run for a stage before
 * they describe it.
 */
using UnityEngine;
using System.IO;
public partial class StageData
{
	// 依据关卡号设置（更新）局内数据
    /// targetData：局内数据
    /// return：关卡未消除空洞数量
    public int GetStageData(int stage, ref int[,] targetData,
		                      ref int[,] targetDataArrow, ref int[,] targetDataBorder,
		                      ref int[,] targetDataColor, ref int[,] targetDataVolution,ref int[,] targetDataSand,
                              ref int[, ] targetDataMud, ref int[, ] targetDataChain,            
		                      out int stageMode, out int moves, out int cubeTypeCount)
    {
		// Returns how many board cells hold 1, 8, 9, BACKGROUND_MUSHROOM_3, 4 or 5, or
		// BACKGROUND_SUN, the same code set GetStageWallNum tests. Every target array must be at
		// least GetStageRow() by GetStageColum().
		int emptyNumber = 0;
		// 依据关卡号设置关卡数据
		_data = GetStageDataArray (stage);
		// 局内数据copy（非数据初始化的子类，不属于局内数据）
		for (int nRow = 0; nRow < GetStageRow (); nRow++) {
			for (int nColum = 0; nColum < GetStageColum (); nColum++) {
				// The layers are copied before the null check below, so they are filled even when
				// the stage has no grid.
				targetDataArrow [nRow, nColum] = _dataArrow [nRow, nColum];
				targetDataBorder [nRow, nColum] = _dataBorder [nRow, nColum];
				targetDataColor [nRow, nColum] = _dataColor [nRow, nColum];
				targetDataVolution [nRow, nColum] = _dataVolution [nRow, nColum];
				targetDataSand [nRow, nColum] = _dataSand [nRow, nColum];
                targetDataMud[nRow, nColum] = _dataMud[nRow, nColum];
                targetDataChain[nRow, nColum] = _dataChain[nRow, nColum];
			}
		}
		// With no grid the caller gets mode 0, zero moves, five cube types and a count of 0, and
		// targetData is left as it was.
		if (_data == null) {
			stageMode = 0;
			moves = 0;
			cubeTypeCount = 5;
			return 0;
		}
		// 关卡数据copy
		for (int nRow = 0; nRow < GetStageRow(); nRow++) {
            for (int nColum = 0; nColum < GetStageColum(); nColum++)
            {
                targetData[nRow, nColum] = _data[nRow, nColum];
				// For example, a board where three cells hold 1, 9 and BACKGROUND_SUN and no other
				// cell holds a listed code returns 3.
				if(_data[nRow, nColum]==1 
				   || _data[nRow, nColum]==8
				   || _data[nRow, nColum]==9
				   || _data[nRow, nColum]==BACKGROUND_MUSHROOM_3
				   || _data[nRow, nColum]==BACKGROUND_MUSHROOM_4
				   || _data[nRow, nColum]==BACKGROUND_MUSHROOM_5
				   || _data[nRow, nColum]==BACKGROUND_SUN){
					emptyNumber++;
				}
            }
		}
		// 关卡设置（过关需求、得分需求等）
		stageMode = _data [GetStageRow (), 0];
		// Together with the mode read just above, these settings sit right after the board. With
		// GetStageRow() = 9, the mode is _data[9,0], moves is _data[9,1] and the cube-type count
		// is _data[11,0], so the grid needs at least GetStageRow()+3 rows.
		moves = _data [GetStageRow (), 1];
		cubeTypeCount = _data [GetStageRow()+2, 0];
        return emptyNumber;
    }
	
	// 判断关卡是否是最终BOSS关
	public bool IsBosstage(int stage)
	{
		// Stage numbers outside 1..MapPanel.STAGE_NUM are never boss stages. The grid is fetched
		// into a local, so _data and the loaded stage stay unchanged.
		if (stage < 1 || stage > MapPanel.STAGE_NUM) {
			return false;
		} 
		
		int[,] data = GetStageDataArray(stage);
		// GetLength(0) - 3 is the first of the last three rows, whose column 0 GetStageData reads
		// as the stage mode. A boss stage is one whose mode equals BACKGROUND_BLANK_NO_CUBE; for a
		// 12-row grid this reads data[9,0].
		if (data[data.GetLength(0) - 3, 0] == BACKGROUND_BLANK_NO_CUBE) {
			return true;
		}

		return false;
	}
	
    // 获取相关关卡信息（目标物数量、步力、面板颜色）

    // 目标物获取
	public int GetGatherType(int iindex)
    {
        // Target types sit in the third settings row. Slots 1 to 4 pair with the amounts in
        // columns 4 to 7 of the first settings row, and column 0 of this row is the cube-type
        // count.
        int _type = _data[GetStageRow() + 2, iindex];
		// The four egg codes fold into BACKGROUND_EGG_4, so every egg slot reports one type;
		// GetGatherTypeEx returns the unfolded code.
		if (_type == BACKGROUND_EGG_1 || _type == BACKGROUND_EGG_2 || _type == BACKGROUND_EGG_3 || _type == BACKGROUND_EGG_4) {
			_type = BACKGROUND_EGG_4;
		}
        return _type;
    }
	
	// 获取目标物
	public int GetGatherTypeEx(int iindex)
	{
		// Raw code with no egg folding. GetTotalGatherTarget uses its sign to decide which of the
		// four slots are in use.
		int _type = _data[GetStageRow() + 2, iindex];
		return _type;
	}

    // 打印展示关卡数据
	public void ConvertStage(int stage, StreamWriter sw)
	{
		// Writes a fixed text template of an array initializer named after the stage number. Only
		// that number varies, and _data is not read.
		sw.WriteLine ("    private int[,] stage" + stage.ToString() + "Data = {");
		// The number of placeholder board rows equals the value of the constant
		// BACKGROUND_MUSHROOM_3, and each row has nine entries.
		for(int i = 0; i < BACKGROUND_MUSHROOM_3; i++){
			sw.WriteLine("\t\t{  0,  0,  0,  0,  0,  0,  0,  0,  1},");
		}
		// The three trailing lines follow the settings layout the getters read. This first one
		// puts mode, moves, target score and full score in columns 0 to 3.
		sw.WriteLine ("        { 3,60,22000,72000, 1, 1, 1, 0, 0},");
		sw.WriteLine ("\t\t{2, 3, 3, 0, 0, 0, 0, 0, 0},");
		sw.WriteLine ("\t\t{4,  1, 2, 3, 0, 0, 0, 0, 0}");
		sw.WriteLine ("\t};");
    }
	// 获取雨滴颜色队列
    public int GetColorSeq()
    {
        // Overwrites the first seven slots of the shared StageManager._colorSeq with columns 0 to
        // 6 of the second settings row, so that array must hold at least seven entries. The return
        // value is the column-4 amount of the first settings row.
        for (int i = 0; i < 7; i++) {
            StageManager.GetInstance()._colorSeq[i] = _data[GetStageRow() + 1, i];
        }
        return _data[GetStageRow(), 4];
    }
	// 获取救援关卡信息（待救小鸟信用值）
	public int GetRescueTarget(out int rescueCredit1, out int rescueCredit2, out int rescueCredit3, out int rescueCredit4)
	{
		// These cells are the same ones GetColorSeq and the boss attack getters read. Which
		// meaning applies is up to the caller.
		rescueCredit1 = _data [GetStageRow()+1, 0];
		rescueCredit2 = _data [GetStageRow()+1, 1];
		rescueCredit3 = _data [GetStageRow()+1, 2];
		rescueCredit4 = _data [GetStageRow()+1, 3];
		return _data [GetStageRow(), 4];
	}
    // 获取猪存储罐目标数
    public  int GetPigTarget()
    {
        // The pig, egg, boss, diamond and rescue targets, and slot 1 of GetGatherTarget, all read
        // this one cell, _data[GetStageRow(), 4].
        return _data[GetStageRow(), 4];
    }
    // 获取蛋产出罐目标数
    public int GetEggTarget()
    {
        return _data[GetStageRow(), 4];
    }
    // 获取最终BOSS关目标数
    public int GetBossTarget()
    {
        return _data[GetStageRow(), 4];
    }
	// 获取最终BOSS关攻击类型
	public int GetBossCubeType(int index)
	{
		// Shares the third settings row with the gather types, so index 0 returns the cube-type
		// count.
		return _data[GetStageRow()+2, index];
	}
	// 获取最终BOSS关数据（攻击间隔、攻击次数、攻击类型）
	public int GetBossAttackGap()
	{
		// Columns 0, 1 and 2 of the second settings row hold the attack gap, the attack target
		// count and the attack type count.
		return _data[GetStageRow()+1, 0];
	}
	public int GetBossAttackTargetNum()
	{
		return _data[GetStageRow()+1, 1];
	}
	public int GetBossAttackTypeNum()
	{
		return _data[GetStageRow()+1, 2];
	}
    // 获取大粉红目标数
    public  int GetEnemyTarget()
    {
        // Like the counters below, this scans GetStageRow() rows but takes its column bound from
        // GameEngine.GetInstance().colum rather than GetStageColum(), so that engine value must
        // not exceed the grid width. Each cell with a plain or mud-covered enemy code adds one.
        int temp = 0;
        for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				if (_data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_1 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_2 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_3
				    || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_1_MUD_1 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_1_MUD_2 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_1_MUD_3 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_1_MUD_4 
				    || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_2_MUD_1 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_2_MUD_2 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_2_MUD_3 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_2_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_3_MUD_1 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_3_MUD_2 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_3_MUD_3 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_3_MUD_4) {
					temp++;
				}
			}
        }
		return temp;
    }
    // 获取木花目标数
    public int GetFlowerTarget()
    {
        int temp = 0;
        for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				// Each cell at any of the three flower codes adds one.
				if (_data [nRow, nColum] == BACKGROUND_FLOWER_1 || _data [nRow, nColum] == BACKGROUND_FLOWER_2 || _data [nRow, nColum] == BACKGROUND_FLOWER_3) {
					temp++;
				} 
			}
        }
		return temp;
    }
	// 获取麝香队列 
	public int GetMuskTarget()
	{
		int temp = 0;
		for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				// Plain, D and mud-covered musk codes add one per cell.
				if (_data [nRow, nColum] == BACKGROUND_MUSK_1 || _data [nRow, nColum] == BACKGROUND_MUSK_2 || _data [nRow, nColum] == BACKGROUND_MUSK_3 || _data [nRow, nColum] == BACKGROUND_D_MUSK
				    || _data [nRow, nColum] == BACKGROUND_MUSK_1_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSK_1_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSK_1_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSK_1_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_MUSK_2_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSK_2_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSK_2_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSK_2_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_MUSK_3_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSK_3_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSK_3_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSK_3_MUD_4 || _data [nRow, nColum] == BACKGROUND_D_MUSK_MUD_1 || _data [nRow, nColum] == BACKGROUND_D_MUSK_MUD_2 || _data [nRow, nColum] == BACKGROUND_D_MUSK_MUD_3 || _data [nRow, nColum] == BACKGROUND_D_MUSK_MUD_4) {
					temp++;
				} 
			}
		}
		return temp;
	}
	// 获取链块队列的目标数（普通+深黄液）
	public int GetChainedTarget()
	{
		int temp = 0;
		for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				// A cell counts here if its main code is one of the listed literal codes or its
				// chain layer holds 3 to 7.
				if (_data [nRow, nColum] == 3 || _data [nRow, nColum] == 4 || _data [nRow, nColum] == 5 || _data [nRow, nColum] == 6 || _data [nRow, nColum] == 7
				    || _data [nRow, nColum] == 659 || _data [nRow, nColum] == 660 || _data [nRow, nColum] == 661 || _data [nRow, nColum] == 662 || _data [nRow, nColum] == 663
				    || _dataChain [nRow, nColum] == 3 || _dataChain [nRow, nColum] == 4 || _dataChain [nRow, nColum] == 5 || _dataChain [nRow, nColum] == 6 || _dataChain [nRow, nColum] == 7) {
					temp++;
				}
				// The three tests are separate ifs, so a cell that meets more than one adds more
				// than one. For example, a cell in the chain-mud range whose chain layer is 5 adds
				// 2.
				if (_data [nRow, nColum] >= BACKGROUND_CHAIN_1_MUD_1 && _data [nRow, nColum] <= BACKGROUND_CHAIN_5_MUD_4) {
					temp++;
				}
				// Range test: every code from BACKGROUND_BUG_CHAIN_1 through
				// BACKGROUND_BOMB_MAX_CHAIN_5 counts, including any code numbered between them.
				if (_data [nRow, nColum] >= BACKGROUND_BUG_CHAIN_1 && _data [nRow, nColum] <= BACKGROUND_BOMB_MAX_CHAIN_5) {
					temp++;
				}
			}
		}
        return temp;
    }
    // 获取沙子目标数
    public int GetTargetSand()
    {
        int temp = 0;
        for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				// Reads the sand layer, not _data; either of the two sand codes adds one.
				if (_dataSand [nRow, nColum] == FRAME_SAND_1 || _dataSand [nRow, nColum] == FRAME_SAND_2) {
					temp++;
				} 
			}
        }
        return temp;
    }
    // 获取酵母队列
	public int GetMushroomTarget()
    {
        int temp = 0;
        for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				// Codes 8, 9 and BACKGROUND_MUSHROOM_3 to 5 are also in the set GetStageData
				// counts for its return value. Here their mud-covered variants count too.
				if (_data [nRow, nColum] == 8 || _data [nRow, nColum] == 9 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_3 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_4 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_5 
				    || _data [nRow, nColum] == BACKGROUND_MUSHROOM_1_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_1_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_1_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_1_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_MUSHROOM_2_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_2_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_2_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_2_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_MUSHROOM_3_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_3_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_3_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_3_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_MUSHROOM_4_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_4_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_4_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_4_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_MUSHROOM_5_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_5_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_5_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_5_MUD_4) {
					temp++;
				}
			}
        }
        return temp;
    }
	// 获取云墙目标数 
	public int GetCloudWallTarget()
	{
		int temp = 0;
		for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				// Each cell at any of the three cloud wall codes adds one.
				if (_data [nRow, nColum] == BACKGROUND_CLOUD_WALL_1 || _data [nRow, nColum] == BACKGROUND_CLOUD_WALL_2 || _data [nRow, nColum] == BACKGROUND_CLOUD_WALL_3) {
					temp++;
				} 
			}
		}
		return temp;
	}
    // 获取钻石目标数
    public int GetDiamondTarget()
    {
        return _data[GetStageRow(), 4];
    }
    // 获取目标总和
    public int GetTotalGatherTarget()
    {
        int tem = 0;
        // A slot counts when its type code is zero or more. For example, with types 5, -1, 2, -1
        // in columns 1 to 4 of the third settings row and amounts 20, 10, 15, 30 in columns 4 to
        // 7, the sum is 20 + 15 = 35.
        if (GetGatherTypeEx(1) >= 0) {
            tem += _data[GetStageRow(), 4];
        }
        if (GetGatherTypeEx(2) >= 0) {
            tem += _data[GetStageRow(), 5];
        }
        if (GetGatherTypeEx(3) >= 0) {
            tem += _data[GetStageRow(), 6];
        }
        if (GetGatherTypeEx(4) >= 0) {
            tem += _data[GetStageRow(), 7];
        }
        return tem;
    }
	// 获取小球球开关
	public bool IsBirthBall()
	{
		// Column 8 of the second settings row is true only when it equals BACKGROUND_BALL; any
		// other value means false.
		int isBall = _data [GetStageRow () + 1, 8];
		return isBall == BACKGROUND_BALL;
	}

	// 获取关卡的指定目标物数量
	public int GetGatherTarget(int iindex)
    {
        // iindex 1 to 4 reads columns 4 to 7. iindex 0 would read column 3, the full score
        // returned by GetStageTargetScore.
        int target = _data[GetStageRow(), 3+iindex];
        return target;
    }

    // 获取关卡目标（目标物数量，关卡积分截止值）
    public int GetStageGatherTarget(out int t1, out int t2, out int t3, out int t4)
    {
        t1 = _data[GetStageRow(), 4];
        t2 = _data[GetStageRow(), 5];
        t3 = _data[GetStageRow(), 6];
        t4 = _data[GetStageRow(), 7];
        // Always returns 0; the four amounts come back only through the out parameters.
        return 0;
    }
	
	// 获取关卡积分信息
	public int GetStageTargetScore(out int targetScore,out int stageFullScore)
    {
		// Columns 2 and 3 of the first settings row; the return value repeats targetScore.
		targetScore = _data [GetStageRow(), 2];
        stageFullScore = _data [GetStageRow (), 3];
        return targetScore;
    }
    // 获取糖坛子数
	public int GetStageCandyPotNum()
    {
        int cnt = 0;
        for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				// Inclusive range test, so any code from BACKGROUND_CANDY_POT_1_1 through
				// BACKGROUND_CANDY_POT_6_4 counts. The result is a number of cells.
				if (_data [nRow, nColum] >= BACKGROUND_CANDY_POT_1_1 && _data [nRow, nColum] <= BACKGROUND_CANDY_POT_6_4) {
					cnt++;
				}
			}
        }
        return cnt;
    }
    // 获取泥土目标数
	public int GetStageTargetMud()
    {
        int cnt = 0;
        for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				// A cell counts once when its main code is plain mud, one of the literals 14 to
				// 16, or a listed mud-covered item, or when its mud layer holds one of the four
				// mud codes. The single if keeps a cell that meets several of these to one count.
				if (_data [nRow, nColum] == BACKGROUND_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUD_4 || _data [nRow, nColum] == 14 || _data [nRow, nColum] == 15 || _data [nRow, nColum] == 16 || _data [nRow, nColum] == BACKGROUND_BLANK_NO_CUBE_MUD_4 || _data [nRow, nColum] == BACKGROUND_BUG_MUD_1 || _data [nRow, nColum] == BACKGROUND_BUG_MUD_2 || _data [nRow, nColum] == BACKGROUND_BUG_MUD_3 || _data [nRow, nColum] == BACKGROUND_BUG_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_MUSHROOM_1_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_1_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_1_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_1_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_MUSHROOM_2_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_2_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_2_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_2_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_MUSHROOM_3_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_3_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_3_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_3_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_MUSHROOM_4_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_4_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_4_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_4_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_MUSHROOM_5_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_5_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_5_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_5_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_CHAIN_1_MUD_1 || _data [nRow, nColum] == BACKGROUND_CHAIN_1_MUD_2 || _data [nRow, nColum] == BACKGROUND_CHAIN_1_MUD_3 || _data [nRow, nColum] == BACKGROUND_CHAIN_1_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_CHAIN_2_MUD_1 || _data [nRow, nColum] == BACKGROUND_CHAIN_2_MUD_2 || _data [nRow, nColum] == BACKGROUND_CHAIN_2_MUD_3 || _data [nRow, nColum] == BACKGROUND_CHAIN_2_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_CHAIN_3_MUD_1 || _data [nRow, nColum] == BACKGROUND_CHAIN_3_MUD_2 || _data [nRow, nColum] == BACKGROUND_CHAIN_3_MUD_3 || _data [nRow, nColum] == BACKGROUND_CHAIN_3_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_CHAIN_4_MUD_1 || _data [nRow, nColum] == BACKGROUND_CHAIN_4_MUD_2 || _data [nRow, nColum] == BACKGROUND_CHAIN_4_MUD_3 || _data [nRow, nColum] == BACKGROUND_CHAIN_4_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_CHAIN_5_MUD_1 || _data [nRow, nColum] == BACKGROUND_CHAIN_5_MUD_2 || _data [nRow, nColum] == BACKGROUND_CHAIN_5_MUD_3 || _data [nRow, nColum] == BACKGROUND_CHAIN_5_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_MUSK_1_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSK_1_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSK_1_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSK_1_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_MUSK_2_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSK_2_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSK_2_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSK_2_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_MUSK_3_MUD_1 || _data [nRow, nColum] == BACKGROUND_MUSK_3_MUD_2 || _data [nRow, nColum] == BACKGROUND_MUSK_3_MUD_3 || _data [nRow, nColum] == BACKGROUND_MUSK_3_MUD_4 || _data [nRow, nColum] == BACKGROUND_D_MUSK_MUD_1 || _data [nRow, nColum] == BACKGROUND_D_MUSK_MUD_2 || _data [nRow, nColum] == BACKGROUND_D_MUSK_MUD_3 || _data [nRow, nColum] == BACKGROUND_D_MUSK_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_1_MUD_1 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_1_MUD_2 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_1_MUD_3 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_1_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_2_MUD_1 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_2_MUD_2 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_2_MUD_3 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_2_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_3_MUD_1 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_3_MUD_2 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_3_MUD_3 || _data [nRow, nColum] == BACKGROUND_FRUIT_ENEMY_3_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_CLOUD_CHAIN_1_MUD_1 || _data [nRow, nColum] == BACKGROUND_CLOUD_CHAIN_1_MUD_2 || _data [nRow, nColum] == BACKGROUND_CLOUD_CHAIN_1_MUD_3 || _data [nRow, nColum] == BACKGROUND_CLOUD_CHAIN_1_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_CLOUD_CHAIN_2_MUD_1 || _data [nRow, nColum] == BACKGROUND_CLOUD_CHAIN_2_MUD_2 || _data [nRow, nColum] == BACKGROUND_CLOUD_CHAIN_2_MUD_3 || _data [nRow, nColum] == BACKGROUND_CLOUD_CHAIN_2_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_CLOUD_CHAIN_3_MUD_1 || _data [nRow, nColum] == BACKGROUND_CLOUD_CHAIN_3_MUD_2 || _data [nRow, nColum] == BACKGROUND_CLOUD_CHAIN_3_MUD_3 || _data [nRow, nColum] == BACKGROUND_CLOUD_CHAIN_3_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_1 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_2 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_3 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_1 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_2 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_3 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_1 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_2 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_3 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_4
				    || _dataMud [nRow, nColum] == BACKGROUND_MUD_1 || _dataMud [nRow, nColum] == BACKGROUND_MUD_2 || _dataMud [nRow, nColum] == BACKGROUND_MUD_3 || _dataMud [nRow, nColum] == BACKGROUND_MUD_4) {
					cnt++;
				}
			}
        }
        return cnt;
    }
    // 是否包含弹力气球
	public bool HaveWasher()
    {
        for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				// Returns at the first match, so it reports presence, not a count. The three Have
				// methods below work the same way.
				if (_data [nRow, nColum] == BACKGROUND_WASHER) {
					return true;
				}
			}
        }
        return false;
    }
    // 是否包含"肥皂"目标物
	public bool HaveSoap()
    {
        for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				if (_data [nRow, nColum] == BACKGROUND_SOAP) {
					return true;
				}
			}
        }
        return false;
    }
    // 是否包含罐子目标物 
	public bool HaveCandyBox()
    {
        for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				if (_data [nRow, nColum] == BACKGROUND_CANDY_BOX_1 || _data [nRow, nColum] == BACKGROUND_CANDY_BOX_2 || _data [nRow, nColum] == BACKGROUND_CANDY_BOX_3 || _data [nRow, nColum] == BACKGROUND_CANDY_BOX_4) {
					return true;
				}
			}
        }
        return false;
    }
    // 是否包含蛋存储罐目标物
    public bool HaveEggyPot()
    {
        for (int nRow = 0; nRow < GetStageRow(); nRow++)
        {
            for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++)
            {
                if (_data[nRow, nColum] == BACKGROUND_EGGY_POT)
                {
                    return true;
                }
            }
        }
        return false;
    }
    // 获取泡沫块的目标数
	public int GetStageTargetFoam()
    {
        int cnt = 0;
        for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				// The six numbered foam families and the Normal family, six stages each, add one
				// per cell.
				if (_data [nRow, nColum] == BACKGROUND_FOAMBLOCK_1_1 || _data [nRow, nColum] == BACKGROUND_FOAMBLOCK_1_2 || _data [nRow, nColum] == BACKGROUND_FOAMBLOCK_1_3 || _data [nRow, nColum] == BACKGROUND_FOAMBLOCK_1_4 || _data [nRow, nColum] == BACKGROUND_FOAMBLOCK_1_5 || _data [nRow, nColum] == BACKGROUND_FOAMBLOCK_1_6
                || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_2_1 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_2_2 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_2_3 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_2_4 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_2_5 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_2_6
                || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_3_1 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_3_2 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_3_3 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_3_4 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_3_5 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_3_6
                || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_4_1 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_4_2 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_4_3 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_4_4 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_4_5 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_4_6
                || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_5_1 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_5_2 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_5_3 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_5_4 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_5_5 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_5_6
                || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_6_1 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_6_2 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_6_3 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_6_4 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_6_5 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_6_6
                || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_Normal_1 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_Normal_2 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_Normal_3 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_Normal_4 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_Normal_5 || _data[nRow, nColum] == BACKGROUND_FOAMBLOCK_Normal_6) {
					cnt++;
				}
			}
        }
        return cnt;
    }
    // 获取泡沫块目标数
	public int GetStageTargetFoamFix()
    {
        int cnt = 0;
        for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				// Only the six fixed-foam codes count; the codes tested by GetStageTargetFoam do
				// not.
				if (_data [nRow, nColum] == BACKGROUND_FOAMBLOCK_FIX_1 || _data [nRow, nColum] == BACKGROUND_FOAMBLOCK_FIX_2 || _data [nRow, nColum] == BACKGROUND_FOAMBLOCK_FIX_3 || _data [nRow, nColum] == BACKGROUND_FOAMBLOCK_FIX_4 || _data [nRow, nColum] == BACKGROUND_FOAMBLOCK_FIX_5 || _data [nRow, nColum] == BACKGROUND_FOAMBLOCK_FIX_6) {
					cnt++;
				}
			}
        }
        return cnt;
    }
    // 获取泡沫块颜色数量
	public int GetStageFoamColorNum()
    {
        int cnt = 0;
        for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				// Counts cells, not distinct values. Each cell whose code lies from
				// BACKGROUND_FOAMBLOCK_1_1 through BACKGROUND_FOAMBLOCK_6_6 inclusive adds one, so
				// Normal and fixed foam count only if their codes fall in that range.
				if (_data [nRow, nColum] >= BACKGROUND_FOAMBLOCK_1_1 && _data [nRow, nColum] <= BACKGROUND_FOAMBLOCK_6_6) {
					cnt++;
				}
			}
        }
        return cnt;
    }
    // 获取钥匙数量
	public int GetStageKeyNum()
    {
        int cnt = 0;
        for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			for (int nColum = 0; nColum < GameEngine.GetInstance().colum; nColum++) {
				// Plain keys, keys under cloud chains and their mud-covered variants add one per
				// cell.
				if (_data [nRow, nColum] == BACKGROUND_KEY || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_1 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_2 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_3
				    || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_1 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_2 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_3 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_1 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_2 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_3 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_4
				    || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_1 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_2 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_3 || _data [nRow, nColum] == BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_4) {
					cnt++;
				} 
			}
        }
        return cnt;
    }
	
	// 获取墙数量
	public int GetStageWallNum()
	{
		int cnt = 0;
		// Unlike the other board counters, this one checks _data for null and returns 0.
		if (_data == null) {
			return 0;
		}
		// The bounds are the constant BACKGROUND_MUSHROOM_4 for rows and 9 for columns, not
		// GetStageRow() and GetStageColum(). The tested codes are the same set GetStageData
		// counts.
		for (int nRow = 0; nRow < BACKGROUND_MUSHROOM_4; nRow++) {
			for (int nColum = 0; nColum < 9; nColum++) {
				if (_data [nRow, nColum] == 1 || _data [nRow, nColum] == 8 || _data [nRow, nColum] == 9 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_3 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_4 || _data [nRow, nColum] == BACKGROUND_MUSHROOM_5 || _data [nRow, nColum] == BACKGROUND_SUN) {
					cnt++;
				} 
			}
		}
		return cnt;
	}

    // 获取关卡第一行（地图最顶部）
    public int GetToppestRow()
    {
        // Scans from the highest row index down and returns the first row holding any cell other
        // than 1 or BACKGROUND_SUN. For example, with 9 board rows where rows 8 and 7 hold only
        // those codes and row 6 has another code, it returns 6.
        for (int nRow = GetStageRow() - 1; nRow >= 0; nRow--) {
            for (int nColum = 0; nColum < GetStageColum(); nColum++) {
                if (_data[nRow, nColum] != 1 && _data[nRow, nColum] != BACKGROUND_SUN) {
                    return nRow;
                }
            }
        }
        // When every board cell is 1 or BACKGROUND_SUN, the top index GetStageRow() - 1 is
        // returned.
        return GetStageRow() - 1;
    }
	
	// 获取关卡底部行
	public int GetBottomRow(int colIndex)
	{
		// Scans column colIndex upward from row 0 and returns the first row whose code is neither
		// 1 nor BACKGROUND_SUN. colIndex must be a valid column of _data.
		for (int nRow = 0; nRow < GetStageRow(); nRow++) {
			if (_data [nRow, colIndex] != 1 && _data [nRow, colIndex] != BACKGROUND_SUN) {
				return nRow;
			}
		}
		// 0 also comes back for a column made only of 1 and BACKGROUND_SUN, which looks the same
		// as a column whose row 0 already qualifies.
		return 0;
	}
}
