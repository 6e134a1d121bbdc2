/*
 * On click, plays the button sound and closes the coin store.
 */
using UnityEngine;

public class JMPurchaseCoinsCloseButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().PurchaseCoinsClose();
	}
}
