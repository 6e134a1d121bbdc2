/*
 * Holds one hero's configured stats and turns them into values for a given level. Most stats come
 * as a base value, a per-level Factor and a FactorLevel. At or below FactorLevel the base is used.
 * Above it, the base grows by Factor for each level past FactorLevel. A few methods also roll
 * Unity's Random to decide a hit, a crit or a dodge. The *All flags are only stored and returned
 * here.
 */
using UnityEngine;

public class HeroVO  {



	private int heroID;
	private int heroType;

	private string name;

	private string image;

	private string detail;

	/// <summary>
	/// Life, attack, extra damage, attack plus and heal use the same trio: base, growth per level,
	/// and the level growth starts from.
	/// </summary>
	private int lifeBase;
	private int lifeFactor;
	private int lifeFactorLevel;

	private int attackRangeMin;
	private int attackRangeMax;
	private int attackFactor;
	private int attackFactorLevel;


	/// <summary>
	/// CritRate is the chance of a crit. CritAmt is the multiplier a crit applies.
	/// </summary>
	private float critRate;
	private float critAmt;
	private float critFactor;
	private int critFactorLevel;
	private bool critAll;

	private float vampireAmt;
	private float vampireFactor;
	private int vampireFactorLevel;
	private bool vampireAll;

	private float sputteringAmt;
	private float sputteringFactor;
	private int sputteringFactorLevel;
	private bool sputteringAll;

	private float dodgeRate;
	private float dodgeAmt;
	private float dodgeFactor;
	private int dodgeFactorLevel;
	private bool dodgeAll;

	private int attackSuperimposedAmt;
	private int attackSuperimposedFactor;
	private int attackSuperimposedFactorLevel;

	private float healAmt;
	private float healFactor;
	private int healFactorLevel;
	private bool healAll;

	private int attackPlusAmt;
	private int attackPlusFactor;
	private int attackPlusFactorLevel;

	private float protectionPercent;
	private float protectionFactor;
	private int protectionFactorLevel;
	private bool protectionAll;


	/// <summary>
	/// Every field starts at the C# default (0, null or false) until its setter is called.
	/// </summary>
	public HeroVO() {

	}
	/// <summary>
	/// 英雄ID
	/// （记录类型 200000-299999  201000-201999 为专属英雄 202000-202999 为角色技能英雄）
	/// </summary>
	/// <value>The hero I.</value>
	public int HeroID {
		get {
			return this.heroID;
		}
		set {
			heroID = value;
		}
	}

	public int HeroType {
		get {
			return this.heroType;
		}
		set {
			heroType = value;
		}
	}

	/// <summary>
	/// 英雄名字
	/// </summary>
	/// <value>The name.</value>
	public string Name {
		get {
			return this.name;
		}
		set {
			name = value;
		}
	}


	/// <summary>
	/// 英雄头像路径
	/// </summary>
	/// <value>The image.</value>
	public string Image {
		get {
			return this.image;
		}
		set {
			image = value;
		}
	}


	/// <summary>
	/// 描述
	/// </summary>
	/// <value>The detail.</value>
	public string Detail {
		get {
			return this.detail;
		}
		set {
			detail = value;
		}
	}

	/// <summary>
	/// 生命力(基本值)
	/// </summary>
	/// <value>The life base.</value>
	public int LifeBase {
		get {
			return this.lifeBase;
		}
		set {
			lifeBase = value;
		}
	}


	/// <summary>
	/// Example: lifeBase 100, lifeFactor 10, lifeFactorLevel 1 and level 5 give 100 + 4 * 10 = 140,
	/// then 140 * 1.5 = 210.
	/// </summary>
	public int GetLifeCount(int level) {
		int total = 0;
		if (level >= lifeFactorLevel) {
			total = lifeBase + (level - lifeFactorLevel) * lifeFactor;
		} else {
			total = lifeBase;
		}

		// The 1.5 scale is applied after level growth, and the cast to int drops any fraction.
		total = (int)(total * 1.5f);
		return total;
	}

	/// <summary>
	/// Returns the fixed text "No" for any level, as does GetHeroTip.
	/// </summary>
	public string GetSpecialSkillDesc(int level) {
		return "No";
	}

	public string GetHeroTip(int level) {
		return "No";
	}

	/// <summary>
	/// 生命力(提高值)
	/// </summary>
	/// <value>The life effect.</value>
	public int LifeFactor {
		get {
			return this.lifeFactor;
		}
		set {
			lifeFactor = value;
		}
	}

