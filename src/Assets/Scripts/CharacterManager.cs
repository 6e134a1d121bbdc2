/*
 * Holds each player hero's saved progress (ID, experience, unlocked and onboard flags) and stores
 * it as a fixed-size binary record through DataManager. Start records the instance and loads the
 * record. A record shorter than 260 bytes is replaced by defaults built from HeroManager's hero
 * list, which are saved at once. AddExp shares experience among the unlocked, onboard heroes and
 * then saves. Flush rewrites the whole record from the in-memory list.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 炮忿俐俐
/// </summary>
public class CharacterManager : MonoBehaviour
{
	private static CharacterManager _instance;
	
    private ArrayList characters;
	
	private const string RECORD_NAME = "CharacterRecord";
	/// <summary>
	/// Each hero occupies 10 bytes: HeroID at offset 0 and Exp at 4 as 4-byte ints, then Unlock at
	/// 8 and Onboard at 9 as one byte each; 26 heroes times 10 gives RECORD_LEN 260.
	/// </summary>
	private const int RECORD_UNIT_LEN = 10;
	private const int RECORD_PREDEF_CHARACTER_COUNT = 26;
	private const int RECORD_LEN = 260;
	
	private const bool LEVEL_DEBUG = false;

    void Start()
    {
		_instance= this;
		
		// 潜隙烛俐。
		characters = new ArrayList();
		
		// 械械戴炔矫怠移俐
		InitFromRecord();
    }
	
	/// <summary>
	/// 儡俐魄函忿俐。
	/// </summary>
	public static CharacterManager GetInstance()
	{
		return _instance;
	}
	
	/// <summary>
	/// 辞伴秒始忿俐。
	/// </summary>
	private void InitDefault()
	{
		// Creates one entry per hero, in order, with IDs 1 to GetHeroCount().
		for(int i = 0; i < HeroManager.GetInstance().GetHeroCount(); i++)
		{
			CharacterVO heroData = new CharacterVO();
			heroData.HeroID = i + 1;
			heroData.Exp = ExpManager.LevelToExpEx(0, 0);
			// Heroes with no price start unlocked; any hero with a positive price starts locked.
			if(HeroManager.GetInstance().GetHeroPrice(heroData.HeroID) > 0)
			{
				heroData.Unlock = false;				
			}
			else
			{
				heroData.Unlock = true;
			}
			
			if(i == 0)
			{
				heroData.Onboard = false;
			}
			else
			{
				heroData.Onboard = false;
			}
			
			characters.Add(heroData);
		}
	}
	
	/// <summary>
	/// 赭方炒戴炔矫怠移忿俐。
	/// </summary>
	private void InitFromRecord()
	{
		// 械械戴炔矫怠移俐湿帖俐
		ParseRecord(DataManager.loadRecord(RECORD_NAME));
	}
	
	/// <summary>
	/// 械械戴炔矫怠移俐
	/// </summary>
	private void ParseRecord(byte[] data)
	{
		// 械械俐
		if(data.Length < RECORD_LEN)
		{
			InitDefault();
			Debug.Log("Character parse record failed.");
			Flush();
			return;
		}
		
		// 械械俐
		Debug.Log("Character parse record succeed.");
		CharacterVO heroData = null;
		// Reads as many whole 10-byte units as the record holds, so a 265-byte record gives 26
		// heroes and its last 5 bytes are ignored.
		for(int i = 0; i < (data.Length / RECORD_UNIT_LEN); i++)
		{
			heroData = new CharacterVO();
			heroData.HeroID = System.BitConverter.ToInt32(data, i * RECORD_UNIT_LEN);
			heroData.Exp = System.BitConverter.ToInt32(data, i * RECORD_UNIT_LEN + 4);
			heroData.Unlock = System.BitConverter.ToBoolean(data, i * RECORD_UNIT_LEN + 8);
			heroData.Onboard = System.BitConverter.ToBoolean(data, i * RECORD_UNIT_LEN + 9);
			characters.Add(heroData);
		}
	}
	
	/// <summary>
	/// 叠荡辞狗戴炔矫怠移俐
	/// </summary>
	public void Flush()
	{
		// 档糕戴俐俐逛。
		byte[] data = new byte[RECORD_UNIT_LEN * characters.Count];
		
		// 逛溃辞狗戴炔矫怠移俐。
		for(int i = 0; i < characters.Count; i++)
		{
			// 戊抵戴俐叠
			CharacterVO cvo = characters[i] as CharacterVO;
			
			// 创俐逛
			// int heroID;
			BufferTool.CopyMemory(data, i * RECORD_UNIT_LEN, System.BitConverter.GetBytes(cvo.HeroID), 0, 4);
			
			// int exp;
			BufferTool.CopyMemory(data, i * RECORD_UNIT_LEN + 4, System.BitConverter.GetBytes(cvo.Exp), 0, 4);
			
			// bool unlock;
			BufferTool.CopyMemory(data, i * RECORD_UNIT_LEN + 8, System.BitConverter.GetBytes(cvo.Unlock), 0, 1);
			
			// bool onboard;
			BufferTool.CopyMemory(data, i * RECORD_UNIT_LEN + 9, System.BitConverter.GetBytes(cvo.Onboard), 0, 1);
		}
		
		DataManager.saveRecord(RECORD_NAME, data);
	}
	
	/// <summary>
	/// 魄函秒宙荡澎艺俐
	/// </summary>
	public ArrayList GetCharacters()
	{
		return characters;
	}
	
	/// <summary>
	/// 魄函荡蔼悔峙宙卜。
	/// </summary>
	public CharacterVO GetCharacter(int index)
	{
		if(index < 0 || index >= characters.Count)
			return null;
		return characters[index] as CharacterVO;
	}
	
	/// <summary>
	/// 魄函荡蔼悔峙炮忿俐
	/// </summary>
	public int GetCharacterCount()
	{
		return characters.Count;
	}
	
	/// <summary>
	/// 魄函炔校颅档糕方忿俐列列俐
	/// </summary>
	public ArrayList GetOnboardCharacters()
	{
		ArrayList onboardCharacters = new ArrayList();
		for(int i = 0; i < characters.Count; i++)
		{
			// Only heroes that are both unlocked and onboard count; the returned list is new but
			// holds the same CharacterVO objects.
			if((characters[i] as CharacterVO).Unlock && (characters[i] as CharacterVO).Onboard)
			{
				onboardCharacters.Add(characters[i]);
			}
		}
		return onboardCharacters;
	}
	
	public int GetOnboardCharacterCount()
	{
		int result = 0;
		for(int i = 0; i < characters.Count; i++)
		{
			if((characters[i] as CharacterVO).Unlock && (characters[i] as CharacterVO).Onboard)
			{
				result++;
			}
		}
		return result;
	}
	
	/// <summary>
	/// 械列鹰。
	/// </summary>
	public void AddExp(int exp)
	{
		// 魄函炔校卟辞丰俐。
		int onboardCharNum = GetOnboardCharacterCount();
		// Integer division splits the award evenly and drops the remainder: 100 exp over 3 heroes
		// gives each 33. At least one unlocked, onboard hero is required, since a zero divisor
		// throws.
		exp = exp / onboardCharNum;
		
		// 镣挡方戴二。
		for(int i = 0; i < characters.Count; i++)
		{
			CharacterVO cvo = characters[i] as CharacterVO;
			if(cvo.Unlock && cvo.Onboard)
			{
				cvo.Exp += exp;
			}
		}
		
		// 荡凳疥。
		Flush();
	}
	
	/// <summary>
	/// 魄函戴二矫怠移鹰卜。
	/// </summary>
	/// <returns>
	/// The character exp.
	/// </returns>
	public int GetCharacterExp(int heroID, int level)
	{
		for(int i = 0; i < characters.Count; i++)
		{
			CharacterVO cvo = characters[i] as CharacterVO;
			// Level is recomputed from Exp on each read, so a hero matches only while its
			// experience still maps to the requested level.
			if(cvo.HeroID == heroID && cvo.Level == level)
			{
				return cvo.Exp;
			}
		}
		// When no entry matches, falls back to ExpManager's value for that hero and level.
		return ExpManager.LevelToExpEx(heroID, level);
	}
}
