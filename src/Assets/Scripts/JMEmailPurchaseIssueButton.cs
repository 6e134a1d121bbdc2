/*
 * On click, opens a mailto link for a purchase issue; its subject carries the player's stage.
 */
using UnityEngine;

public class JMEmailPurchaseIssueButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		Application.OpenURL("mailto:support@mail.example?subject=ToyCrush-iOS-" + UserManager.GetInstance().Stage + "%20Purchase%20Issue&body=Describe%20your%20issue%20here");
	}
}
