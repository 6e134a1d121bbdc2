using System.Collections;
using UnityEngine;

// Switches the game's views. views[n] is the object of view n; only the current view is active.
public class UIManager : MonoBehaviour {
	
	public enum VIEW_TYPE { MAIN_VIEW = 1, GAME_VIEW = 2, ABOUT_VIEW = 4, SHOP_VIEW = 5, BOOST_VIEW = 6, GLOBAL_SCORES_VIEW = 9, MORE_APPS_VIEW = 10, GAME_OVER_VIEW = 11, SPLASH_VIEW = 13 }
	
	private static UIManager _instance;
	
	public GameObject[] views;
	
	// set while the map may not be clicked (the booster unlock window clears it)
	public bool TweenToNextStageFlag;
	
	private int _currentView;
	
	void Awake () {
		_instance = this;
	}
	
	// the scene opens on the splash view, once every script of the scene has started
	IEnumerator Start () {
		yield return null;
		ShowView((int)VIEW_TYPE.SPLASH_VIEW);
	}
	
	public static UIManager GetInstance() {
		return _instance;
	}
	
	public int CurrentView() {
		return _currentView;
	}
	
	public Camera GetCamera() {
		return GameObject.Find("Camera").GetComponent(typeof(Camera)) as Camera;
	}
	
	public void ShowView(int view) {
		for (int i = 0; i < views.Length; i++) {
			if (views[i] != null) {
				views[i].SetActive(i == view);
			}
		}
		_currentView = view;
		
		if (view == (int)VIEW_TYPE.GAME_VIEW) {
			MusicManager.GetInstance().PlayBGM(MusicManager.BGM_CLIP_BG, 100);
			GameEngine.GetInstance().GameStart();
		}
	}
}
