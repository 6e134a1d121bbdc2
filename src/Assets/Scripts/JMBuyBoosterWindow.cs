/*
 * Fills a buy window for one booster and carries out the purchase. SetBoosterIndex has to run
 * before Start, because Start reads bIndex once to set the text, icon and price. A click checks
 * the balance. Boosters 1 and 3 cost 8 and 12 diamonds; booster 2 costs 600 coins and adds three
 * through the bottom banner. With too little balance, the matching store opens instead. Success
 * closes the window, charges the price and marks the booster enabled on the booster panel.
 */
using UnityEngine;

public class JMBuyBoosterWindow : MonoBehaviour
{
	private void Start()
	{
		switch (this.bIndex)
		{
		case 1:
			this._descLabel.text = "Add extra 5 moves for the current stage.";
			this._boosterIconSprite.spriteName = "BoosterItem1";
			this._amountLabel.alpha = 0f;
			// Displayed prices are text only. NotifyBuyButtonClicked checks and charges its own
			// amounts, so change both together.
			this._priceLabel.text = "8";
			this._priceIcon.spriteName = "PopWindowCash";
			break;
		case 2:
			this._descLabel.text = "Buy 3 Spoon for 600 coins.";
			this._boosterIconSprite.spriteName = "BoosterItem2";
			this._amountLabel.alpha = 1f;
			this._amountLabel.text = "+3";
			this._priceLabel.text = "600";
			this._priceIcon.spriteName = "PopWindowCoins";
			break;
		case 3:
			this._descLabel.text = "Twice the output when matching yummy items.";
			this._boosterIconSprite.spriteName = "BoosterItem3";
			this._amountLabel.alpha = 0f;
			this._priceLabel.text = "12";
			this._priceIcon.spriteName = "PopWindowCash";
			break;
		case 4:
			this._descLabel.text = "Reserved";
			this._boosterIconSprite.spriteName = "propsBoost2";
			this._amountLabel.alpha = 0f;
			this._priceLabel.text = "15";
			this._priceIcon.spriteName = "PopWindowCoins";
			break;
		}
	}

	public void SetBoosterIndex(int b)
	{
		this.bIndex = b;
	}

	public void NotifyBuyButtonClicked()
	{
		switch (this.bIndex)
		{
		case 1:
			if (UserManager.GetInstance().Diamonds < 8)
			{
				MessageWindow.GetInstance().PurchaseDiamonds();
			}
			else
			{
				MessageWindow.GetInstance().CloseBuyBoosterWindow();
				UserManager.GetInstance().UseDiamonds(8);
				JMBoosterPanel.GetInstance().SetBoostEnable(1);
			}
			break;
		case 2:
			if (UserManager.GetInstance().Corns < 600)
			{
				MessageWindow.GetInstance().PurchaseCoins();
			}
			else
			{
				MessageWindow.GetInstance().CloseBuyBoosterWindow();
				// The three items are added before the coins are taken.
				GameBottomBannerView.GetInstance().AddBoostByNumberEx(1, 3);
				UserManager.GetInstance().UseCorns(600);
				JMBoosterPanel.GetInstance().SetBoostEnable(2);
			}
			break;
		case 3:
			if (UserManager.GetInstance().Diamonds < 12)
			{
				MessageWindow.GetInstance().PurchaseDiamonds();
			}
			else
			{
				MessageWindow.GetInstance().CloseBuyBoosterWindow();
				UserManager.GetInstance().UseDiamonds(12);
				JMBoosterPanel.GetInstance().SetBoostEnable(3);
			}
			break;
		// Booster 4 does nothing when bought.
		case 4:
			break;
		}
	}

	/// <summary>
	/// Defaults to 1, so the window shows booster 1 when no index is set before Start.
	/// </summary>
	private int bIndex = 1;

	public UILabel _descLabel;

	public UISprite _boosterIconSprite;

	public UILabel _amountLabel;

	public UILabel _priceLabel;

	public UISprite _priceIcon;
}