	/// <summary>
	/// 生命力 (提高等级)
	/// </summary>
	/// <value>The level of the life.</value>
	public int LifeFactorLevel {
		get {
			return this.lifeFactorLevel;
		}
		set {
			lifeFactorLevel = value;
		}
	}

	/// <summary>
	/// 攻击值（min）
	/// </summary>
	/// <value>The attack range.</value>
	public int AttackRangeMin {
		get {
			return this.attackRangeMin;
		}
		set {
			attackRangeMin = value;
		}
	}

	/// <summary>
	/// 获取考虑等级后的最小值
	/// </summary>
	public int GetAttackMin(int level) {

		// Min and max grow by the same attackFactor, so the range width stays attackRangeMax -
		// attackRangeMin at every level.
		if(level >= attackFactorLevel) {
			return attackRangeMin + (level - attackFactorLevel) * attackFactor;
		}
		return attackRangeMin;
	}

	/// <summary>
	/// 获取考虑等级后的最大值
	/// </summary>
	public int GetAttackMax(int level) {

		if(level >= attackFactorLevel) {
			return attackRangeMax + (level - attackFactorLevel) * attackFactor;
		}
		return attackRangeMax;
	}

	public int GetAttackDamage(int level) {
		// Unity's int Random.Range excludes its upper bound, so the + 1 lets attackRangeMax itself
		// be rolled; level growth is added after the roll.
		int total = Random.Range(attackRangeMin, attackRangeMax + 1);

		if (level >= attackFactorLevel) {
			return total + (level - attackFactorLevel) * attackFactor;
		} else {
			return total;
		}
	}


	/// <summary>
	/// 攻击值（max）
	/// </summary>
	/// <value>The attack range.</value>
	public int AttackRangeMax {
		get {
			return this.attackRangeMax;
		}
		set {
			attackRangeMax = value;
		}
	}
	/// <summary>
	/// 攻击力(提高值)
	/// </summary>
	/// <value>The attack effect.</value>
	public int AttackFactor {
		get {
			return this.attackFactor;
		}
		set {
			attackFactor = value;
		}
	}
	/// <summary>
	/// 攻击力(提高等级)
	/// </summary>
	public int AttackFactorLevel {
		get {
			return this.attackFactorLevel;
		}
		set {
			attackFactorLevel = value;
		}
	}

	/// <summary>
	/// 暴击发生概率
	/// </summary>
	public float CritRate {
		get {
			return critRate;
		}
		set {
			critRate = value;
		}
	}
	
	/// <summary>
	/// 获取暴击伤害
	/// </summary>
	public float GetCriticalAmt(int level) {
		// A return of 1 means no crit multiplier. The method returns 1 when the hero has no crit
		// chance or when CritAmt is below 1.
		if (critRate <= 0) {
			return 1;
		}

		if (critAmt < 1) {
			return 1;
		}

		// The roll is an int from 0 to 999, and it counts as a crit when it is at or below the
		// levelled rate times 1000. A rate of 0.2 passes on rolls 0 to 200.
		if (Random.Range(0,1000) <= GetCriticalRate(level)*1000) {
			return critAmt;
		} else {
			return 1;
		}
	}

	public float GetCriticalRate(int level) {
		float total = 0;
		// Using <= here and >= in the attack methods gives the same result at the boundary,
		// because (level - critFactorLevel) is then 0.
		if (level <= critFactorLevel) {
			total = critRate;
		} else {
			total = this.critRate + (level - critFactorLevel) * critFactor;
		}
		return total;
	}



	/// <summary>
	/// 暴击多少倍
	/// </summary>
	public float CritAmt {
		get {
			return critAmt;
		}
		set {
			critAmt = value;
		}
	}

	/// <summary>
	///提高值
	/// </summary>
	public float CritFactor {
		get {
			return critFactor;
		}
		set {
			critFactor = value;
		}
	}

	/// <summary>
	/// 提高等级
	/// </summary>
	public int CritFactorLevel {
		get {
			return critFactorLevel;
		}
		set {
			critFactorLevel = value;
		}
	}

	/// <summary>
	/// 是否全部提高
	/// </summary>
	public bool CritAll {
		get {
			return critAll;
		}
		set {
			critAll = value;
		}
	}

