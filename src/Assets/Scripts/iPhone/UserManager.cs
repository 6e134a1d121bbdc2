/*
 * Keeps the player's profile and currencies in a lazily created singleton. It loads a fixed
 * 29-byte record through DataManager on first use and writes the whole record back after each
 * change except NotifiedForReview. Corn and diamond changes also call
 * DataServerManager.UploadUserData. The ad-disabled flag is kept separately in PlayerPrefs, not in
 * the record.
 */
using UnityEngine;
using System.Text;

public class UserManager 
{
	static UserManager _instance;

	const string RECORD_NAME = "UserRecord";
	/// <summary>
	/// Layout: 10 name bytes, then four 4-byte ints at offsets 10, 14, 18 and 22 (high score,
	/// stage, corns, diamonds), then three 1-byte bools at 26, 27 and 28, giving 29 bytes.
	/// </summary>
	const int RECORD_LEN = 29;
	const int NAME_LEN = 10;

	public int CONTINUE_COST_CORNS = 500;
	public int CHUI_COST_CORNS = 300;
	public int HINT_COST_CORNS = 50;
	public int REFRESH_COST_CORNS = 50;
	public int TIMEPLUS_COST_CORNS = 100;

	int _highScore; //最高历史纪录
	string _name; //玩家名字
	int _stage; //当前游戏关卡数
	int _corns; //当前玉米数量
	int _diamonds; //当前钻石数量
	bool _plus2Min; 
	bool _plus5Min;
	bool _notifiedForReview;

	string _lastPlayDate;

	/// <summary>
	/// Private, so instances come only from GetInstance, and building one reads the saved record at
	/// once.
	/// </summary>
	UserManager()
	{
		Init();
	}

