/*
 * Keeps the game's 45 levels and their saved progress as a singleton. Start sets the instance,
 * builds the level list in code with only level 1 unlocked, then overlays the unlock and pass
 * flags from the record named "LevelRecord". Every method that changes a flag writes the whole
 * record back through Flush. The record uses two bytes per level: unlock at byte 2i and pass at
 * byte 2i+1.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {

	/// <summary>
	/// Assigned only in Start, so GetInstance returns null before that. A second LevelManager would
	/// replace the first.
	/// </summary>
	private static LevelManager _instance;
	
	/// <summary>
	/// Holds LevelVO entries in level order, so level n is at index n - 1. The methods taking a
	/// level number rely on this.
	/// </summary>
	private ArrayList levels;
	
	//+++++++++++record
	private const string RECORD_NAME = "LevelRecord";
	private const int RECORD_NUM = 90;
	/// <summary>
	/// Flush and ParseRecord use bytes 2i and 2i+1 for every level, so this must be at least twice
	/// the level count. With 45 levels it is exactly 90, and a stored record of any other length is
	/// rejected.
	/// </summary>
	private const int RECORD_LEN = 90;
	private const bool LEVEL_DEBUG = false;

	// Use this for initialization
	void Start () {
		// The instance is published before the list exists, so nothing may call into it until
		// Start has returned.
		_instance = this;
		
		this.levels = new ArrayList ();
		this.Init ();
	}
	
	/// <summary>
	/// Builds every level as locked and unpassed, except level 1, which starts unlocked. AttackGap
	/// falls as levels rise: 10000 for levels 1–5, down by 1000 every five levels to 3000 for
	/// 36–40, then 2000, 1500 and 1000 for the last five.
	/// </summary>
	private void InitDefault(){
		LevelVO vo = new LevelVO ();
		vo.Level = 1;
		vo.Name = "Level 1";
		vo.Description = "Level description";
		vo.Image = "level1";
		vo.Unlock = (true);
		vo.Pass = (false);
		vo.AttackGap = 10000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 2;
		vo.Name = "Level 2";
		vo.Description = "Leve2 description";
		vo.Image = "level2";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 10000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 3;
		vo.Name = "Level 3";
		vo.Description = "Leve3 description";
		vo.Image = "level3";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 10000;
		this.levels.Add (vo);
		
		vo = new LevelVO ();
		vo.Level = 4;
		vo.Name = "Level 4";
		vo.Description = "Leve4 description";
		vo.Image = "level4";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 10000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 5;
		vo.Name = "Level 5";
		vo.Description = "Leve5 description";
		vo.Image = "level5";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 10000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 6;
		vo.Name = "Level 6";
		vo.Description = "Leve6 description";
		vo.Image = "level6";
		vo.Unlock = (false);
		vo.Pass = (false);
		// First level with a smaller gap: 9000 from level 6 to 10.
		vo.AttackGap = 9000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 7;
		vo.Name = "Level 7";
		vo.Description = "Leve7 description";
		vo.Image = "level7";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 9000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 8;
		vo.Name = "Level 8";
		vo.Description = "Leve8 description";
		vo.Image = "level8";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 9000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 9;
		vo.Name = "Level 9";
		vo.Description = "Leve9 description";
		vo.Image = "level9";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 9000;
		this.levels.Add (vo);
		
		vo = new LevelVO ();
		vo.Level = 10;
		vo.Name = "Level 10";
		vo.Description = "Leve10 description";
		vo.Image = "level10";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 9000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 11;
		vo.Name = "Level 11";
		vo.Description = "Leve 11 description";
		vo.Image = "level11";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 8000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 12;
		vo.Name = "Level 12";
		vo.Description = "Leve 12 description";
		vo.Image = "level12";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 8000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 13;
		vo.Name = "Level 13";
		vo.Description = "Leve 13 description";
		vo.Image = "level13";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 8000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 14;
		vo.Name = "Level 14";
		vo.Description = "Leve 14 description";
		vo.Image = "level14";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 8000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 15;
		vo.Name = "Level 15";
		vo.Description = "Leve 15 description";
		vo.Image = "level15";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 8000;
		this.levels.Add (vo);
		
		vo = new LevelVO ();
		vo.Level = 16;
		vo.Name = "Level 16";
		vo.Description = "Leve 16 description";
		vo.Image = "level16";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 7000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 17;
		vo.Name = "Level 17";
		vo.Description = "Leve 17 description";
		vo.Image = "level17";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 7000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 18;
		vo.Name = "Level 18";
		vo.Description = "Leve 18 description";
		vo.Image = "level18";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 7000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 19;
		vo.Name = "Level 19";
		vo.Description = "Leve 19 description";
		vo.Image = "level19";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 7000;
		this.levels.Add (vo);
		
		vo = new LevelVO ();
		vo.Level = 20;
		vo.Name = "Level 20";
		vo.Description = "Leve 20 description";
		vo.Image = "level20";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 7000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 21;
		vo.Name = "Level 21";
		vo.Description = "Leve 21 description";
		vo.Image = "level21";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 6000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 22;
		vo.Name = "Level 22";
		vo.Description = "Leve 22 description";
		vo.Image = "level22";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 6000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 23;
		vo.Name = "Level 23";
		vo.Description = "Leve 23 description";
		vo.Image = "level23";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 6000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 24;
		vo.Name = "Level 24";
		vo.Description = "Leve 24 description";
		vo.Image = "level24";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 6000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 25;
		vo.Name = "Level 25";
		vo.Description = "Leve 25 description";
		vo.Image = "level25";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 6000;
		this.levels.Add (vo);
		
		vo = new LevelVO ();
		vo.Level = 26;
		vo.Name = "Level 26";
		vo.Description = "Leve 26 description";
		vo.Image = "level26";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 5000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 27;
		vo.Name = "Level 27";
		vo.Description = "Leve 27 description";
		vo.Image = "level27";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 5000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 28;
		vo.Name = "Level 28";
		vo.Description = "Leve 28 description";
		vo.Image = "level28";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 5000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 29;
		vo.Name = "Level 29";
		vo.Description = "Leve 29 description";
		vo.Image = "level29";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 5000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 30;
		vo.Name = "Level 30";
		vo.Description = "Leve 30 description";
		vo.Image = "level30";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 5000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 31;
		vo.Name = "Level 31";
		vo.Description = "Leve 31 description";
		vo.Image = "level31";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 4000;
		this.levels.Add (vo);
		
		vo = new LevelVO ();
		vo.Level = 32;
		vo.Name = "Level 32";
		vo.Description = "Leve 32 description";
		vo.Image = "level32";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 4000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 33;
		vo.Name = "Level 33";
		vo.Description = "Leve 33 description";
		vo.Image = "level33";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 4000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 34;
		vo.Name = "Level 34";
		vo.Description = "Leve 34 description";
		vo.Image = "level34";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 4000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 35;
		vo.Name = "Level 35";
		vo.Description = "Leve 35 description";
		vo.Image = "level35";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 4000;
		this.levels.Add (vo);
		
		vo = new LevelVO ();
		vo.Level = 36;
		vo.Name = "Level 36";
		vo.Description = "Leve 36 description";
		vo.Image = "level36";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 3000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 37;
		vo.Name = "Level 37";
		vo.Description = "Leve 37 description";
		vo.Image = "level37";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 3000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 38;
		vo.Name = "Level 38";
		vo.Description = "Leve 38 description";
		vo.Image = "level38";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 3000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 39;
		vo.Name = "Level 39";
		vo.Description = "Leve 39 description";
		vo.Image = "level39";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 3000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 40;
		vo.Name = "Level 40";
		vo.Description = "Leve 40 description";
		vo.Image = "level40";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 3000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 41;
		vo.Name = "Level 41";
		vo.Description = "Leve 41 description";
		vo.Image = "level41";
		vo.Unlock = (false);
		vo.Pass = (false);
		// Levels 41 to 43 use 2000. After that, each of the last two levels drops further.
		vo.AttackGap = 2000;
		this.levels.Add (vo);
		
		vo = new LevelVO ();
		vo.Level = 42;
		vo.Name = "Level 42";
		vo.Description = "Leve 42 description";
		vo.Image = "level42";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 2000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 43;
		vo.Name = "Level 43";
		vo.Description = "Leve 43 description";
		vo.Image = "level43";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 2000;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 44;
		vo.Name = "Level 44";
		vo.Description = "Leve 44 description";
		vo.Image = "level44";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 1500;
		this.levels.Add (vo);

		vo = new LevelVO ();
		vo.Level = 45;
		vo.Name = "Level 45";
		vo.Description = "Leve 45 description";
		vo.Image = "level45";
		vo.Unlock = (false);
		vo.Pass = (false);
		vo.AttackGap = 1000;
		this.levels.Add (vo);

	}
	
	/// <summary>
	/// Defaults must exist first, because ParseRecord walks this.levels and only overwrites the
	/// flags on existing entries.
	/// </summary>
	private void Init()
	{
		InitDefault ();
		
		//++++++++++record
		ParseRecord (DataManager.loadRecord(RECORD_NAME));

	}

	/// <summary>
	/// A record of the wrong length, including an empty one, is replaced with the defaults through
	/// Flush. Afterwards only level 1 is unlocked and saved.
	/// </summary>
	private void ParseRecord(byte[] data){


		if (data.Length == 0 || data.Length != RECORD_LEN) {
			Debug.Log ("Level parse record failed.");
			this.Flush();
			return;
		}


		Debug.Log ("Level parse record succeed.");

		// Example: a record starting 1, 1, 1, 0 makes level 1 unlocked and passed, and level 2
		// unlocked but not passed.
		for(int i=0;i < this.levels.Count; i++){
			LevelVO vo = this.levels[i] as LevelVO;
			// BitConverter.ToBoolean treats any nonzero byte as true.
			vo.Unlock = System.BitConverter.ToBoolean(data,i*2);
			vo.Pass = System.BitConverter.ToBoolean(data,i*2 + 1);
		}

	}

	public void Flush(){

		// A new array is all zeros, so any byte past twice the level count stays false.
		byte[] data = new byte[RECORD_LEN];
		
		int i = 0;
		for(i=0;i < this.levels.Count; i++){
			LevelVO vo = this.levels[i] as LevelVO;
			// GetBytes of a bool yields one byte, 1 for true and 0 for false. ParseRecord reads it
			// back from the same offset.
			BufferTool.CopyMemory(data,i*2,System.BitConverter.GetBytes(vo.Unlock),0,1);
			BufferTool.CopyMemory(data,i*2 + 1,System.BitConverter.GetBytes(vo.Pass),0,1);
		}
		
		// Saved under the same name that Init loads, so the next Start restores these flags.
		DataManager.saveRecord (RECORD_NAME,data);
		
	}

	public static LevelManager GetInstance(){
		return _instance;
	}
	
	/// <summary>
	/// Returns the live list, so callers see and can change the same LevelVO objects. Changes made
	/// that way are not saved until Flush runs.
	/// </summary>
	public ArrayList GetLevels(){
		return this.levels;
	}
	
	/// <summary>
	/// Takes a zero-based list index, unlike the methods below, which take level numbers from 1.
	/// Out-of-range input returns null.
	/// </summary>
	public LevelVO GetLevel(int index) {

		if (index < 0 || index > (this.levels.Count - 1)) {

			return null;
		}
		return this.levels [index] as LevelVO;
	}
	
	public int GetTotalLevels() {
		return this.levels.Count;
	}
	
	/// <summary>
	/// l is a level number starting at 1. Out-of-range levels and levels already passed return
	/// early, so the record is written only when the flag actually changes. Passing does not unlock
	/// the next level.
	/// </summary>
	public void PassLevel(int l) {

		Debug.Log ("pass level =" + l);
		LevelVO vo;
		
		int index = l - 1;
		
		if (index < 0 || index >= this.levels.Count) {
			return;
		}
		
		if ((this.levels [index] as LevelVO).Pass) {
			return;
		}
		
		(this.levels [index] as LevelVO).Pass = true;
		
		//+++++++record
		Debug.Log ("pass level Flush"+l);
		this.Flush ();
		
	}

	/// <summary>
	/// Same rules as PassLevel, applied to the unlock flag: level numbers start at 1, and nothing
	/// is written if the level is out of range or already unlocked.
	/// </summary>
	public void UnlockLevel(int l) {
		
		Debug.Log ("unlock level =" + l);
		LevelVO vo;

		int index = l - 1;
		
		if (index < 0 || index >= this.levels.Count) {
			return;
		}
		
		if ((this.levels [index] as LevelVO).Unlock) {
			return;
		}
		
		(this.levels [index] as LevelVO).Unlock = true;
		
		//+++++++record
		Debug.Log ("unlock level Flush"+l);
		this.Flush ();
		
	}

	/// <summary>
	/// Unlocks the first locked level in list order, regardless of which level was just played. For
	/// example, with levels 1–3 unlocked, the loop stops at index 3 and unlocks level 4.
	/// </summary>
	public void UnlockNextLevel() {

		LevelVO vo;
		
		int i = 0;
		for (i = 0; i < this.levels.Count; i++) 
		{
			vo = this.levels [i] as LevelVO;
			if (!vo.Unlock) 
			{
				break;
			}
		}
		
		// i reaches the count only when every level is already unlocked. In that case nothing
		// changes and nothing is written.
		if (i == this.levels.Count) 
		{
			return;	
		}
		
		(this.levels [i] as LevelVO).Unlock = true;

		Flush ();
		
	}

	/// <summary>
	/// Takes a level number starting at 1 and returns -1 when that level does not exist.
	/// </summary>
	public int GetAttackGap(int level) {
		
		int index = level - 1;
		
		if (index < 0 || index >= this.levels.Count) {
			return  -1;
		}

		return (this.levels [index] as LevelVO).AttackGap;
	}
}
