/*
 * Flies one booster icon to a target and credits that booster when it arrives. Callers set
 * BoosterIndex, DelayFrame and the end object before Start runs. Update then counts frames through
 * a hidden wait, a visible flight and a last frame that destroys the icon, adds one booster and
 * spawns a star.
 */
using UnityEngine;

public class BoosterBulletScript : MonoBehaviour {

	private int boosterIndex = 1;
	private int delayFrame = 0;

	private GameObject startObj;
	private GameObject endObj;




	public const int FLY_FRAMES = 30;
	private int frameIndex = 0;

	private UISprite _sprite;

	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;

		// An index outside 1 to 5 matches no case and keeps the prefab's sprite name.
		switch (boosterIndex) {
		case 1:
			_sprite.spriteName = "PropItem1";
			break;
		case 2:
			_sprite.spriteName = "PropItem2";
			break;
		case 3:
			_sprite.spriteName = "PropItem3";
			break;
		case 4:
			_sprite.spriteName = "PropItem4";
			break;
		case 5:
			_sprite.spriteName = "PropItem5";
			break;
		}

		_sprite.MakePixelPerfect();
		_sprite.transform.localScale = new Vector3(60, 60, 1);
		transform.localPosition = new Vector3(transform.localPosition.x, 
		                                      transform.localPosition.y, 
		                                      transform.localPosition.z - FLY_FRAMES);
		_sprite.depth = 200;
		_sprite.alpha = 0;
	}
	
	// Update is called once per frame
	void Update () {
		frameIndex++;
		// While frameIndex is below delayFrame * 10 nothing happens, so the icon stays at the
		// alpha 0 that Start set.
		if (frameIndex < delayFrame * 10) {
		} else if (frameIndex >= FLY_FRAMES + delayFrame * 3) {
			Destroy(this.gameObject);
			GameBottomBannerView.GetInstance().AddBoostByNumberEx((boosterIndex), 1);
			
			GameObject star = (GameObject)Instantiate(GameTopBannerView.GetInstance().gatherStarPrefab);
			star.transform.parent = GameBottomBannerView.GetInstance().transform;
			star.transform.localScale = new Vector3(1, 1, 1);
			star.transform.position = new Vector3(endObj.transform.position.x, endObj.transform.position.y, endObj.transform.position.z - 0.2f);
	
		}
		else {
			_sprite.alpha = 1;
			// Divides the remaining offset by the frames left, so the last step lands exactly on
			// the target; with delayFrame 0, frame 1 moves 1/29 of the way and frame 29 moves the
			// rest.
			Vector3 v = (endObj.transform.position - transform.position) / (FLY_FRAMES + delayFrame * 3 - frameIndex);
			transform.position += v;
		}
	}
	
	public void SetStartEndTarget(GameObject obj1, GameObject obj2) {
		startObj = obj1;
		endObj = obj2;
	}
	
	public int DelayFrame {
		get {
			return delayFrame;
		}
		set {
			delayFrame = value;
		}
	}

	public int BoosterIndex {
		get {
			return boosterIndex;
		}
		set {
			this.boosterIndex = value;
		}
	}
}
