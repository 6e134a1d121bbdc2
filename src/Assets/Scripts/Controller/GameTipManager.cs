/*
 * Lazily created singleton whose GetRandomTip returns a trimmed LangManager string for a random id
 * from 60 to 88.
 */
using UnityEngine;

public class GameTipManager {

	private static GameTipManager _instance;

	private GameTipManager()
	{
	}

	public static GameTipManager GetInstance()
	{
		if(_instance == null)
		{
			_instance = new GameTipManager();
		}

		return _instance;
	}

	public string GetRandomTip()
	{
		int index = UnityEngine.Random.Range(60, 89);

		return LangManager.GetInstance().GetString(index).Trim();
	}
}
