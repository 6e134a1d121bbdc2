/*
 * Exposes a fill bar through a static instance. The bar is the named child found in Start and
 * starts empty, and UpdateAmt writes the caller's value straight into its fill amount.
 */
using UnityEngine;

public class ComboSlider : MonoBehaviour {
	
	private static ComboSlider _instance;
	
	public static ComboSlider GetInstance() {
		return _instance;
	}
	
	private UIFilledSprite _fillSprite;	
	
	// Use this for initialization
	void Start () {
		_instance = this;
		
		_fillSprite = transform.Find("FilledSprite (ButtonBackground)").GetComponent(typeof(UIFilledSprite))
			as UIFilledSprite;
		
		_fillSprite.fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UpdateAmt(float a) {
		_fillSprite.fillAmount = a;
	}
}
