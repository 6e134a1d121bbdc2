using UnityEngine;

public class GameOverBackButton : MonoBehaviour {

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

		GameEngine.GetInstance().GameDestroy();

		MessageWindow.GetInstance().CloseDialog();
		
		GameOverLeaderPanel.GetInstance().ConstructLeaderBoard();

		UIManager.GetInstance().ShowView(11);
		
		MusicManager.GetInstance().PlayBGM(3, 100);
	}
}
