/*
 * On click, plays the button sound and hands the purchase to its linked buy booster window.
 */
using UnityEngine;

public class JMBuyBoosterBuyButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		this.bWindow.NotifyBuyButtonClicked();
	}

	public JMBuyBoosterWindow bWindow;
}
