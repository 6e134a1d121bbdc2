/*
 * Button handler that, on NGUI's OnClick message, plays the click sound and switches the UI to the
 * home page view.
 */
using UnityEngine;

/// <summary>
/// 方辞俐俐拢咨虏硖
/// </summary>
public class BackSplashButton : MonoBehaviour
{	
    private void Start()
    {
	}
	
	private void Update()
    {
	}
	
	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		UIManager.GetInstance().ShowView(ViewID.HOME_PAGE_VIEW);
	}
}
