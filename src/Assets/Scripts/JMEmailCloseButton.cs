/*
 * On click, plays the button sound and closes the email window.
 */
using UnityEngine;

public class JMEmailCloseButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseEmailWindow();
	}
}
