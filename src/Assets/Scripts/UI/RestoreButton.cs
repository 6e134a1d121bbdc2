/*
 * Click handler that plays the click sound and asks IAPConnection to restore purchases. While an
 * earlier purchase is still in progress, it shows a wait warning instead.
 */
using UnityEngine;

public class RestoreButton : MonoBehaviour {
	private UISprite _targetSprite;
	// Use this for initialization
	void Start ()
	{
		
		_targetSprite = (UISprite)this.GetComponent(typeof(UISprite));
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	private void  OnClick() {
        MusicManager.GetInstance().PlayButtonClickSound();

        if (IAPConnection.GetInstance().Purchasing)
        {
            
            MessageWindow.GetInstance().ShowWarning("Processing the last purchase request. Please wait.");
            return;
        }
        else
        {
            IAPConnection.GetInstance().RestorePurchaseEx();
        }
    }
	}
