/*
 * On click, plays the button sound and closes the buy booster window.
 */
using UnityEngine;

public class JMBuyBoosterCloseButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseBuyBoosterWindow();
	}
}
