//-------------------------------------------------------
// ステージごとに違うフィールドのデータ
//-------------------------------------------------------
public partial class StageData
{
	/// <summary>
	/// Measures the _data grid, leaving out its last three rows, and finds the first row holding a
	/// cell other than 1 or BACKGROUND_SUN.
	/// </summary>
	public int GetBottomRow()
	{
		int i;
		int j;
		for (i = 0; i < GetStageRow(); i++) {
			for (j = 0; j < GetStageColum(); j++) {
				if (_data[i,j] != 1 && _data[i,j] != StageData.BACKGROUND_SUN) {	// 1 = 行ブロック　太陽は無視
					return i;
				}
			}
		}
		return 0;		// エラーは「底」
	}

	public int GetStageRow()
	{
		if (_data == null) {
			return 0;
		}
		return _data.GetLength (0) - 3;		// 最後3行(der)は焦げるフィールド用なので実際のフィールドサイズでない
	}

	public int GetStageColum()
	{
		if (_data == null) {
			return 0;
		}
		return _data.GetLength (1);
	}

	public bool DiamondForbiddenBirthInColum(int c)
	{
		if (c < 0 || c >= GetStageColum ()) {
			return true;
		}
		// Row GetStageRow()+1 is the middle of the three extra rows; only a 0 there allows a
		// diamond.
		if (_data [GetStageRow () + 1, c] == 0) {
			return false;
		}
		return true;				// エラー.デフォルト
	}
}
