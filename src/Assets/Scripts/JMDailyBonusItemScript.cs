/*
 * Shows one daily bonus slot and passes clicks, together with itself, to DailyBonusManager so the
 * manager can act on this item. The slot index is parsed from the GameObject's name. UpdateStatus
 * maps the manager's status for that index to a look: 0 is greyed out, 1 shows the claimed mark,
 * and 2 shows a Claim button with a hand.
 */
using UnityEngine;

public class JMDailyBonusItemScript : MonoBehaviour
{
	private void Start()
	{
		// Each child must exist under exactly these names, or Find returns null and the
		// GetComponent call throws.
		this._amountLabel = (UILabel)base.transform.Find("Amount-Label").GetComponent(typeof(UILabel));
		this._bgSprite = (UISprite)base.transform.Find("background").GetComponent(typeof(UISprite));
		this._dayLabel = (UILabel)base.transform.Find("day-Label").GetComponent(typeof(UILabel));
		this._buttonSprite = (UISprite)base.transform.Find("buttonBg").GetComponent(typeof(UISprite));
		this._iconSprite = (UISprite)base.transform.Find("icon").GetComponent(typeof(UISprite));
		this._buttonTextLabel = (UILabel)base.transform.Find("buttonText").GetComponent(typeof(UILabel));
		this._handSprite = (UISprite)base.transform.Find("hand").GetComponent(typeof(UISprite));
		this._claimSprite = (UISprite)base.transform.Find("claimed").GetComponent(typeof(UISprite));
		// The name must be four characters followed by a number; a four-character prefix followed
		// by 3 gives 3. A shorter name throws, and a non-numeric rest makes int.Parse throw.
		this.itemIndex = int.Parse(base.name.Substring(4));
		// Draws at once, so the slot matches its status from the first frame.
		this.UpdateStatus();
	}

	private void OnClick()
	{
		DailyBonusManager.GetInstance().NotifyBonusItemClicked(this.itemIndex, this);
	}

	public void UpdateStatus()
	{
		// Status values other than 0, 1 and 2 leave the item as it was.
		switch (DailyBonusManager.GetInstance().GetBonusItemStatus(this.itemIndex))
		{
		case 0:
			this._buttonSprite.gameObject.SetActive(false);
			this._buttonTextLabel.alpha = 0f;
			this._handSprite.alpha = 0f;
			this._claimSprite.alpha = 0f;
			// A grey tint at 70% brightness marks the slot as not yet available.
			this._bgSprite.color = new Color(0.7f, 0.7f, 0.7f, 1f);
			break;
		case 1:
			this._buttonSprite.gameObject.SetActive(false);
			this._buttonTextLabel.alpha = 0f;
			this._handSprite.alpha = 0f;
			this._claimSprite.alpha = 1f;
			this._bgSprite.color = new Color(1f, 1f, 1f, 1f);
			break;
		case 2:
			this._buttonSprite.gameObject.SetActive(true);
			this._buttonTextLabel.alpha = 1f;
			this._buttonTextLabel.text = "Claim";
			this._handSprite.alpha = 1f;
			this._claimSprite.alpha = 0f;
			this._bgSprite.color = new Color(1f, 1f, 1f, 1f);
			break;
		}
	}

	private int itemIndex = 1;

	private UILabel _amountLabel;

	private UISprite _bgSprite;

	private UILabel _dayLabel;

	private UISprite _buttonSprite;

	private UISprite _iconSprite;

	private UILabel _buttonTextLabel;

	private UISprite _handSprite;

	private UISprite _claimSprite;
}
