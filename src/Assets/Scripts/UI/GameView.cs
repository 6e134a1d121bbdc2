using UnityEngine;

// The game view: the stage being played, its score, and the end of the stage.
public class GameView : MonoBehaviour
{
	private static GameView _instance;
	
	public int Score;
	
	void Awake ()
	{
		_instance = this;
	}
	
	// the top banner's stars fill with the score
	void Update ()
	{
		GameTopBannerView.GetInstance().UpdateStars(Score);
	}
	
	public static GameView GetInstance()
	{
		return _instance;
	}
	
	// the stage chosen on the map
	public int Stage
	{
		get { return UserManager.GetInstance().Stage; }
	}
	
	public void AddScoreByCombo(int score)
	{
		Score += score;
	}
	
	// out of moves: the window offering more moves (or giving up to the stage-failed window)
	public void StageLose()
	{
		MessageWindow.GetInstance().ShowOutMovesWindow();
	}
	
	// the target is reached: keep the stars and the progress, back to the map with the stage-pass panel
	public void StageVictory()
	{
		int stars = GameTopBannerView.GetInstance().GetStageStars();
		if (Stage > StageManager.HighestStage)
		{
			StageManager.HighestStage = Stage;
			// after stages 40, 60, .. 180 a road block holds the next stage until it is unlocked (its blocks reach stage 200)
			RoadBlockManager.GetInstance().NotifyStagePassed(Stage);
			if (Stage >= 200 || RoadBlockManager.GetInstance().IsStageAllowedToUnlock(Stage + 1))
				StageManager.SetStageLocked(Stage + 1, false);
			LimitTimeProductManager.GetInstance().CheckLimitOffer(Stage);
		}
		StageManager.SetStageStars(Stage, stars);
		
		GameEngine.GetInstance().GameDestroy();
		UIManager.GetInstance().ShowView((int)UIManager.VIEW_TYPE.MAIN_VIEW);
		MapPanel.GetInstance().UpdateAllStageStatus();
		FacebookPlayer.GetInstance().GotoStage(StageManager.HighestStage + 1);
		MainView.GetInstance().ShowStagePassView();
		StagePassPanel.GetInstance().ShowStars(stars);
	}
}
