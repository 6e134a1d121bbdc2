/*
 * Starts a boss stage at a difficulty chosen by buttonIndex. Update recomputes the coin price
 * every frame from the stage. OnClick either starts for free at full boss life, or charges that
 * price and lowers the boss's starting life.
 */
using UnityEngine;

public class JMBossSelectorPlayButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		if (this.buttonIndex == 2)
		{
			// Adds 50 per ten stages, capped at 1200. Stage 57 gives 57/10 = 5, so 300 + 250 =
			// 550.
			int num = UserManager.GetInstance().Stage / 10;
			this.price = 300 + num * 50;
			if (this.price > 1200)
			{
				this.price = 1200;
			}
			this._priceLabel.text = this.price.ToString();
		}
		else if (this.buttonIndex == 3)
		{
			int num2 = UserManager.GetInstance().Stage / 10;
			// Adds 100 per ten stages, capped at 2000. Stage 57 gives 500 + 500 = 1000.
			this.price = 500 + num2 * 50 * 2;
			if (this.price > 2000)
			{
				this.price = 2000;
			}
			this._priceLabel.text = this.price.ToString();
		}
		else
		{
			this.price = 0;
		}
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		// Any buttonIndex other than 2 or 3 has price 0 and plays at full boss life.
		if (this.price <= 0)
		{
			MessageWindow.GetInstance().CloseBossSelectorWindow();
			StageManager.GetInstance().BossLifePercent = 1f;
			UIManager.GetInstance().ShowView(2);
			LifeManager.GetInstance().UseLife();
			return;
		}
		// With too few coins, the coin store opens and nothing is spent.
		if (UserManager.GetInstance().Corns < this.price)
		{
			MessageWindow.GetInstance().PurchaseCoins();
		}
		else
		{
			LifeManager.GetInstance().UseLife();
			MessageWindow.GetInstance().CloseBossSelectorWindow();
			UserManager.GetInstance().UseCorns(this.price);
			if (this.buttonIndex == 2)
			{
				StageManager.GetInstance().BossLifePercent = 0.85f;
			}
			else if (this.buttonIndex == 3)
			{
				StageManager.GetInstance().BossLifePercent = 0.7f;
			}
			UIManager.GetInstance().ShowView(2);
		}
	}

	public int buttonIndex = 1;

	public UILabel _priceLabel;

	private int price;

	public const int BOSS_2_BASE_PRICE = 300;

	public const int BOSS_3_BASE_PRICE = 500;

	public const int BOSS_PRICE_FACTOR = 50;
}
