/*
 * Supplies the list of computer-controlled opponents for a numbered level, each a CharacterVO
 * carrying only a hero ID and an AI strength. GetAIs looks up a fixed roster for levels 1 to 23
 * and 30 to 45. For any other level it leaves the list empty, and RandomLevel fills it with
 * distinct random heroes whose strength grows with the level. All calls share one ArrayList, which
 * GetAIs clears and refills, so a list returned earlier changes on the next call. The instance
 * registers itself in Start, so GetInstance yields null until this component has started.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 方班玲味吃.
/// </summary>
public class AIManager : MonoBehaviour
{
	/// <summary>
	/// Set only in Start with no lazy creation, so GetInstance works only when a started AIManager
	/// exists in the scene.
	/// </summary>
	private static AIManager _instance;
	/// <summary>
	/// Single shared result list; every GetAIs call clears it and hands back this same object
	/// rather than a copy.
	/// </summary>
	private ArrayList ais;

    void Start()
    {
		// Registering in Start means another script calling GetInstance from its own Start may get
		// null, depending on which Start runs first.
		_instance = this;
		ais = new ArrayList();
		// The five entries added here are discarded by the first GetAIs call, which clears the
		// list before filling it.
		InitFromRecord();
    }
	
	public static AIManager GetInstance()
	{
		return _instance;
	}
	
	private void InitFromRecord()
	{
		CharacterVO heroData = null;
		
		heroData = new CharacterVO();
		// Only HeroID and AILevel are set; Exp, Level and the flags keep their default values.
		heroData.HeroID = 10;
		heroData.AILevel = 1;
		ais.Add(heroData);
		
		heroData = new CharacterVO();
		heroData.HeroID = 11;
		heroData.AILevel = 1;
		ais.Add(heroData);
		
		heroData = new CharacterVO();
		heroData.HeroID = 12;
		heroData.AILevel = 1;
		ais.Add(heroData);
		
		heroData = new CharacterVO();
		heroData.HeroID = 13;
		heroData.AILevel = 1;
		ais.Add(heroData);
		
		heroData = new CharacterVO();
		heroData.HeroID = 14;
		heroData.AILevel = 1;
		ais.Add(heroData);
	}
	
	/// <summary>
	/// 赭方班黏认蝠悔峙方丰贡逛
	/// </summary>
	/// <returns>
	/// The ais.
	/// </returns>
	public ArrayList GetAIs(int level)
	{
		CharacterVO heroData = null;
		// Clearing first makes the result hold only this level's opponents, but any reference kept
		// from an earlier call now sees the new contents too.
		ais.Clear();

		// Each case adds its fixed opponents in order, and the list keeps that order; level 10,
		// for example, yields hero 11 at 25, hero 4 at 22, then hero 3 at 20.
		switch(level)
		{
		// Level 1 is a single opponent: hero 1 at AI level 2.
		case 1:
			heroData = new CharacterVO();
			heroData.HeroID = 1;
			heroData.AILevel = 2;
			ais.Add(heroData);
			break;
		case 2:
			heroData = new CharacterVO();
			heroData.HeroID = 2;
			heroData.AILevel = 4;
			ais.Add(heroData);
			break;
		case 3:
			heroData = new CharacterVO();
			heroData.HeroID = 4;
			heroData.AILevel = 7;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 3;
			heroData.AILevel = 7;
			ais.Add(heroData);
			break;
		case 4:
			heroData = new CharacterVO();
			heroData.HeroID = 1;
			heroData.AILevel = 9;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 3;
			heroData.AILevel = 9;
			ais.Add(heroData);
			break;
		case 5:
			heroData = new CharacterVO();
			heroData.HeroID = 5;
			heroData.AILevel = 11;
			ais.Add(heroData);
			break;
		case 6:
			heroData = new CharacterVO();
			heroData.HeroID = 6;
			heroData.AILevel = 14;
			ais.Add(heroData);
			break;
		case 7:
			heroData = new CharacterVO();
			heroData.HeroID = 7;
			heroData.AILevel = 16;
			ais.Add(heroData);
			break;
		case 8:
			heroData = new CharacterVO();
			heroData.HeroID = 9;
			heroData.AILevel = 18;
			ais.Add(heroData);
			break;
		case 9:
			heroData = new CharacterVO();
			heroData.HeroID = 10;
			heroData.AILevel = 20;
			ais.Add(heroData);
			break;
		case 10:
			heroData = new CharacterVO();
			heroData.HeroID = 11;
			heroData.AILevel = 25;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 4;
			heroData.AILevel = 22;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 3;
			heroData.AILevel = 20;
			ais.Add(heroData);
			break;
		case 11:
			heroData = new CharacterVO();
			heroData.HeroID = 12;
			heroData.AILevel = 25;
			ais.Add(heroData);
			break;
		case 12:
			heroData = new CharacterVO();
			heroData.HeroID = 10;
			heroData.AILevel = 20;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 13;
			heroData.AILevel = 27;
			ais.Add(heroData);
			break;
		case 13:
			heroData = new CharacterVO();
			heroData.HeroID = 15;
			heroData.AILevel = 30;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 14;
			heroData.AILevel = 30;
			ais.Add(heroData);
			break;
		case 14:
			heroData = new CharacterVO();
			heroData.HeroID = 15;
			heroData.AILevel = 30;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 16;
			heroData.AILevel = 30;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 17;
			heroData.AILevel = 30;
			ais.Add(heroData);
			break;
		case 15:
			heroData = new CharacterVO();
			heroData.HeroID = 18;
			heroData.AILevel = 32;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 17;
			heroData.AILevel = 35;
			ais.Add(heroData);
			break;
		case 16:
			heroData = new CharacterVO();
			heroData.HeroID = 19;
			heroData.AILevel = 35;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 14;
			heroData.AILevel = 36;
			ais.Add(heroData);
			break;
		case 17:
			heroData = new CharacterVO();
			heroData.HeroID = 20;
			heroData.AILevel = 38;
			ais.Add(heroData);
			break;
		case 18:
			heroData = new CharacterVO();
			heroData.HeroID = 21;
			heroData.AILevel = 40;
			ais.Add(heroData);
			break;
		case 19:
			heroData = new CharacterVO();
			heroData.HeroID = 22;
			heroData.AILevel = 40;
			ais.Add(heroData);
			break;
		case 20:
			heroData = new CharacterVO();
			heroData.HeroID = 23;
			heroData.AILevel = 44;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 20;
			heroData.AILevel = 44;
			ais.Add(heroData);
			break;
		case 21:
			heroData = new CharacterVO();
			heroData.HeroID = 24;
			heroData.AILevel = 45;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 10;
			heroData.AILevel = 45;
			ais.Add(heroData);
			break;
		case 22:
			heroData = new CharacterVO();
			heroData.HeroID = 25;
			heroData.AILevel = 48;
			ais.Add(heroData);
			break;
		case 23:
			heroData = new CharacterVO();
			heroData.HeroID = 26;
			heroData.AILevel = 50;
			ais.Add(heroData);
			break;
		// Levels 24 to 29 add nothing here, so they always reach RandomLevel below, which gives
		// them between 2 and 5 random opponents.
		case 24:
			break;
		case 25:
			break;
		case 26:
			break;
		case 27:
			break;
		case 28:
			break;
		case 29:
			break;
		case 30:
			heroData = new CharacterVO();
			heroData.HeroID = 16;
			heroData.AILevel = 63;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 22;
			heroData.AILevel = 62;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 26;
			heroData.AILevel = 66;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 15;
			heroData.AILevel = 60;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 11;
			heroData.AILevel = 61;
			ais.Add(heroData);
			break;
		case 31:
			heroData = new CharacterVO();
			heroData.HeroID = 23;
			heroData.AILevel = 64;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 22;
			heroData.AILevel = 64;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 20;
			heroData.AILevel = 64;
			ais.Add(heroData);
			break;
		case 32:
			heroData = new CharacterVO();
			heroData.HeroID = 13;
			heroData.AILevel = 66;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 23;
			heroData.AILevel = 66;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 18;
			heroData.AILevel = 66;
			ais.Add(heroData);
			break;
		case 33:
			heroData = new CharacterVO();
			heroData.HeroID = 23;
			heroData.AILevel = 68;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 10;
			heroData.AILevel = 68;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 4;
			heroData.AILevel = 68;
			ais.Add(heroData);
			break;
		case 34:
			heroData = new CharacterVO();
			heroData.HeroID = 2;
			heroData.AILevel = 68;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 22;
			heroData.AILevel = 68;
			ais.Add(heroData);
			break;
		case 35:
			heroData = new CharacterVO();
			heroData.HeroID = 20;
			heroData.AILevel = 70;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 25;
			heroData.AILevel = 71;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 26;
			heroData.AILevel = 70;
			ais.Add(heroData);
			break;
		case 36:
			heroData = new CharacterVO();
			heroData.HeroID = 1;
			heroData.AILevel = 73;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 12;
			heroData.AILevel = 72;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 15;
			heroData.AILevel = 73;
			ais.Add(heroData);
			break;
		case 37:
			heroData = new CharacterVO();
			heroData.HeroID = 16;
			heroData.AILevel = 75;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 5;
			heroData.AILevel = 75;
			ais.Add(heroData);
			break;
		case 38:
			heroData = new CharacterVO();
			heroData.HeroID = 24;
			heroData.AILevel = 79;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 20;
			heroData.AILevel = 78;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 6;
			heroData.AILevel = 78;
			ais.Add(heroData);
			break;
		case 39:
			heroData = new CharacterVO();
			heroData.HeroID = 2;
			heroData.AILevel = 83;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 1;
			heroData.AILevel = 82;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 19;
			heroData.AILevel = 83;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 18;
			heroData.AILevel = 60;
			ais.Add(heroData);
			break;
		case 40:
			heroData = new CharacterVO();
			heroData.HeroID = 4;
			heroData.AILevel = 84;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 11;
			heroData.AILevel = 84;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 26;
			heroData.AILevel = 85;
			ais.Add(heroData);
			break;
		case 41:
			heroData = new CharacterVO();
			heroData.HeroID = 19;
			heroData.AILevel = 90;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 13;
			heroData.AILevel = 90;
			ais.Add(heroData);
			break;
		case 42:
			heroData = new CharacterVO();
			heroData.HeroID = 24;
			heroData.AILevel = 90;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 19;
			heroData.AILevel = 90;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 13;
			heroData.AILevel = 90;
			ais.Add(heroData);
			break;
		case 43:
			heroData = new CharacterVO();
			heroData.HeroID = 10;
			heroData.AILevel = 95;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 13;
			heroData.AILevel = 90;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 24;
			heroData.AILevel = 93;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 25;
			heroData.AILevel = 94;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 17;
			heroData.AILevel = 93;
			ais.Add(heroData);
			break;
		case 44:
			heroData = new CharacterVO();
			heroData.HeroID = 18;
			heroData.AILevel = 98;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 23;
			heroData.AILevel = 100;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 6;
			heroData.AILevel = 98;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 20;
			heroData.AILevel = 99;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 9;
			heroData.AILevel = 97;
			ais.Add(heroData);
			break;
		case 45:
			heroData = new CharacterVO();
			heroData.HeroID = 26;
			heroData.AILevel = 100;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 11;
			heroData.AILevel = 100;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 22;
			heroData.AILevel = 100;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 1;
			heroData.AILevel = 100;
			ais.Add(heroData);
			heroData = new CharacterVO();
			heroData.HeroID = 18;
			heroData.AILevel = 100;
			ais.Add(heroData);
			break;
		}
		
		// An empty list marks a level without a fixed roster: levels 24 to 29 and any value
		// outside 1 to 45, such as 0 or 46.
		if (ais.Count == 0)
		{
			RandomLevel(ais, level);
		}
		
		// Returns the shared field itself, so a caller that needs the contents later must copy
		// them before the next GetAIs call.
		return ais;
	}
	
	/// <summary>
	/// Appends random opponents to the list it is given; GetAIs passes the shared list, which is
	/// empty at that point.
	/// </summary>
	private void RandomLevel(ArrayList ais, int level)
	{
		CharacterVO heroData = null;
		int heroNum = UnityEngine.Random.Range(2, 6);
		// The count depends only on level: 24 gives 2, 25 and 26 give 3, 27 and 28 give 4, and 29
		// or any other level gives 5.
		switch(level)
		{
		case 24:
			heroNum = 2;
			break;
		case 25:
			heroNum = 3;
			break;
		case 26:
			heroNum = 3;
			break;
		case 27:
			heroNum = 4;
			break;
		case 28:
			heroNum = 4;
			break;
		case 29:
			heroNum = 5;
			break;
		// Levels with fixed rosters also map here, but RandomLevel runs only when the list is
		// empty, so this branch serves out-of-range levels such as 0 or 46.
		default:
			heroNum = 5;
			break;
		}
		
		// HeroManager must report at least heroNum heroes; with fewer, no unused ID remains and
		// the retry loop below cannot finish.
		for(int i = 0; i < heroNum; i++)
		{
			heroData = new CharacterVO();
			// Integer Random.Range excludes its upper bound, so adding 1 makes the pick run from 1
			// to GetHeroCount() inclusive; with 26 heroes the IDs run 1 to 26.
			heroData.HeroID = UnityEngine.Random.Range(1, HeroManager.GetInstance().GetHeroCount() + 1);
			// Re-rolls until the ID is not already in the list, so one level never lists the same
			// hero twice.
			while(ContainID(ais, heroData.HeroID))
			{
				heroData.HeroID = UnityEngine.Random.Range(1, HeroManager.GetInstance().GetHeroCount() + 1);
			}			
			// Strength runs from level*2 to level*2+5 because the upper bound is exclusive; level
			// 27 gives 54 to 59.
			heroData.AILevel = UnityEngine.Random.Range(level * 2, level * 2 + 6);
			// Each new entry is added at once, so the next iteration's ContainID check sees it.
			ais.Add(heroData);
		}
	}
	
	/// <summary>
	/// Linear scan by HeroID. This class puts only CharacterVO objects in the list, so the as-cast
	/// gives a non-null value.
	/// </summary>
	private bool ContainID(ArrayList ais, int id)
	{
		CharacterVO heroData = null;
		for(int i = 0; i < ais.Count; i++)
		{
			heroData = ais[i] as CharacterVO;
			if(heroData.HeroID == id)
			{
				return true;
			}
		}
		// An empty list returns false at once, so the first random pick is always accepted.
		return false;
	}
	
	public void FlushRecord()
	{
		
	}
}
