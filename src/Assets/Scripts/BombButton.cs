using UnityEngine;

public class BombButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		GameEngine.GetInstance().BombPressed = true;
		// Flag the bomb for the engine, then disable button 1 so it cannot be pressed again.
		GameEngine.GetInstance().EnableButton(1, false);
	}
	
}
