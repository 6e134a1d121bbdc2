/*
 * Holds one level value in a lazily created plain C# singleton that lasts the whole app session,
 * independent of scenes.
 */
using UnityEngine;

public class DalvovioRuntime  
{
	private static DalvovioRuntime _instance;
	private int _level;

	private DalvovioRuntime()
	{
	}

    public static DalvovioRuntime GetInstance()
	{
        if (_instance == null)
        {
            _instance = new DalvovioRuntime();
        }
        return _instance;
	}

    public int Level
    {
        get { return _level; }
        set { _level = value; }
    }
}
