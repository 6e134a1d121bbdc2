/*
 * On click, plays the button sound and hides the message window, then acts on the window's Type.
 * Depending on the Type, it shows view 2 or 5, starts a diamond purchase, opens a store review
 * page, quits, closes the pause window and shows the lose dialog, or tells the leaderboard panel
 * that login was clicked. Other Type values only hide the window.
 */
using UnityEngine;
using P31;

public class MessageOKButton : MonoBehaviour
{

    void OnClick()
    {
        Debug.Log("MessageOKButton  enter");

        MusicManager.GetInstance().PlayButtonClickSound();
        MessageWindow.GetInstance().Hide();

        // Type is read after Hide has been called.
        switch (MessageWindow.GetInstance().Type)
        {
            case 1:
                UIManager.GetInstance().ShowView(2);
                break;

            case 2:
                UIManager.GetInstance().ShowView(5);
                break;

            case 5:
                MessageWindow.GetInstance().PurchaseDiamonds();   
                break;

            case 6:
                Application.OpenURL("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_ID");
                break;

            case 8:
                Application.Quit();
                // Ends the process immediately after requesting a quit.
                System.Diagnostics.Process.GetCurrentProcess().Kill(); 
                break;

            case 9:
                // The pause window is closed before the lose dialog is shown.
                MessageWindow.GetInstance().ClosePauseWindow();
                GameEngine.GetInstance().ShowLoseDialog();
                break;

            case 10:
                FacebookLeaderboardPannel.GetInstance().NotifyLoginButtonClicked();
                break;
        }
    }
}
