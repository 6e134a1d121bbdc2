/*
 * On click, plays the button sound and closes the bonus flash window.
 */
using UnityEngine;

public class JMBonusFlashCloseButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseBonusFlashWindow();
	}
}
