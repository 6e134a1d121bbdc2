/*
 * Keeps seven achievements in memory and mirrors their finished flags to a saved record, one byte
 * per achievement. The constructor builds the default list and then overlays the flags from
 * DataManager's record. A record of the wrong length is replaced by writing the defaults back.
 * GetInstance creates the single instance on first use, so loading happens on the first call.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 方炒鹰交竿移管械。
/// </summary>
public class AchievementManagr
{
	private static AchievementManagr _instance;
	private ArrayList _achievements;
	
	private const string RECORD_NAME = "AchievementRecord";
	private const int RECORD_NUM = 7;
	/// <summary>
	/// Record size in bytes, one per achievement; it must not be smaller than the number of entries
	/// InitDefault adds, since Flush writes byte i for entry i.
	/// </summary>
	private const int RECORD_LEN = 7;
	
	private AchievementManagr ()
	{
		// 初始化鹰移。
		InitFromRecord();
	}
	
	public static AchievementManagr GetInstance()
	{
		if(_instance == null)
		{
			_instance = new AchievementManagr();
		}
		return _instance;
	}
	
	/// <summary>
	/// 辞伴秒始移。
	/// </summary>
	private void InitDefault()
	{
		// Every achievement starts unfinished; ParseRecord may then mark some as finished from the
		// saved bytes.
		AchievementVO vo = new AchievementVO();
		vo.Id = 1;
		vo.Name = "Achievement 1";
		vo.Detail = "Battle 5 times";
		vo.Image = "AchievementIcon1";
		vo.Finish = false;
		_achievements.Add(vo);
		
		vo = new AchievementVO();
		vo.Id = 2;
		vo.Name = "Achievement 2";
		vo.Detail = "Battle 5 times";
		vo.Image = "AchievementIcon1";
		vo.Finish = false;
		_achievements.Add(vo);
		
		vo = new AchievementVO();
		vo.Id = 3;
		vo.Name = "Achievement 3";
		vo.Detail = "Battle 5 times";
		vo.Image = "AchievementIcon1";
		vo.Finish = false;
		_achievements.Add(vo);
		
		vo = new AchievementVO();
		vo.Id = 4;
		vo.Name = "Achievement 4";
		vo.Detail = "Battle 5 times";
		vo.Image = "AchievementIcon1";
		vo.Finish = false;
		_achievements.Add(vo);
		
		vo = new AchievementVO();
		vo.Id = 5;
		vo.Name = "Achievement 5";
		vo.Detail = "Battle 5 times";
		vo.Image = "AchievementIcon1";
		vo.Finish = false;
		_achievements.Add(vo);
		
		vo = new AchievementVO();
		vo.Id = 6;
		vo.Name = "Achievement 6";
		vo.Detail = "Battle 5 times";
		vo.Image = "AchievementIcon1";
		vo.Finish = false;
		_achievements.Add(vo);
		
		vo = new AchievementVO();
		vo.Id = 7;
		vo.Name = "Achievement 7";
		vo.Detail = "Battle 5 times";
		vo.Image = "AchievementIcon1";
		vo.Finish = false;
		_achievements.Add(vo);
	}
	
	/// <summary>
	/// 赭方炒鹰交竿移。
	/// </summary>
	private void InitFromRecord()
	{
		// 潜隙烛俐。
		_achievements = new ArrayList();
		
		// 沉秒始俐。
		InitDefault();
		
		// 械械交竿移矫俐湿帖俐
		ParseRecord(DataManager.loadRecord(RECORD_NAME));
	}
	
	/// <summary>
	/// 械械交竿移矫俐
	/// </summary>
	private void ParseRecord(byte[] data)
	{
		// 械械俐
		if(data.Length == 0 || data.Length != RECORD_LEN)
		{
			Debug.Log("Achievement parse record failed.");
			// Saving the defaults right away means the next load finds a record of the expected
			// length.
			Flush();
			return;
		}
		
		// 械械俐
		Debug.Log("Achievement parse record succeed.");
		for(int i = 0; i < _achievements.Count; i++)
		{
			AchievementVO vo = _achievements[i] as AchievementVO;
			// Byte i sets entry i; ToBoolean treats any nonzero byte as true.
			vo.Finish = System.BitConverter.ToBoolean(data, i);
		}
	}
	
	/// <summary>
	/// 叠荡辞狗颅档糕。
	/// </summary>
	public void Flush()
	{
		// 档糕俐俐逛。
		byte[] data = new byte[RECORD_LEN];
		
		// 逛俐俐。
		for(int i = 0; i < _achievements.Count; i++)
		{
			// 戊抵俐叠
			AchievementVO vo = _achievements[i] as AchievementVO;
			
			// 创俐逛
			BufferTool.CopyMemory(data, i,System.BitConverter.GetBytes(vo.Finish),0, 1);
		}
		
		DataManager.saveRecord(RECORD_NAME, data);
	}
	
	/// <summary>
	/// 魄函秒宙荡澎艺俐
	/// </summary>
	public ArrayList GetArchievements()
	{
		return _achievements;
	}
	
	/// <summary>
	/// 魄冲荡蔼悔峙宙卜。
	/// </summary>
	public AchievementVO GetArchievement(int index)
	{
		// An out-of-range index yields null rather than throwing.
		if(index < 0 || index >= _achievements.Count)
			return null;
		return _achievements[index] as AchievementVO;
	}
	
	/// <summary>
	/// 魄函荡蔼悔峙方炒鹰。
	/// </summary>
	public int GetArchievementCount()
	{
		return _achievements.Count;
	}
}
