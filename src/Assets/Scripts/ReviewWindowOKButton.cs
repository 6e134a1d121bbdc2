using UnityEngine;

public class ReviewWindowOKButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Grants 30 diamonds and logs them as a bonus in analytics.
	/// </summary>
	void OnClick() {		
		//Play music
		MusicManager.GetInstance().PlayButtonClickSound();

		UserManager.GetInstance().AddDiamonds(30);
		Umeng.GA.Bonus(30, Umeng.GA.BonusSource.Source3);
		
		// The flag is saved before the store page opens.
		UserRewardManager.GetInstance().ReviewRewarded = true;

		MessageWindow.GetInstance().CloseReviewWindow();

		Application.OpenURL("market://details?id=com.mk.ToyCrush");
	}
}
