/*
 * On click, plays the button sound and closes the daily bonus window.
 */
using UnityEngine;

public class JMDailyBonusCloseButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseDailyBonusWindow();
	}
}
