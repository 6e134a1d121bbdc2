/*
 * Keeps at most one pause window instance, created from pauseWindowPrefab.
 */
using UnityEngine;

public class PauseWindow : MonoBehaviour {
	
	/// <summary>
	/// This is assigned in Start, so GetInstance returns null until this component's Start has run.
	/// </summary>
	private static PauseWindow _instance;
		
	// Use this for initialization
	void Start () {
		_instance = this;
	}
	
	public static PauseWindow GetInstance()
	{
		return _instance;
	}
	
	
	public GameObject pauseWindowPrefab = null;
	private GameObject _currentWindow = null;
	
	public void Show()
	{
		// Any existing window is destroyed first, so repeated Show calls never stack windows.
		if(_currentWindow != null)
		{
			Destroy(_currentWindow);
			_currentWindow = null;
		}
		
		_currentWindow = Instantiate(pauseWindowPrefab) as GameObject;
		
	}
	
	public void Hide()
	{
		if(_currentWindow != null)
		{
			Destroy(_currentWindow);
			_currentWindow = null;
		}		
	}
	
}
