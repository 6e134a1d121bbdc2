/*
 * Wraps Unity's Social API. Start registers this object as the singleton and begins authenticating
 * the local user. Reporting achievement progress and showing achievements only happen once the
 * user is authenticated. The result callbacks just log success.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenterConnection : MonoBehaviour {

	private static GameCenterConnection _instance;

	private string _leaderBoardID;
	private long _score;

	// Use this for initialization
	void Start () {
		// GetInstance returns null until this Start has run.
		_instance = this;

		InitGameCenter();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public static GameCenterConnection GetInstance()
	{
		return _instance;
	}
	
	public void InitGameCenter() {
		Debug.Log("*** InitGameCenter: start = ");
		Social.localUser.Authenticate(HandleAuthenticated);
	}
	
	void HandleAuthenticated(bool success) {
		Debug.Log("*** HandleAuthenticated: success = " + success);
	}
	
	public void ReportProgress(string achievementId, double progress) {
		// Calls made before authentication succeeds are dropped without any retry.
		if (Social.localUser.authenticated) {
			Social.ReportProgress(achievementId, progress, HandleProgressReported);
		}
	}
	
	void HandleProgressReported(bool success) {
		Debug.Log("*** HandleProgressReported: success = " + success);
	}
	
	public void ShowAchievements() {
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI();
		}
	}
	
	public void ReportScore(string leaderboardId, long score) {
	}
	
	/// <summary>
	/// When authentication succeeds, this reports the leaderboard id and score held in the fields.
	/// </summary>
	void HandleAuthenticatedReportScore(bool success) {
		if (success) {
			ReportScore(_leaderBoardID, _score);
		}
	}

	public void HandleScoreReported(bool success) {
		Debug.Log("*** HandleScoreReported: success = " + success);
	}
	
	void HandleAuthenticatedShowLeaderboard(bool success) {
		if (success) {
			Social.ShowLeaderboardUI();
		}
	}
	
	public void ShowLeaderboard() {
	}
}
