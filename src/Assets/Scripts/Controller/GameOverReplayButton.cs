using UnityEngine;

public class GameOverReplayButton : MonoBehaviour {

	public UIInput _input;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		if(!transform.parent.gameObject.active)
		{
			return;
		}

		MessageWindow.GetInstance().CloseDialog();
		
		GameEngine.GetInstance().GameDestroy();

		GameEngine.GetInstance().GameStart();
	}
}