	/// <summary>
	/// 吸血概率
	/// </summary>
	public float VampireAmt {
		get {
			return vampireAmt;
		}
		set {
			vampireAmt = value;
		}
	}

	/// <summary>
	/// 获取吸血量
	/// </summary>
	public float GetVampireAmt(int level) {
		// Same growth rule as crit: the base at or below vampireFactorLevel, otherwise it adds
		// vampireFactor for each level above it.
		float total = 0;
		if (level <= vampireFactorLevel) {
			total = vampireAmt;
		} else {
			total = this.vampireAmt + (level - vampireFactorLevel) * vampireFactor;
		}
		return total;
	}

	/// <summary>
	/// 吸血量额外提升
	/// </summary>
	public float VampireFactor {
		get {
			return vampireFactor;
		}
		set {
			vampireFactor = value;
		}
	}

	/// <summary>
	/// 吸血提升等级
	/// </summary>
	public int VampireFactorLevel {
		get {
			return vampireFactorLevel;
		}
		set {
			vampireFactorLevel = value;
		}
	}

	/// <summary>
	/// 是否全体吸血
	/// </summary>
	public bool VampireAll {
		get {
			return vampireAll;
		}
		set {
			vampireAll = value;
		}
	}


	/// <summary>
	/// 溅射概率
	/// </summary>
	public float SputteringAmt {
		get {
			return sputteringAmt;
		}
		set {
			sputteringAmt = value;
		}
	}
	
	/// <summary>
	/// 获取溅射概率
	/// </summary>
	public float GetSputteringAmt(int level) {
		// Only the base is checked. A base at or below 0 gives 0 and a base at or above 1 gives 1,
		// so neither changes with level; only a base strictly between 0 and 1 gets level growth.
		if (SputteringAmt <= 0) {
			return 0;
		} else if (SputteringAmt >= 1) {
			return 1;
		} else {
			if (level >= sputteringFactorLevel) {
				return sputteringAmt + (level - sputteringFactorLevel) * sputteringFactor;
			} else {
				return sputteringAmt;
			}
		}
	}
	
	/// <summary>
	/// 溅射概率提高
	/// </summary>
	public float SputteringFactor {
		get {
			return sputteringFactor;
		}
		set {
			sputteringFactor = value;
		}
	}
	
	/// <summary>
	/// 溅射提升等级
	/// </summary>
	public int SputteringFactorLevel {
		get {
			return sputteringFactorLevel;
		}
		set {
			sputteringFactorLevel = value;
		}
	}
	
	/// <summary>
	/// 是否全体溅射
	/// </summary>
	public bool SputteringAll {
		get {
			return sputteringAll;
		}
		set {
			sputteringAll = value;
		}
	}

	/// <summary>
	/// 闪避概率
	/// </summary>
	public float DodgeRate {
		get {
			return dodgeRate;
		}
		set {
			dodgeRate = value;
		}
	}

	/// <summary>
	/// 闪避几率
	/// </summary>
	public float DodgeAmt {
		get {
			return dodgeAmt;
		}
		set {
			dodgeAmt = value;
		}
	}

