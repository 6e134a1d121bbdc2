/*
 * Plays the button click sound when this buy button is clicked.
 */
using UnityEngine;

public class JMPurchaseCBuyButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
	}

	public JMPurchaseCoinsWindow purchaseWindow;
}
