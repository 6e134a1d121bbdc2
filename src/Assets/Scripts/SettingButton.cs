/*
 * Slides a column of setting buttons in from an offscreen x offset and back out, one after
 * another, toggled by clicks on this object. The coroutines hold tweenFlag for the whole
 * animation, so clicks and Show/Hide calls are ignored until it ends, and only then flip showFlag.
 */
using UnityEngine;
using System.Collections;

public class SettingButton : MonoBehaviour {
	public const int HIDE_OFFSET_X = 200;
	public const float BUTTON_TIME_GAP = 0.1f;
	public const float tweenTime = 0.3f;
	private static SettingButton _instance;
	private bool showFlag;

	public UISprite[] buttons;
	
	private int buttonCount;
	private bool tweenFlag = false;
	void Start () {
		_instance = this;
		showFlag = false;
		tweenFlag = false;
		buttonCount = buttons.Length;
		for(int i = 0; i < buttonCount; i++) {
			// Only x changes, so each button keeps its y and z; shown buttons sit at local x 0.
			buttons[i].transform.localPosition = new Vector3(HIDE_OFFSET_X, buttons[i].transform.localPosition.y, buttons[i].transform.localPosition.z);
		}
	}
	public static SettingButton GetInstance() {
		return _instance;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnClick() {
		MusicManager.GetInstance().PlayButtonClickSound();
		// The click sound plays even when the click is ignored mid-animation.
		if(tweenFlag) {
			return;
		}
		if(showFlag) {
			HideButtons();
		}else {
			ShowButtons();
		}
	}
	public void ShowButtons() {
		if(showFlag) {
			return;
		}
		if(tweenFlag) {
			return;
		}
		StartCoroutine("ShowButtonsCo");
	}
	private IEnumerator ShowButtonsCo() {
		tweenFlag = true;
		MainView.GetInstance().ShowBlackBg(0.4f);
		for(int i = 0; i < buttonCount; i++) {
			iTween.MoveTo(buttons[i].gameObject, iTween.Hash("position",new Vector3(0, buttons[i].transform.localPosition.y, buttons[i].transform.localPosition.z), "time", tweenTime, "islocal", true,  "easetype", iTween.EaseType.easeOutBack));
			yield return new WaitForSeconds(BUTTON_TIME_GAP);
		}
		// Tweens start 0.1 s apart and last 0.3 s, so with 3 buttons the last one ends at 0.5 s;
		// three 0.1 s gaps plus this 0.2 s wait also total 0.5 s, freeing the flags as it lands.
		yield return new WaitForSeconds(tweenTime - BUTTON_TIME_GAP);
		tweenFlag = false;
		showFlag = true;
	}
	
	public void HideButtons() {
		if(!showFlag) {
			return;
		}
		if(tweenFlag) {
			return;
		}
		StartCoroutine("HideButtonsCo");
	}
	private IEnumerator HideButtonsCo() {
		tweenFlag = true;
		MainView.GetInstance().HideBlackBg();
		// Buttons leave in the reverse order of their arrival.
		for(int i = buttonCount-1; i >=0; i--) {
			iTween.MoveTo(buttons[i].gameObject, iTween.Hash("position",new Vector3(HIDE_OFFSET_X, buttons[i].transform.localPosition.y, buttons[i].transform.localPosition.z), "time", tweenTime, "islocal", true,  "easetype", iTween.EaseType.easeOutBack));
			yield return new WaitForSeconds(BUTTON_TIME_GAP);
		}
		yield return new WaitForSeconds(tweenTime - BUTTON_TIME_GAP);
		tweenFlag = false;
		showFlag = false;
	}
}
