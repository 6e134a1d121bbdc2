/*
 * Lets the player refill all missing lives with coins, and greys out and disables the button while
 * lives are already full.
 */
using UnityEngine;

public class BuyLifeByCoinsButton : MonoBehaviour
{
	private UISprite _sprite;

    public UILabel _priceLabel;
    private int _price;

    private bool _enabled = true;
	
	// Use this for initialization
	void Start ()
	{
		_sprite = GetComponent(typeof (UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (LifeManager.GetInstance().LifeFull)
		{
			_enabled = false;
            _sprite.color = new Color(0.4f, 0.4f, 0.4f);

            if (_priceLabel != null)
            {
                _priceLabel.text = "0";
            }
		}
		else
		{
            _enabled = true;
			_sprite.color = new Color(1f, 1f, 1f);

            // The price is 50 coins per missing life, recomputed every frame; for example, 5 max
            // lives with 2 current costs 150.
            _price = (LifeManager.GetInstance().MaxLives - LifeManager.GetInstance().CurrentLives) * 50;

            if (_priceLabel != null)
            {
                _priceLabel.text = ((LifeManager.GetInstance().MaxLives - LifeManager.GetInstance().CurrentLives) * 50).ToString();
            }
			//enable
		}
	}

	void OnClick()
	{
        // _price is refreshed only while lives are missing. This check keeps a stale price from
        // being charged once lives are full.
        if (!_enabled)
        {
            return;
        }

        MusicManager.GetInstance().PlayButtonClickSound();

        // With too few Corns, the diamond purchase window opens instead. Otherwise the coins are
        // spent before the lives are filled.
        if (UserManager.GetInstance().Corns < _price)
        {
            MessageWindow.GetInstance().PurchaseDiamonds();
        }
        else
        {
            UserManager.GetInstance().UseCorns(_price);
            LifeManager.GetInstance().AddLifeToFull();
            //add life
        }
	}
}
