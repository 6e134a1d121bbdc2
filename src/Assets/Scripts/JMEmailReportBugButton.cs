/*
 * On click, opens a mailto link for a bug report; its subject carries the player's stage.
 */
using UnityEngine;

public class JMEmailReportBugButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		Application.OpenURL("mailto:support@mail.example?subject=ToyCrush-iOS-" + UserManager.GetInstance().Stage + "%20Bug%20Report&body=Reporduce%20steps");
	}
}
