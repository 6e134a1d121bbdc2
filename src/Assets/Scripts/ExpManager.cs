/*
 * Converts between experience totals and levels on a triangular scale, where level L ends at
 * 100*L*(L+1)/2 experience. LevelToExp returns a randomized reward scaled by EXP_FACTOR.
 */
using UnityEngine;

public class ExpManager {

	private const float EXP_FACTOR = 0.2f;

	public static int ExpToLevel(int exp) {
	    int level = 1;

	    // For example, 250 experience passes the 100 threshold and stops at 300, giving level 2.
	    while (exp >= level * 100 * (level + 1) / 2) {
	        level++;
	    }

	    if (level > 100) level = 100;

	    return level;
	}

	public static int LevelToExp(int heroID, int level) {
		int levelExp;

		float exp_ratio = 1.2f - level * 1f / 100;
		if (exp_ratio > 1) exp_ratio = 1;

		levelExp = (int) (EXP_FACTOR * exp_ratio * level * 100 * (level + 1) / 2);

		// The integer overload of Random.Range excludes its upper bound.
		return Random.Range((int)(levelExp*0.9f), (int)(levelExp*1.1f));
	}
	
	public static int LevelToExpEx(int heroID, int level) {
		int levelExp;
		
		levelExp = level * 100 * (level + 1) / 2 + 1;
		
		return levelExp;
	}


	public static float ExpToPercent(int exp) {
	    int level = 1;

	    while (exp >= level * 100 * (level + 1) / 2) {
	        level++;
	    }

	    if (level > 100) return 1.0f;
	    // Progress between thresholds, e.g. 250 gives (250-100)/(300-100) = 0.75.
	    return ((float)exp - (level-1) * 100 * ((level-1) + 1) / 2)/(level * 100 * (level + 1) / 2 - (level-1) * 100 * ((level-1) + 1) / 2);
	}
}
