/*
 * One item in a purchase list. Its index is parsed from the parent's name, and clicks pass that
 * index to the JMPurchaseWindow two levels up. Select and UnSelect tint the sprite only for items
 * 2 and above.
 */
using UnityEngine;

public class JMPurchaseCoinsItemScript : MonoBehaviour
{
	private void Start()
	{
		string text = base.transform.parent.name;
		// The index is the text after a twelve-character prefix, so a prefix followed by 4 gives
		// 4. Shorter or non-numeric names throw.
		this.itemIndex = int.Parse(text.Substring(12));
		this.purchaseWindow = (JMPurchaseWindow)base.transform.parent.parent.GetComponent(typeof(JMPurchaseWindow));
		this._sprite = (UISprite)base.GetComponent(typeof(UISprite));
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		this.purchaseWindow.NotifyBuyButtonClicked(this.itemIndex);
	}

	public void UnSelect()
	{
		if (this.itemIndex < 2)
		{
			return;
		}
		this._sprite.color = new Color(1f, 1f, 1f, 1f);
	}

	public void Select()
	{
		if (this.itemIndex < 2)
		{
			return;
		}
		// Orange-yellow tint for the selected item.
		this._sprite.color = new Color(1f, 0.8f, 0f, 1f);
	}

	private JMPurchaseWindow purchaseWindow;

	private UISprite _sprite;

	private int itemIndex = 1;
}
