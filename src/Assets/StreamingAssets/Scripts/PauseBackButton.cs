/*
 * Plays the click sound, logs the current and target move counts, and asks MessageWindow to show a
 * give-up confirmation. The life loss the message mentions is left to MessageWindow.
 */
using UnityEngine;

public class PauseBackButton : MonoBehaviour {
	
	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		
		Debug.Log("PauseBackButton  Use life  moves=[" + StageManager.GetInstance().StageMoves + ",]"
			 + StageManager.GetInstance().TargetMoves);
		
		MessageWindow.GetInstance().ShowMessage("Give up?", "Give up this round? You will lose one life.",
			9);
		
	}
	
	
}
