/*
 * Drives a countdown display from elapsed milliseconds and a total in seconds. UpdateTime sets the
 * slider and the minutes:seconds label, while UpdateTimeEx sets only the slider.
 */
using UnityEngine;

public class GameClock : MonoBehaviour {

	private static GameClock _instance;

	private UIFilledSprite _fillSprite;

	private UISlider _slider;

	private UILabel _timeLabel;

	private int _lastSecond;

	// Use this for initialization
	void Start () {
		_instance = this;

		_timeLabel = transform.Find("Label").GetComponent(typeof(UILabel)) as UILabel;

		_timeLabel.text = "0";

		_slider = GetComponent(typeof(UISlider)) as UISlider;

		_lastSecond = 60;
	}

	// Update is called once per frame
	void Update () {
	
	}

	public static GameClock GetInstance()
	{
		return _instance;
	}

	public void UpdateTime(double mSecs, int totalTime)
	{
		_slider.sliderValue = 1.0f - ((float)mSecs / ((float)totalTime * 1000.0f));

		// Example: 15000 ms of 60 s gives a slider value of 0.75 and 60 - 15 = 45, shown as 0:45;
		// seconds are not zero-padded, so 65 shows as 1:5.
		int remainderSeconds = (int)((float)totalTime - Mathf.Floor((float)(mSecs / 1000.0)));
		_timeLabel.text = (remainderSeconds / 60) + ":" + (remainderSeconds % 60);
	}

	public void UpdateTimeEx(double mSecs, int totalTime)
	{
		_slider.sliderValue = 1.0f - ((float)mSecs / ((float)totalTime * 1000.0f));
	}
}