	/// <summary>
	/// 闪避判定
	/// </summary>
	public bool Dodge(int level) { 
		// The levelled dodge chance comes from dodgeRate; DodgeAmt is not read here.
		float amt = GetDodgeAmt(level);

		// The dodge succeeds when a roll of 0 to 999 is strictly below amt * 1000, so 0.25
		// succeeds on 250 of the 1000 rolls.
		if (Random.Range(0,1000) < amt * 1000) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// 闪避计算
	/// </summary>
	public float GetDodgeAmt(int level) {
		float total = 0;
		if (level <= dodgeFactorLevel) {
			total = dodgeRate;
		} else {
			total = this.dodgeRate + (level - this.dodgeFactorLevel) * this.dodgeFactor;
		}
		return total;
	}

	/// <summary>
	/// 闪避提高
	/// </summary>
	public float DodgeFactor {
		get {
			return dodgeFactor;
		}
		set {
			dodgeFactor = value;
		}
	}

	/// <summary>
	/// 闪避提高等级
	/// </summary>
	public int DodgeFactorLevel {
		get {
			return dodgeFactorLevel;
		}
		set {
			dodgeFactorLevel = value;
		}
	}

	/// <summary>
	/// 是否闪避全体提高
	/// </summary>
	public bool DodgeAll {
		get {
			return dodgeAll;
		}
		set {
			dodgeAll = value;
		}
	}

	/// <summary>
	/// 额外伤害
	/// </summary>
	public int AttackSuperimposedAmt {
		get {
			return attackSuperimposedAmt;
		}
		set {
			attackSuperimposedAmt = value;
		}
	}
	/// <summary>
	/// Example: attackSuperimposedAmt 5, factor 2, factor level 3 and level 6 give 5 + 3 * 2 = 11.
	/// </summary>
	public int GetAttackSuperimposedAmt(int level) {
		if (level >= attackSuperimposedFactorLevel) {
			return attackSuperimposedAmt + (level - attackSuperimposedFactorLevel) * attackSuperimposedFactor;
		} else {
			return attackSuperimposedAmt;
		}
	}

	/// <summary>
	/// 额外伤害提升
	/// </summary>
	public int AttackSuperimposedFactor {
		get {
			return attackSuperimposedFactor;
		}
		set {
			attackSuperimposedFactor = value;
		}
	}

	/// <summary>
	/// 额外伤害提升等级
	/// </summary>
	public int AttackSuperimposedFactorLevel {
		get {
			return attackSuperimposedFactorLevel;
		}
		set {
			attackSuperimposedFactorLevel = value;
		}
	}

	/// <summary>
	/// 回血
	/// </summary>
	public float HealAmt {
		get {
			return healAmt;
		}
		set {
			healAmt = value;
		}
	}
	/// <summary>
	/// The float result is cast to int, so a levelled 12.9 heals 12.
	/// </summary>
	public int GetHealAmt(int level) {
		if (level >= healFactorLevel) {
			return (int)(this.HealAmt + (level - healFactorLevel) * healFactor);
		} else {
			return (int)this.HealAmt;
		}
	}

	/// <summary>
	/// 回血效果提升
	/// </summary>
	public float HealFactor {
		get {
			return healFactor;
		}
		set {
			healFactor = value;
		}
	}

	/// <summary>
	/// 回血效果提升等级
	/// </summary>
	public int HealFactorLevel {
		get {
			return healFactorLevel;
		}
		set {
			healFactorLevel = value;
		}
	}

	/// <summary>
	/// 是否回血效果全体提升
	/// </summary>
	public bool HealAll {
		get {
			return healAll;
		}
		set {
			healAll = value;
		}
	}

	/// <summary>
	/// 攻击力附加
	/// </summary>
	public int AttackPlusAmt {
		get {
			return attackPlusAmt;
		}
		set {
			attackPlusAmt = value;
		}
	}
	public int GetAttackPlusAmt(int level) {
		if (level >= attackPlusFactorLevel) {
			return attackPlusAmt + (level - attackPlusFactorLevel) * attackPlusFactor;
		} else {
			return attackPlusAmt;
		}
	}

	/// <summary>
	/// 附加攻击力提升
	/// </summary>
	public int AttackPlusFactor {
		get {
			return attackPlusFactor;
		}
		set {
			attackPlusFactor = value;
		}
	}

	/// <summary>
	/// 攻击附加力提升等级
	/// </summary>
	public int AttackPlusFactorLevel {
		get {
			return attackPlusFactorLevel;
		}
		set {
			attackPlusFactorLevel = value;
		}
	}

	/// <summary>
	/// 减伤概率
	/// </summary>
	public float ProtectionPercent {
		get {
			return protectionPercent;
		}
		set {
			protectionPercent = value;
		}
	}

	/// <summary>
	/// 减伤概率提升
	/// </summary>
	public float ProtectionFactor {
		get {
			return protectionFactor;
		}
		set {
			protectionFactor = value;
		}
	}

	/// <summary>
	/// 减伤概率提升等级
	/// </summary>
	public int ProtectionFactorLevel {
		get {
			return protectionFactorLevel;
		}
		set {
			protectionFactorLevel = value;
		}
	}

	/// <summary>
	/// Reads the growth through the ProtectionFactor property, which returns the same field as the
	/// others.
	/// </summary>
	public float GetProtectionAmt(int level) {
		if (level >= protectionFactorLevel) {
			return protectionPercent + (level - protectionFactorLevel) * ProtectionFactor;
		} else {
			return protectionPercent;
		}
	}

	/// <summary>
	/// 减伤概率是否全体提升
	/// </summary>
	public bool ProtectionAll {
		get {
			return protectionAll;
		}
		set {
			protectionAll = value;
		}
	}
}
