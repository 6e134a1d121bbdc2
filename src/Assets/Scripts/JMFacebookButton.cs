/*
 * On click, plays the button sound and opens the settings window.
 */
using UnityEngine;

public class JMFacebookButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().ShowSettingWindow();
	}
}
