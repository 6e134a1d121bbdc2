/*
 * Clicking the blank area closes the training banner, then asks GameEngine to check the startup
 * view move.
 */
using UnityEngine;

public class JMTrainingWindowBlankClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

    void OnClick() {
        MessageWindow.GetInstance().CloseTrainingBanner();
        GameEngine.GetInstance().CheckStartupViewWindowMove();
    }
}
