using UnityEngine;

public class CharacterVO
{
	private int level;
	private int aiLevel;
	private int exp;
	private int heroID;
	private int skillID;
	private bool unlock;
	private bool onboard;
	private int _runtimeLifeCount;
	
	/// <summary>
	/// 魄函戴AI俐。
	/// </summary>
	public int AILevel
	{
		get { return aiLevel; }
		set { aiLevel = value; }
	}

	/// <summary>
	/// 魄函啃卟魄函炔。
	/// </summary>
	public int Level
	{
		get
		{
			// Level is recomputed from exp on every read, so a value given to the setter is lost
			// on the next get.
			level = ExpManager.ExpToLevel(exp);
			return level;
		}
		set { level = value; }
	}

	/// <summary>
	/// 魄函啃卟鹰卜。
	/// </summary>
	public int Exp
	{
		get { return exp; }
		set
		{
			// Keeps level in step with exp whenever Exp is assigned.
			exp = value;
			level = ExpManager.ExpToLevel(exp);
		}
	}

	/// <summary>
	/// 魄函啃卟ID。
	/// </summary>
	public int HeroID
	{
		get { return heroID; }
		set { heroID = value; }
	}

	/// <summary>
	/// 魄函啃卟晶炒ID。
	/// </summary>
	public int SkillID
	{
		get { return skillID; }
		set { skillID = value; }
	}
	
	/// <summary>
	/// 魄函啃卟茎苯 = 魄函炔。
	/// </summary>
	public bool Unlock
	{
		get{return unlock;}
		set{unlock = value;}
	}
	
	/// <summary>
	/// 魄函啃卟马标 = 魄函炔。
	/// </summary>
	public bool Onboard
	{
		get{return onboard;}
		set{onboard = value;}
	}

	
	/// <summary>
	/// 魄函啃公椭卞谴俐魄函炔。
	/// </summary>
	public int RuntimeLifeCount
	{
		get {return _runtimeLifeCount;}
		set {_runtimeLifeCount = value;}
	}
}
