/*
 * On click, plays the button sound and closes the diamond store.
 */
using UnityEngine;

public class JMPurchaseDiamondCloseButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().PurchaseDiamondsClose();
	}
}
