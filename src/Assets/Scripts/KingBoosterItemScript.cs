/*
 * Drives a booster button: it dims while pressed or selected, shows a lock icon or the sprite
 * "PropItem" plus boosterIndex, and shows a count or "+". Clicks are forwarded with boosterIndex
 * to GameBottomBannerView. Start looks up the sibling countLabel, replacing any value assigned in
 * the inspector.
 */
using UnityEngine;

public class KingBoosterItemScript : MonoBehaviour {
	
	public int boosterIndex = 1;
	
	public UILabel _countLabel;
	private UISprite _sprite;
	private UISprite _boostSprite;
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent (typeof(UISprite)) as UISprite;
		
		_countLabel = transform.parent.Find ("countLabel").GetComponent(typeof(UILabel)) as UILabel;
		_boostSprite = GetComponent (typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetSelected(bool s)
	{
		if (s) {
			// Multiplying the tint by 0.4 gray dims the sprite; white restores it.
			_sprite.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
		} else {
			_sprite.color = new Color(1f, 1f, 1f, 1.0f);
		}
	}
	
	public void SetLock(bool l)
	{
		if (l) {
			// Unlocking does not bring the label back; it stays hidden until SetNumber sets alpha
			// to 1.
			_countLabel.alpha = 0.0f;
			_boostSprite.spriteName = "propsLock";
		} else {
			_boostSprite.spriteName = "PropItem"+boosterIndex;
		}
	}
	
	public void SetNumber(int n)
	{
		// A count of zero or less shows "+" instead of a number.
		if (n > 0) {
			_countLabel.alpha = 1.0f;
			_countLabel.text = n.ToString();
		} else {
			_countLabel.alpha = 1.0f;
			_countLabel.text = "+";
		}
	}
	
	void OnClick()
	{
		GameBottomBannerView.GetInstance ().NotifyBoosterClicked (boosterIndex);
	}
	
	void OnPress(bool p)
	{
		if (p) {
			_sprite.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
		} else {
			_sprite.color = new Color(1f, 1f, 1f, 1.0f);
		}
	}
}
