/*
 * Shows a hint sprite that either travels along a path of board cells or pulses in size on one
 * spot, repeating until hidden. Show takes a flat array of x,y cell pairs, snaps to the first pair
 * and starts an iTween. Each tween's completion calls tweenCompleteHandle, which advances or wraps
 * the index and tweens again. Hide ends the cycle because both methods return early once display
 * is false.
 */
using UnityEngine;

public class GameHint : MonoBehaviour {
	private const float HINT_SCALE_MAX = 1.3f;
	private static GameHint _instance;
	private UISprite _sprite;
	private float tweenTime = 0.88f;
	private int displayIndex = 1;
	private Quaternion _origRotation;
	private bool display;
	private int[] points;
	private Vector3 origScale;
	private bool _hintScaleUpFlag = true;
	private bool _hintDrag;
	// Use this for initialization
	void Start()
	{
		_instance = this;
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		origScale = transform.localScale;
		_origRotation = transform.localRotation;
		_sprite.alpha = 0f;
		_sprite.depth = 180;
		display = false;
	}

	// Update is called once per frame
	void Update()
	{
	}
	public static GameHint GetInstance() {
		return _instance;
	}

	public void Show(int[] pointsArray, bool hintDrag = true)	{
		display = true;
		displayIndex = 1;
		_sprite.alpha = 1f;
		_hintDrag = hintDrag;
		_hintScaleUpFlag = true;
		transform.localScale = origScale;
		// An empty array returns before any positioning, which leaves the sprite visible but not
		// moving.
		points = new int [pointsArray.Length];
		for (int i = 0; i < points.Length; i ++) {
			points[i] = pointsArray[i];
		}
		if (pointsArray.GetLength(0) <= 0) {
			return;
		}
		transform.localPosition = GameEngine.GetInstance().GetCubePosition(points[0], points[1]);
		TweenToNext();
	}

	public void Hide() {
		display = false;
		_sprite.alpha = 0f;
	}

	private void TweenToNext() {
		if (!display) { return; }
		if(_hintDrag)
		{
			// onComplete names tweenCompleteHandle by string, so renaming that method breaks the
			// loop.
			iTween.MoveTo(gameObject, iTween.Hash(
				"position", GameEngine.GetInstance().GetCubePosition(points[displayIndex * 2], points[displayIndex * 2 + 1]),
				"time", tweenTime,
				"easetype", iTween.EaseType.linear,
				"islocal", true,
				"onComplete", "tweenCompleteHandle",
				"onCompleteTarget", this.gameObject));
		} else {
			// In pulse mode, completions alternate between growing to HINT_SCALE_MAX times the
			// original scale and shrinking back, each taking half of tweenTime.
			iTween.ScaleTo(gameObject, iTween.Hash(
				"scale", _hintScaleUpFlag ? origScale * HINT_SCALE_MAX : origScale,
				"time", tweenTime / 2,
				"easetype", iTween.EaseType.linear,
				"islocal", true,
				"onComplete", "tweenCompleteHandle",
				"onCompleteTarget", this.gameObject));
		}
	}

	private void tweenCompleteHandle() {
		if (!display) { return; }
		_hintScaleUpFlag = !_hintScaleUpFlag;
		displayIndex ++;
		// Wraps after the last pair. With 6 entries, index 3 gives 8 > 6, so the index resets to 1
		// and the sprite snaps to pair 0 before tweening to pair 1.
		if (displayIndex * 2 + 2 > points.Length) {
			displayIndex = 1;
			transform.localPosition = GameEngine.GetInstance().GetCubePosition(points[0], points[1]);
		}
		TweenToNext();
	}
}
