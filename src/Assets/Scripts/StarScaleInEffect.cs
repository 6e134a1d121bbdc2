/*
 * Shrinks a sprite from three times its target scale down to the target while fading it in, then
 * notifies StagePassPanel and destroys itself. Each frame takes 0.1 off the multiplier, so the
 * effect lasts a fixed number of frames, about 20, not a fixed time. TargetScale must be set
 * before the first Update, because its default is zero.
 */
using UnityEngine;


public class StarScaleInEffect : MonoBehaviour
{
	public Vector3 TargetScale
	{
		get
		{
			return targetScale;
		}
		
		set
		{
			targetScale = value;
		}
	}
	private const float SCALE_STEP = 0.1f;
	private const float ALPHA_STEP = 0.05f;
	private float alphaAmt;
	private float scaleAmt = 3f;
	
	private Vector3 targetScale;
	
	private UISprite _sprite;
	private void Start () 
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		
	
	}
	
	private void Update () 
	{
		scaleAmt -= SCALE_STEP;
		
		// Alpha rises as the multiplier falls: at 2.9 it is (3 - 2.9) / 2 = 0.05, and at 1 it
		// reaches 1.
		alphaAmt = (3f - scaleAmt) / 2;
		
		if(scaleAmt <= 1f)
		{
			// Destroy is deferred to the end of the frame, so this frame still applies the final
			// alpha and scale below.
			StagePassPanel.GetInstance().StageStarScaleFinish();
			Destroy(gameObject);
		}
		
		_sprite.alpha = alphaAmt;
		
		transform.localScale = new Vector3(targetScale.x * scaleAmt, targetScale.y * scaleAmt, targetScale.z * scaleAmt);
	}
}

public class SuperPowerLightScript : MonoBehaviour
{
	private UISprite _sprite;
	
	/// <summary>
	/// Degrees per second; multiplying by deltaTime keeps the spin rate independent of frame rate.
	/// </summary>
	private const int ROTATE_SPEED = 300;
	private const float TWEEN_TIME_1 = 0.08f;
	private const float TWEEN_TIME_2 = 0.16f;
	
	// Use this for initialization
	void Start () 
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		
		_sprite.alpha = 0.8f;
		_sprite.depth = 130;
		
		// Grows from 10 to 80 in 0.08 s, then shrinks to 1 in 0.16 s before TweenComplete2
		// destroys the object.
		transform.localScale = new Vector3(10, 10, 1);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(80, 80, 1), "time", TWEEN_TIME_1, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "TweenComplete1", "onCompleteTarget", gameObject));
	}

	private void TweenComplete1()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", TWEEN_TIME_2, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "TweenComplete2", "onCompleteTarget", gameObject));
	}
	
	private void TweenComplete2()
	{
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Rotate(new Vector3(0, 0, 1), ROTATE_SPEED * Time.deltaTime);
	}
}
