/*
 * Gives a random corn reward of about ten per level. For example, level 5 yields 40 to 59, because
 * the integer Random.Range excludes its maximum.
 */
using UnityEngine;

public class CornsManager 
{
	const int CORNS_PER_LEVEL = 10;

	public CornsManager()
	{

	}

	public static int LevelToCorns(int heroID, int level)
	{
		
		int avgCorns = level*CORNS_PER_LEVEL;

		int importRandomCorns = (int)(avgCorns * 0.8f);
		int maxRandomCorns = (int)(avgCorns * 1.2f);
		
		return Random.Range(importRandomCorns, maxRandomCorns);
	}
}
