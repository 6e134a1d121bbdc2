/*
 * Shows one waiting popup at a time from a prefab, records which event it waits for, and removes
 * it once the given number of seconds has passed. Other scripts reach it through the static
 * instance set in Start.
 */
using UnityEngine;
using System;

public class WaitingWindow : MonoBehaviour
{
	public GameObject waitingWindowPrefab;
	
	public const int WAITING_REQUEST_PRODUCT = 1;
	public const int WAITING_BUY_PRODUCT = 2;
	
	private static WaitingWindow _instance;
	private GameObject _window;
	/// <summary>
	/// -1 means no event, and the IsWaiting checks compare this field against the WAITING_
	/// constants.
	/// </summary>
	private int _waitEvent;
	private int _timeout;
	private DateTime _startTime;
	
	// Use this for initialization
	void Start ()
	{
		_instance = this;
		
		_waitEvent = -1;
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// The timeout is in seconds. Before any display the start time has its default value, so
		// this check passes, but no window exists yet.
		if (DateTime.Now.Subtract (_startTime).TotalSeconds > _timeout) {
			if (_window) {
				Destroy (_window);
				_window = null;
				_waitEvent = -1;
			}
		}
	}	
	
	public static WaitingWindow GetInstance()
	{
		return _instance;
	}
	
	public void DisplayWaitingWindow(string message, int waitEvent, int timeout)
	{	
		// The old popup is destroyed so that only one is shown; its wait event and timer are
		// overwritten below.
		if (_window) {
			Destroy(_window);
		}
		
		_window = (GameObject)Instantiate (waitingWindowPrefab);
		UILabel label = _window.transform.Find ("WaitingLabel").GetComponent(typeof(UILabel)) as UILabel;
		label.text = message;
		
		_waitEvent = waitEvent;
		_timeout = timeout;
		_startTime = DateTime.Now;
	}
	
	/// <summary>
	/// Unlike the timeout, hiding leaves _waitEvent set, so the IsWaiting checks keep reporting the
	/// last event.
	/// </summary>
	public void HideWaitingWindow()
	{
		if (_window) {
			Destroy(_window);
			_window = null;
		}
	}
	
	public bool IsWaitingRequestProductInfo()
	{
		return (_waitEvent == WAITING_REQUEST_PRODUCT);
	}
	
	public bool IsWaitingBuy()
	{
		return (_waitEvent == WAITING_BUY_PRODUCT);
	}
}
