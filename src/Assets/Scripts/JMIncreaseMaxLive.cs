/*
 * Spends 100 diamonds to raise maximum lives by five. With fewer than 100 diamonds, it closes the
 * life window and opens the diamond store.
 */
using UnityEngine;

public class JMIncreaseMaxLive : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		if (UserManager.GetInstance().Diamonds < 100)
		{
			MessageWindow.GetInstance().PurchaseLifeClose();
			MessageWindow.GetInstance().PurchaseDiamonds();
			return;
		}
		UserManager.GetInstance().UseDiamonds(100);
		// The raise is relative to the current maximum, e.g. 5 becomes 10.
		LifeManager.GetInstance().ExpandMaxLivesTo(LifeManager.GetInstance().MaxLives + 5);
		MessageWindow.GetInstance().ShowWarning("Life expanded and refilled. Have fun!");
	}
}
