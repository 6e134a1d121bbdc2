/*
 * Starts a stage from the play button. A click spends a life and flies a heart sprite from a start
 * marker to a shadow marker over 45 frames. A coroutine then waits 0.2 seconds, loads the current
 * stage and switches views. Two flags make clicks ignored while the heart flies or the stage is
 * starting. With no lives left, the click opens the life purchase window instead; in stage mode 13
 * it opens a boss selector.
 */
using UnityEngine;
using System.Collections;

public class PlayGameButton : MonoBehaviour {
	
	private static PlayGameButton _instance;

	public  UISprite _lifeHeartBulletSprite;
	public GameObject _lifeHeartStartObj;
	public GameObject _lifeHeartShadowObj;
	private Vector3 _lifeHeartOrigPos;

	public const int HEART_FLY_FRAMES = 45;
	private int heartFlyFrameIndex=0;

	private bool _startGamingFlag=false;
	private bool _lifeHeartFlying=false;

	private const float FLY_UP_TWEEN_TIME=1.1f;


	public static PlayGameButton GetInstance(){
		return _instance;
	}

	/// <summary>
	/// This is write-only: setting it false from outside stops the flight, and Update then never
	/// starts the game.
	/// </summary>
	public  bool LifeHeartFlying{
		set {
			_lifeHeartFlying=value;
		}
	}


	// Use this for initialization
	void Start () {
		_lifeHeartBulletSprite.alpha =0;
		_instance=this;
	}
	
	// Update is called once per frame
	void Update () {
		if(_lifeHeartFlying){
			// The check runs one frame after the final move, so the coroutine starts on the 46th
			// flying frame.
			if(heartFlyFrameIndex>=HEART_FLY_FRAMES) {
				_lifeHeartFlying=false;
				StartCoroutine("StartGameCo");
			}else {
				// Dividing the remaining distance by the frames left lands the heart exactly on
				// the shadow: at index 44 the divisor is 1. The target is re-read each frame, so
				// the heart follows a moving shadow.
				Vector3 gap = (_lifeHeartShadowObj.transform.position-_lifeHeartBulletSprite.transform.position)/(HEART_FLY_FRAMES-heartFlyFrameIndex);
				_lifeHeartBulletSprite.transform.position+= gap;
				heartFlyFrameIndex++;
			}
		}
	}

	private IEnumerator StartGameCo(){
		_startGamingFlag=true;
		// _startGamingFlag stays set through this delay and the view switch, so OnClick ignores
		// clicks until they finish.
		yield return new WaitForSeconds(0.2f);
		StageManager.GetInstance().GotoStage(UserManager.GetInstance().Stage);
		MainView.GetInstance().HideStageView();
		UIManager.GetInstance().ShowView(2);
		_startGamingFlag=false;
	}
	
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		// The click sound has already played even when the click is then ignored.
		if(_lifeHeartFlying||_startGamingFlag)
			return;

		if(LifeManager.GetInstance().CurrentLives<=0){
			MessageWindow.GetInstance().PurchaseLife();
			return;
		}

		if(StageManager.GetInstance().StageMode==13){
			MainView.GetInstance().HideStageView();
			MessageWindow.GetInstance().ShowBossSelectorWindow();
			return;
		}

		LifeManager.GetInstance().UseLife();

		_lifeHeartOrigPos = _lifeHeartBulletSprite.transform.position;
		_lifeHeartBulletSprite.alpha=1;
		_lifeHeartBulletSprite.transform.position = _lifeHeartStartObj.transform.position;
		_lifeHeartFlying=true;
		heartFlyFrameIndex=0;
	}

	public void ResetHeartBullet(){
		_lifeHeartBulletSprite.alpha=0;
	}

	void FlyUpTweenCompleteHandle(){
		StageManager.GetInstance().GotoStage(UserManager.GetInstance().Stage);
		UIManager.GetInstance().ShowView(2);
	}
}
