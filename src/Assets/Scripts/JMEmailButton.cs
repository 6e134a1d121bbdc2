/*
 * On click, closes the settings window and opens the email window in its place.
 */
using UnityEngine;

public class JMEmailButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseSettingWindow();
		MessageWindow.GetInstance().ShowEmailWindow();
	}
}
