/*
 * Shows one booster slot in one of three looks: locked, available to buy (plus icon), or enabled
 * (check icon). It does this by swapping sprites and alphas. Clicks report bIndex to the booster
 * panel.
 */
using UnityEngine;

public class JMBoosterItemScript : MonoBehaviour
{
	private void Start()
	{
		// The child lookups run in Start, so a SetLocked call before Start would hit null sprites.
		this._sprite = (UISprite)base.transform.Find("background").GetComponent(typeof(UISprite));
		this._numSprite = (UISprite)base.transform.Find("numIcon").GetComponent(typeof(UISprite));
		this._duihaoSprite = (UISprite)base.transform.Find("duihao").GetComponent(typeof(UISprite));
	}

	private void Update()
	{
	}

	public void SetLocked(bool l, bool e)
	{
		if (l)
		{
			this._sprite.spriteName = "BoosterLock";
			this._numSprite.alpha = 0f;
			this._duihaoSprite.alpha = 0f;
		}
		else
		{
			// The unlocked background name is built from bIndex, e.g. bIndex 2 gives BoosterItem2.
			this._sprite.spriteName = "BoosterItem" + this.bIndex.ToString();
			this._numSprite.alpha = 1f;
			this._duihaoSprite.alpha = 0f;
			// Enabled hides the plus icon and shows the check icon instead.
			if (e)
			{
				this._numSprite.spriteName = "BoosterItem+";
				this._numSprite.alpha = 0f;
				this._duihaoSprite.alpha = 1f;
			}
			else
			{
				this._numSprite.spriteName = "BoosterItem+";
				this._numSprite.alpha = 1f;
				this._duihaoSprite.alpha = 0f;
			}
		}
	}

	private void OnClick()
	{
		JMBoosterPanel.GetInstance().NotifyBoosterItemClicked(this.bIndex);
	}

	public int bIndex = 1;

	private UISprite _sprite;

	private UISprite _numSprite;

	private UISprite _duihaoSprite;
}
