/*
 * Keeps a rolling queue of the last seven element types and matches its newest entries against
 * skill patterns. Start registers the singleton, and InitSkill must run before AddType or
 * AddTypeEx, since the queue is created there. AddTypeEx drops calls that come too soon and
 * reports whether any pattern fits.
 */
using UnityEngine;
using System.Collections;




public class SkillManager : MonoBehaviour {

	public GameObject skillEffectFirePrefab;
	public GameObject skillEffectWaterPrefab;
	public GameObject skillEffectWoodPrefab;
	public GameObject skillEffectStonePrefab;
	public GameObject skillEffectMetalPrefab;
	public GameObject skillEffectBlackPrefab;
	public GameObject skillEffectWhitePrefab;

	private const int QUEUE_SIZE = 7;

	private Queue _queue;
	private ArrayList _skills;

	private int[] _tempArray;


	private System.DateTime _lastAddTime;
	private const int MAGIC_TIME_NUMBER = 100;


	private static SkillManager _instance;

	private class Skill {

		private int _skillID;
		private int _typeCount;
		private int[] _skillTypes;

		private int[] _tempArray;

		

		/// <summary>
		/// Copies the first count values of arr into a seven-slot pattern. A count above 7, or an
		/// arr shorter than count, throws.
		/// </summary>
		public Skill(int skillID, int count, params int[] arr) {
			_skillID = skillID;
			_typeCount = count;
			_skillTypes = new int[QUEUE_SIZE];
			_tempArray = new int[QUEUE_SIZE];

			for (int i = 0; i < count; i++) {
				_skillTypes[i] = arr[i];
			}
		}
		/// <summary>
		/// Queue enumeration runs oldest first, so the copy is read backwards. The newest type is
		/// checked against pattern slot 0, the next newest against slot 1, and so on until count
		/// matches.
		/// </summary>
		public bool IsFit(Queue queue) {
			if (queue.Count < _typeCount) {
				return false;
			}

			int cursor = 0;
			int j = 0;
			foreach (int a in queue) {
				_tempArray[j++] = a;
			}

			for (j = queue.Count - 1; j >= 0; j--) {
				if (_tempArray[j] != _skillTypes[cursor]) {
					return false;
				}
				cursor++;
				if (cursor == _typeCount) {
					return true;
				}
			}
			
			return false;
		}

		public int GetSkillID() {
			return _skillID;
		}
	}

	void Start () {
		_instance = this;
		_tempArray = new int[QUEUE_SIZE];
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public static SkillManager GetInstance() {
		return _instance;
	}

	public void InitSkill() {
		if (_queue != null) {
			return;
		}

		_queue = new Queue();
		_skills = new ArrayList();

		// Each skill here fits when the two newest types are both the skill's number, e.g. types 3
		// then 3 fit skill 3.
		_skills.Add(new Skill(1, 2, 1, 1));
		_skills.Add(new Skill(2, 2, 2, 2));
		_skills.Add(new Skill(3, 2, 3, 3));
		_skills.Add(new Skill(4, 2, 4, 4));
		_skills.Add(new Skill(5, 2, 5, 5));
		_skills.Add(new Skill(6, 2, 6, 6));
		_skills.Add(new Skill(7, 2, 7, 7));
		
	}



	public bool AddTypeEx(int type) {
		System.DateTime now = System.DateTime.Now;
		// Calls within 100 ms of the last accepted call return false and leave the queue
		// unchanged. The first call passes, since _lastAddTime starts at DateTime.MinValue.
		if (now.Subtract(_lastAddTime).TotalMilliseconds < MAGIC_TIME_NUMBER) {
			return false;
		} else {
			_lastAddTime = now;
		}

		// Drops the oldest type first, so the queue never holds more than seven.
		if (_queue.Count >= QUEUE_SIZE) {
			_queue.Dequeue();
		}
		
		_queue.Enqueue(type);
		
		DisplayQueue();
		
		return CheckSkillsEx();
		
	}

	public void AddType(int type) {
		if (_queue.Count >= QUEUE_SIZE) {
			_queue.Dequeue();
		}
		
		_queue.Enqueue(type);
		
		DisplayQueue();
		
		CheckSkills();
	}
	
	public void DisplayQueue() {
		
	}
	
	
	public bool CheckSkillsEx() {
		foreach (Skill s in _skills) {
			if (s.IsFit(_queue)) {
				return true;
			}
		}
		return false;
	}


	public void CheckSkills() {
		foreach (Skill s in _skills) {
			if (s.IsFit(_queue)) {
				InvokeSkill(s.GetSkillID());
			}
		}
	}
	
	/// <summary>
	/// Counts how many of the newest entries share the newest type. For queue 3,5,5,5 it returns 3,
	/// and an empty queue gives 1.
	/// </summary>
	public int GetRepeatCount() {
		int count = 1;
		
		if (_queue.Count <= 0) {
			return count;
		}
		
		int cursor = 0;
		int j = 0;
		
		foreach (int a in _queue) {
			_tempArray[j++] = a;
		}
		
		int t = _tempArray[_queue.Count - 1];
		
		for (j = _queue.Count - 2; j >= 0; j--) {
			if (_tempArray[j] != t) {
				break;
			}
			count++;
		}
		
		return count;
	}
	
	public void InvokeSkill(int skillID) {
		GameObject obj = null;
		bool speciallySkillFlag = false;
		
	}




}
