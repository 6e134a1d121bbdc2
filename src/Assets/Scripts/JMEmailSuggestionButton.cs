/*
 * On click, opens a mailto link for a suggestion; its subject includes the player's stage.
 */
using UnityEngine;

public class JMEmailSuggestionButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		Application.OpenURL("mailto:support@mail.example?subject=ToyCrush-iOS-" + UserManager.GetInstance().Stage + "%20Suggestion&body=");
	}
}
