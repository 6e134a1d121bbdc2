/*
 * On click, plays the button sound and closes the Christmas purchase window.
 */
using UnityEngine;

public class JMChristmasPurchaseCloseButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseChristmasPurchaseWindow();
	}
}
