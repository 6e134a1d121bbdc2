using UnityEngine;

/// <summary>
/// 月払卞謬魄函邦。
/// </summary>
public class CloseSettingButton : MonoBehaviour
{
	// 硖魄函剩朝月输切?
	private UISprite _targetSprite;
	
	/// <summary>
	/// 械卞械械祉秒始附械硷
	/// </summary>
    private void Start()
    {
		_targetSprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	/// <summary>
	/// 械卞械械祉秒始附械硷
	/// </summary>
	private void Update()
    {
	}
	
	/// <summary>
	/// 械卞械械祉秒始附械捆庞噩附械硷
	/// </summary>
	private void OnClick()
	{
		// 磐精糕炮
		MusicManager.GetInstance().PlayButtonClickSound();
		
		// The click sound plays first, then the message window closes the settings window.
		MessageWindow.GetInstance().CloseSettingWindow();
	}
}
