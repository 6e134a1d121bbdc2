/*
 * Starts the limited offer purchase. While an earlier purchase is still in progress, it only shows
 * a wait warning.
 */
using UnityEngine;

public class JMPurchaseLimitOfferButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		if (IAPConnection.GetInstance().Purchasing)
		{
			MessageWindow.GetInstance().ShowWarning("Processing the last purchase request. Please wait.");
			return;
		}
		IAPConnection.GetInstance().BuyLimitPackage();
	}
}
