/*
 * Shop button that holds a purchase type. Only the remove-ad type has behaviour here: it is greyed
 * out at start when ads are already disabled, and it swaps between two sprites while pressed and
 * released.
 */
using UnityEngine;

public class PurchaseCoinsButtonKing : MonoBehaviour {

	public enum PurchaseType {
		PURCHASE_COINS_300,
		PURCHASE_COINS_2000,
		PURCHASE_COINS_5000,
        PURCHASE_COINS_12000,
        PURCHASE_UNLIMITED_LIFE,
		REMOVE_AD,
	}
	
	public PurchaseCoinsButtonKing.PurchaseType _purchaseType;
	
	private UISprite _sprite;
	// Use this for initialization
	void Start () {
		_sprite = (UISprite)this.GetComponent(typeof(UISprite));
		
		if(_purchaseType==PurchaseType.REMOVE_AD && UserManager.GetInstance().AdDisabled==true){
			_sprite.color=new Color(0.4f,0.4f,0.4f,1.0f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnClick() {
	}
	
	private void OnPress(bool pressed) {
		PurchaseCoinsButtonKing.PurchaseType  t=_purchaseType;	
		// Purchase types other than REMOVE_AD leave the sprite unchanged.
		switch(t) {
		
		case PurchaseCoinsButtonKing.PurchaseType.REMOVE_AD :
			if(pressed){

				_sprite.spriteName="SettingUIShop1";	
			}else{
				_sprite.spriteName="SettingUIShop2";	
			}

			break;
		
		}
		
	}
}
