/*
 * On click, closes the booster unlock window, clears the next-stage tween flag and returns to the
 * stage view.
 */
using UnityEngine;

public class JMBoosterUnlockCloseButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseBoostUnlockWindow();
		UIManager.GetInstance().TweenToNextStageFlag = false;
		MainView.GetInstance().ShowStageView();
	}
}
