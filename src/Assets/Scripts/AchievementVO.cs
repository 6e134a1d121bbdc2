using UnityEngine;

/// <summary>
/// 方炒数据俐
/// </summary>
public class AchievementVO
{
	/// <summary>
	/// Of these fields, only Finish is stored in the record. The rest come from InitDefault on
	/// every load.
	/// </summary>
	private int _id;
	private string _name;
	private string _detail;
	private bool _finish;
	private string _image;
	
	/// <summary>
	/// 秒宙数据魄函炔
	/// </summary>
	public int Id
	{
		get { return this._id; }
		set { this._id = value; }
	}
	
	/// <summary>
	/// 秒宙数据皿和魄函炔
	/// </summary>
	public string Name
	{
		get { return this._name; }
		set { this._name = value; }
	}
	
	/// <summary>
	/// 秒宙数据掸佣魄函炔
	/// </summary>
	public string Detail
	{
		get { return this._detail; }
		set { this._detail = value; }
	}
	
	/// <summary>
	/// 秒宙数据方涛啃魄函炔
	/// </summary>
	public bool Finish
	{
		get { return this._finish; }
		set { this._finish = value; }
	}
	
	/// <summary>
	/// 秒宙数据俐魄函炔
	/// </summary>
	public string Image
	{
		get { return this._image; }
		set { this._image = value; }
	}
}
