using UnityEngine;

/// <summary>
/// class for splash window.
/// </summary>
public class SplashView : MonoBehaviour {
	private static SplashView _instance;
	private GameObject facebookLoginButton;
	/// <summary>
	/// Returns the instance.
	/// </summary>
	public static SplashView GetInstance()
	{
		return _instance;
	}
	
	void Start()
	{
		// Set in Start, so GetInstance returns null until this object has started.
		_instance = this;
	}

	void Update () {
	}
}
