/*
 * Holds two parallel sets of combat modifiers, one for the player character and one for the AI. It
 * turns them into random dodge and critical rolls, flat bonuses and a bonus that grows with each
 * attack. It is a lazily created singleton and a plain class rather than a component. Fields start
 * at zero and the Reset methods return them there, which makes every query neutral: no dodge, a
 * multiplier of 1 and zero bonuses. The Update methods are empty, so the Init methods only call
 * them.
 */
using UnityEngine;
using System;

public class HaloManager {
	public const int HALO_CRITICAL = 1;
	public const int HALO_VAMPIRE = 2;
	public const int HALO_DODGE = 3;
	public const int HALO_ATTACK_PLUS = 4;
	public const int HALO_ATTACK_SUPERIMPOSED = 5;

	private static HaloManager _instance;
	// character halo
	private float critRate;
	private float critAmt;
	private float vampireAmt;
	private float dodgeAmt;
	private int attackPlusAmt;
	private int attackSuperimposedAmt;
	private int attackSuperimposedAmtCurrent;
	private float protectionAmt;
	// ai halo
	private float aiCritRate;
	private float aiCritAmt;
	private float aiVampireAmt;
	private float aiDodgeAmt;
	private int aiAttackPlusAmt;
	private int aiAttackSuperimposedAmt;
	private int aiAttackSuperimposedAmtCurrent;
	private float aiProtectionAmt;

	private HaloManager() {
	}

	public static HaloManager GetInstance() {
		if (_instance == null) {
			_instance = new HaloManager();
		}
		return _instance;
	}

	public void InitCharacterHalo() {
		Debug.Log("InitCharacterHalo dodgeAmt =" + dodgeAmt);
		UpdateCharacterHalo();
	}
	public void InitAIHalo() {
		UpdateAIHalo();
	}

	public void UpdateCharacterHalo() {
	}

	public void UpdateAIHalo() {
	}

	public void ResetCharacterHalo() {
		critRate = 0;
		critAmt = 0;
		vampireAmt = 0;
		dodgeAmt = 0;
		attackPlusAmt = 0;
		attackSuperimposedAmt = 0;
		attackSuperimposedAmtCurrent = 0;
		protectionAmt = 0;
	}

	public void ResetAIHalo() {
		aiCritRate = 0;
		aiCritAmt = 0;
		aiVampireAmt = 0;
		aiDodgeAmt = 0;
		aiAttackPlusAmt = 0;
		aiAttackSuperimposedAmt = 0;
		aiAttackSuperimposedAmtCurrent = 0;
		aiProtectionAmt = 0;
	}

	public bool AIHaloDodge() {
		if (aiDodgeAmt <= 0) {return false;}
		// Random.Range on ints returns 0 to 999, so the roll succeeds with probability aiDodgeAmt.
		// For example, 0.25 passes for rolls 0 to 249, a quarter of all rolls.
		if (UnityEngine.Random.Range(0, 1000) < aiDodgeAmt * 1000) {
			return true;
		}
		return false;
	}
	
	public bool CharacterHaloDodge() {
		if (dodgeAmt <= 0) {return false;}
		if (UnityEngine.Random.Range(0, 1000) < dodgeAmt * 1000) {
			return true;
		}
		return false;
	}

	public float AIHaloCritical() {
		// A multiplier of 1 or less, or a rate of zero, returns the neutral 1 without rolling.
		if (aiCritAmt <= 1) {return 1;}
		if (aiCritRate <= 0) {return 1;}
		if (UnityEngine.Random.Range(0, 1000) < aiCritRate * 1000) {
			return aiCritAmt;
		}
		return 1;
	}
	
	public float CharacterHaloCritical() {
		if (critAmt <= 1) {return 1;}
		if (critRate <= 0) {return 1;}
		// With critRate 0.1 and critAmt 1.5, about one call in ten returns 1.5 and the rest return
		// 1.
		if (UnityEngine.Random.Range(0, 1000) < critRate * 1000) {
			return critAmt;
		}
		return 1;
	}

	public float AIVampire() {
		return aiVampireAmt;
	}
	public float CharacterVampire() {
		return vampireAmt;
	}

	public int AIAttackPlusAmt() {
		return aiAttackPlusAmt;
	}

	public int CharacterAttackPlusAmt() {
		return attackPlusAmt;
	}
	
	public int AIAttackSuperimposedAmt() {
		return aiAttackSuperimposedAmtCurrent;
	}
	
	public int CharacterAttackSuperimposedAmt() {
		return attackSuperimposedAmtCurrent;
	}

	public void CharacterAttack() {
		// Each attack adds the per-attack increment to the running total. With an increment of 2,
		// three attacks give 6, until ResetCharacterHalo clears it.
		attackSuperimposedAmtCurrent += attackSuperimposedAmt;
	}

	public float AIProtectionAmt() {
		return aiProtectionAmt;
	}
	
	public float CharacterProtectionAmt() {
		return protectionAmt;
	}

	public void AIAttack() {
		aiAttackSuperimposedAmtCurrent += aiAttackSuperimposedAmt;
	}

}