	const string AD_DISABLE_RECORD = "AdDisableRecord";
	public bool AdDisabled
	{
		get
		{
			int v = PlayerPrefs.GetInt(AD_DISABLE_RECORD, 0);
			return v == 1;
		}
		set
		{
			PlayerPrefs.SetInt(AD_DISABLE_RECORD, (value ? 1 : 0));
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Static shortcut that writes the same PlayerPrefs key as the AdDisabled setter, with value 1.
	/// </summary>
	public static void DisalbeAd()
	{
		PlayerPrefs.SetInt(AD_DISABLE_RECORD, 1);
		PlayerPrefs.Save();
	}
	
	public static UserManager GetInstance()
	{
		// Created on first call, which is when the saved record is loaded from disk.
		if (_instance == null)
		{
			_instance = new UserManager();
		}
		return _instance;
	}

	//初始化为游戏默认值
	void InitDefault()
	{
		_highScore = 0;
		_name = "HIGH SCORE";
		_stage = 1;
		_corns = 200;
		_diamonds = 30;
		_plus2Min = false;
		_plus5Min = false;
		_notifiedForReview = false;
	}
	//初始化玩家数据，如果磁盘里不存在则生成存档文件
	void Init()
	{
		ParseRecord(DataManager.loadRecord(RECORD_NAME));
	}

	//解析存档数据，初始化到各个相应的变量中
	void ParseRecord(byte[] data)
	{
		// Any record that is not exactly 29 bytes, an empty one included, is replaced by defaults.
		// Flush writes them out immediately, so the next launch finds a record of the right size.
		if (data.Length == 0 || data.Length != RECORD_LEN)
		{
			Debug.Log("User data parse record failed.");
			InitDefault();
			Flush();
			return;
		}

		Debug.Log("User data parse record succeed.");

		_name = Encoding.Default.GetString(data, 0, NAME_LEN);

		// BitConverter reads in the machine's byte order, matching the GetBytes calls in Flush.
		_highScore = System.BitConverter.ToInt32(data, NAME_LEN);
		_stage = System.BitConverter.ToInt32(data, NAME_LEN+4);
		_corns = System.BitConverter.ToInt32(data, NAME_LEN+8);
		_diamonds = System.BitConverter.ToInt32(data, NAME_LEN + 12);
		_plus2Min = System.BitConverter.ToBoolean(data, NAME_LEN + 16);
		_plus5Min = System.BitConverter.ToBoolean(data, NAME_LEN + 17);
		_notifiedForReview = System.BitConverter.ToBoolean(data, NAME_LEN + 18);
	}

	//刷新数据到磁盘
	public void Flush()
	{
		// The new array starts zeroed, so a name shorter than 10 bytes is padded with zero bytes
		// and a longer one is cut at 10.
		byte[] b = new byte[RECORD_LEN];

		//转换各个存档变量为数据流
		byte[] nameBytes = Encoding.Default.GetBytes(_name);
		BufferTool.CopyMemory(b, 0, nameBytes, 0, Mathf.Min(nameBytes.Length, NAME_LEN));

		BufferTool.CopyMemory(b, NAME_LEN, System.BitConverter.GetBytes(_highScore), 0, 4);

		BufferTool.CopyMemory(b, NAME_LEN + 4, System.BitConverter.GetBytes(_stage), 0, 4);

		BufferTool.CopyMemory(b, NAME_LEN + 8, System.BitConverter.GetBytes(_corns), 0, 4);
		BufferTool.CopyMemory(b, NAME_LEN + 12, System.BitConverter.GetBytes(_diamonds), 0, 4);
		BufferTool.CopyMemory(b, NAME_LEN + 16, System.BitConverter.GetBytes(_plus2Min), 0, 1);
		BufferTool.CopyMemory(b, NAME_LEN + 17, System.BitConverter.GetBytes(_plus5Min), 0, 1);
		BufferTool.CopyMemory(b, NAME_LEN + 18, System.BitConverter.GetBytes(_notifiedForReview), 0, 1);

		//存盘
		DataManager.saveRecord(RECORD_NAME, b);
	}

	public void SetUserName(string name)
	{
		// An empty name falls back to the default label, and a name over 10 characters is cut to
		// its first 10.
		if (name.Equals(string.Empty))
		{
			_name = "HIGH SCORE";
		}
		else if (name.Length > NAME_LEN)
		{
			_name = name.Substring(0, NAME_LEN);
		}
		else
		{
			_name = name;
		}
		Flush();
	}

	public string GetUserName()
	{
		if (_name == null)
			{return "HIGH SCORE";}
		if (_name.Equals(string.Empty))
			{return "HIGH SCORE";}
		if (_name.Length <= 0)
			{return "HIGH SCORE";}

		return _name;
	}

	//初始化玉米和钻石数量
	public void ResetCoins()
	{
		_corns = 0;
		_diamonds = 0;
		Flush();

		GameEngine.GetInstance().ResetPurchaseRecords();//用户重置钻石时重置购买记录
		LifeManager.GetInstance().SetMaxLivesTo(5);//玩家重置钻石时，将体力桶内最大体力数
	}
	//设置新记录并刷新存档
	public void SetNewHighScore(int newHighScore)
	{
		_highScore = newHighScore;
		Flush();
	}

	//得到历史最佳记录
	public int GetHighScore()
	{
		return _highScore;
	}

	//得到当前关卡
	public int Stage {
		get { return _stage; }
		set { _stage = value; Flush();}
	}

	//增加玉米
	public void AddCorns(int v)
	{
		_corns += v;
		// Adding caps corns at 999999, while the Corns setter clamps to the range 0 to 99999.
		if(_corns>999999)
		{_corns = 999999;}

		Flush();

		//2017-08-17 玉米有变化后上传UserData
		DataServerManager.GetInstance().UploadUserData();
	}

	//消耗玉米
	public void UseCorns(int v)
	{
		_corns -= v;
		if(_corns<0)
		{_corns = 0;}

		Flush();

		//2017-08-17 玉米有变化后上传UserData
		DataServerManager.GetInstance().UploadUserData();
	}

	public int Corns
	{
		get {
			return _corns;
		}
		set {
			_corns = value;
			if (_corns < 0) _corns = 0;
			if (_corns > 99999) _corns = 99999;
			Flush();
			DataServerManager.GetInstance().UploadUserData();
		}
	}
	//增加钻石
	public void AddDiamonds(int v)
	{
		_diamonds += v;
		if (_diamonds > 99999) _diamonds = 99999;
		Flush();

		//2017-08-17 钻石有变化后上传UserData
		DataServerManager.GetInstance().UploadUserData();
	}
	//消耗钻石
	public void UseDiamonds(int v)
	{
		_diamonds -= v;
		if (_diamonds < 0) _diamonds = 0;
		Flush();

		//2017-08-17 钻石有变化后上传UserData
		DataServerManager.GetInstance().UploadUserData();
	}

	public int Diamonds
	{
		get {
			return _diamonds;
		}
		set {
			_diamonds = value;
			if (_diamonds < 0) _diamonds = 0;
			if (_diamonds > 99999) _diamonds = 99999;
			Flush();
			DataServerManager.GetInstance().UploadUserData();
		}
	}

	public bool Plus2Min
	{
		get { return _plus2Min; }
		set { _plus2Min = value; Flush(); }
	}

	public bool Plus5Min
	{
		get { return _plus5Min; }
		set { _plus5Min = value; Flush(); }
	}

	public bool NotifiedForReview
	{
		get { return _notifiedForReview; }
		// Unlike the other setters this does not call Flush, so the new value reaches disk only
		// when a later change flushes the record.
		set { _notifiedForReview = value; }
	}
}
