public class SkillVO {
	private string skillName;
	/*
	0：无
	1：提示一个可消除
	2：美女交换
	3：同类型消除
	4：继续爆炸
	5：移动 
	6：同类型巨大爆炸
	*/
	private int skillType;
	
	private int skillEffectID;
	private int attackNum;
	private int attackRangeMin;
	private int attackRangeMax;
	
	/// <summary>
	/// Gets or sets the name of the skill.
	/// </summary>
	/// <value>
	/// The name of the skill.
	/// </value>
	public string SkillName
	{
		get { return skillName; }
		set { skillName = value; }
	}
	/// <summary>
	/// Gets or sets the type of the skill.
	/// 0：无
	///	 1：提示一个可消除
	/// 2：美女交换
	/// 3：同类型消除
	/// 4：继续爆炸
	/// 5：移动 
	/// 6：同类型巨大爆炸
	/// 7：飞镖
	/// </summary>
	/// <value>
	/// The type of the skill.
	/// </value>
	public int SkillType
	{
		get { return skillType; }
		set { skillType = value; }
	}
	/// <summary>
	/// Gets or sets the skill effect I.
	/// 2：美女交换
	/// 4：继续爆炸
	/// 5：移动
	/// 7：底片移动
	/// 8：棋子移动
	/// 9：棋子旋转
	/// </summary>
	/// <value>
	/// The skill effect I.
	/// </value>
	public int SkillEffectID
	{
		get { return skillEffectID; }
		set { skillEffectID = value; }
	}
	
	/// <summary>
	/// Gets or sets the attack number.
	/// </summary>
	/// <value>
	/// The attack number.
	/// </value>
	public int AttackNum
	{
		get { return attackNum; }
		set { attackNum = value; }
	}
	
	/// <summary>
	/// Gets or sets the attack range min.
	/// </summary>
	/// <value>
	/// The attack range min.
	/// </value>
	public int AttackRangeMin
	{
		get { return attackRangeMin; }
		set { attackRangeMin = value; }
	}
	
	/// <summary>
	/// Gets or sets the attack range max.
	/// </summary>
	/// <value>
	/// The attack range max.
	/// </value>
	public int AttackRangeMax
	{
		get { return attackRangeMax; }
		set { attackRangeMax = value; }
	}
}
