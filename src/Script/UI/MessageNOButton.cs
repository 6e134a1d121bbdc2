/*
 * On click, plays the button sound and hides the shared message window.
 */
using UnityEngine;
using P31;

public class MessageNOButton : MonoBehaviour
{

    void OnClick()
    {
        Debug.Log("MessageOKButton  enter");

	MusicManager.GetInstance().PlayButtonClickSound();


        MessageWindow.GetInstance().Hide();
    }
}
