/*
 * Receives clicks on its object, but its OnClick does nothing.
 */
using UnityEngine;

public class HelpBackButton : MonoBehaviour
{
	void OnClick()
	{
	}
}
