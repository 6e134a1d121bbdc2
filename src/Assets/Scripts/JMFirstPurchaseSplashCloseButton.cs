/*
 * On click, closes both the first purchase splash window and the Christmas purchase splash window.
 */
using UnityEngine;

public class JMFirstPurchaseSplashCloseButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseFirstPurchaseSplashWindow();
		MessageWindow.GetInstance().CloseChristmasPurchaseSplashWindow();
	}
}
