/*
 * Reveals the stars won one at a time, then pays them out as coins. ShowStars resets the shared
 * counters, hides all three star sprites and calls ShowNextStar, which places one scale-in effect
 * over star _shownStars. StageStarScaleFinish lights that star, counts it, plays a sound and calls
 * ShowNextStar again. When _shownStars reaches _starNum, FireRewardCoins spawns one bullet per
 * star aimed at the label, and AddRewardCoins keeps the running total shown there.
 */
using UnityEngine;

// The stage-pass panel: the stars won scale in one by one, then a coin bullet flies from each star to the coins label.
// The stars, the label and the bullets are children of this panel.
public class StagePassPanel : MonoBehaviour {
	
	/// <summary>
	/// Set in Start, so GetInstance gives null until this component has started.
	/// </summary>
	private static StagePassPanel _instance;
	
	public UISprite _star1;
	public UISprite _star2;
	public UISprite _star3;
	public UILabel _rewardCoinsLabel;
	public GameObject rewardCoinsBulletPrefab;
	
	private UISprite[] _stars;
	private int _starNum;
	private int _shownStars;
	private int _rewardCoins;
	
	void Start () {
		_instance = this;
	}
	
	public static StagePassPanel GetInstance() {
		return _instance;
	}
	
	public void ShowStars(int stars) {
		_stars = new UISprite[] { _star1, _star2, _star3 };
		_starNum = stars;
		_shownStars = 0;
		_rewardCoins = 0;
		_rewardCoinsLabel.text = "0";
		for (int i = 0; i < _stars.Length; i++) {
			_stars[i].alpha = 0;
		}
		ShowNextStar();
	}
	
	void ShowNextStar() {
		// With 0 stars this fires no bullets at once and the label stays at "0".
		if (_shownStars >= _starNum) {
			FireRewardCoins();
			return;
		}
		GameObject obj = Instantiate(GameEngine.GetInstance().starScaleInPrefab) as GameObject;
		obj.transform.parent = transform;
		obj.transform.localPosition = _stars[_shownStars].transform.localPosition;
		StarScaleInEffect effect = obj.GetComponent(typeof(StarScaleInEffect)) as StarScaleInEffect;
		effect.TargetScale = _stars[_shownStars].transform.localScale;
	}
	
	public void StageStarScaleFinish() {
		// _shownStars still indexes the star whose effect just ran; it is advanced only
		// afterwards.
		_stars[_shownStars].alpha = 1;
		_shownStars++;
		MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_STAR_FILL, 100, 3);
		ShowNextStar();
	}
	
	void FireRewardCoins() {
		for (int i = 0; i < _starNum; i++) {
			GameObject obj = Instantiate(rewardCoinsBulletPrefab) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localPosition = _stars[i].transform.localPosition;
			JMRewardCoinsBullet bullet = obj.GetComponent(typeof(JMRewardCoinsBullet)) as JMRewardCoinsBullet;
			// The delays go 1, 2, 3 for three stars.
			bullet.SetDelayFrames(i + 1);
			bullet.SetTargetObj(_rewardCoinsLabel.gameObject);
		}
	}
	
	public void AddRewardCoins(int coins) {
		_rewardCoins += coins;
		_rewardCoinsLabel.text = _rewardCoins.ToString();
	}
}
