/*
 * Animates one coin sprite. It stays hidden for a delay, then flies to a target object over
 * TOTAL_FRAMES frames with an upward lift. On arrival it destroys itself and credits 10 coins to
 * both UserManager and StagePassPanel. SetTargetObj must be called before the flight starts,
 * because Update reads targetObject from the first flight frame.
 */
using UnityEngine;

public class JMRewardCoinsBullet : MonoBehaviour {
    UISprite _sprite;

    public const int TOTAL_FRAMES = 30;
    public const int DELAY_FACTOR = 2;
    public const float OFFSET_FACTOR = 0.5f;

    int frameIndex;
    int dFrameIndex;

    int delayFrames = 1;

    GameObject targetObject;

    Vector3 moveAmt;

	// Use this for initialization
	void Start () {
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
        frameIndex = 0;
        dFrameIndex = 0;
        _sprite.depth = 200;
        _sprite.transform.localScale = new Vector3(40, 40, 1);
        _sprite.alpha = 0;

    }
	
	// Update is called once per frame
	void Update () {
        // Timing example for delayFrames = 1: frame 1 stays hidden (it is below 2), frames 2 to 31
        // fly, and frame 32 finishes.
        frameIndex++;

        if (frameIndex < delayFrames * DELAY_FACTOR) {

        }
        else if (frameIndex < delayFrames * DELAY_FACTOR + TOTAL_FRAMES) {
            _sprite.alpha = 1;
            // Each frame covers the remaining gap divided by the frames left. At frame 2 with a
            // delay of 1, 30 frames remain, so it covers one thirtieth. The last flight frame has
            // 1 frame left and lands exactly on the target before the lift is added.
            moveAmt = (targetObject.transform.localPosition - transform.localPosition)/ (float)(delayFrames * DELAY_FACTOR + TOTAL_FRAMES - frameIndex);
            transform.localPosition += moveAmt;

            // The lift shrinks from (frames left) * 0.5 down to 0.5. With a delay of 1 it is 15
            // units on the first flight frame, so the arc flattens as the coin nears the target.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + (float)((float)(delayFrames * DELAY_FACTOR+ TOTAL_FRAMES - frameIndex) * OFFSET_FACTOR), transform.localPosition.z);
        }
        else {
            gameObject.name = "tobedestroyed";
            // Destroy takes effect at the end of the frame, so the coin credit below still runs.
            Object.Destroy(gameObject);

            UserManager.GetInstance().AddCorns(10);
            StagePassPanel.GetInstance().AddRewardCoins(10);
        }
    }

    public void SetDelayFrames(int d) {
        delayFrames = d;
    }

    public void SetTargetObj(GameObject target) {
        targetObject = target;
        moveAmt = (target.transform.localPosition - transform.localPosition)/(float)TOTAL_FRAMES;

    }

}
