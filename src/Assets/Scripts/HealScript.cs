/*
 * Moves this object in a straight line across 30 frames in local space, then waits 16 idle frames
 * before spawning a heal effect and destroying itself. Calling SetStartPosition starts the motion;
 * without it, the wait begins at once.
 */
using UnityEngine;

public class HealScript : MonoBehaviour {
	private bool _moving = false;
	private float _speedX = 0;
	private float _speedY = 0;

	private const int FRAME_COUNT = 30;
	private const int FRAME_COUNT_LAG = 15;

	private int frameLag = 0;

	private float endX = 0;
	private float endY = 0;

	private int _heal = 0;
	private int _healIndex;

	private bool _aiFlag = false;

	// Use this for initialization
	void Start () {
		frameLag = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (_moving) {
			// Stops once within one step of the target on both axes, so it never overshoots; the
			// object is not snapped to the end point.
			if ((Mathf.Abs(endX - this.transform.localPosition.x) <= Mathf.Abs(_speedX)) && (Mathf.Abs(endY - this.transform.localPosition.y) <= Mathf.Abs(_speedY))) {
				_moving = false;
			} else {
				this.transform.localPosition = new Vector3(this.transform.localPosition.x + _speedX, this.transform.localPosition.y + _speedY, -1.5f);
			}
		} else {
			frameLag++;
			// The counter only runs after motion stops, so the effect fires on the 16th idle
			// frame.
			if (frameLag > FRAME_COUNT_LAG) {
				InvokeHealEffect();
				Destroy(this.gameObject);
			}
		}
	}

	public void InvokeHealEffect() {
		GameObject effect = null;
		effect = GameObject.Instantiate(GameEngine.GetInstance().woodHealEffectPrefab) as GameObject;
		effect.transform.position = new Vector3(this.transform.position.x, this.transform.position.y-0.12f, -0.26f);
	}

	public void SetStartPosition(float startx, float starty, float endx, float endy, int index) {
		_moving = true;
		this.transform.localPosition = new Vector3(startx, starty, -1.5f);
		// For example, going from 0 to 3 gives 0.1 per frame.
		_speedX = (endx - startx)/(float)FRAME_COUNT;
		_speedY = (endy - starty)/(float)FRAME_COUNT;
		endX = endx;
		endY = endy;
		_healIndex = index;
	}

	public void SetAttackData(int heal, bool ai) {
		_heal = heal;
		_aiFlag = ai;
	}
}
