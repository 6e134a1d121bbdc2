/*
 * Plays the button click sound when clicked.
 */
using UnityEngine;

public class JMPurchaseBuyButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
	}

	public JMPurchaseWindow purchaseWindow;
}
