/*
 * On click, plays the button sound and opens the coin store.
 */
using UnityEngine;

public class JMPurchaseCoinsButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().PurchaseCoins();
	}
}
