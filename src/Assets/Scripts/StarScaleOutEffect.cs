/*
 * Shrinks a star sprite from scale 200 to 32 over 0.25 seconds while fading it in, then asks
 * GameTopBannerView to refresh star visibility and destroys the object. WhiteSquareScaleOut works
 * the other way, frame by frame: it grows from its starting scale while fading out, then destroys
 * itself.
 */
using UnityEngine;

public class StarScaleOutEffect : MonoBehaviour
{
	private const float ALPHA_STEP = 0.10f;
	private const float SCALE_STEP = 0.1f;
	private Vector3 origScale;
	private UISprite _sprite;
	private float scaleAmt = 1f;
	private float alphaAmt = 1f;
	void Start () 
	{
		origScale = transform.localScale;
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		
		_sprite.transform.localScale = new Vector3(200, 200, 1);
		// Opacity starts at 0.1 and Update adds 0.1 each frame, so it reaches full opacity after
		// about nine frames.
		_sprite.alpha = ALPHA_STEP;
		// The completion callback is looked up by name on this object, so ScaleTweenCompleteHandle
		// must keep its name.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(32, 32, 1), "time", 0.25f, "islocal", true, "onComplete", "ScaleTweenCompleteHandle", "onCompleteTarget", gameObject));
	}
	
	private void ScaleTweenCompleteHandle()
	{
		GameTopBannerView.GetInstance().UpdateStarVisibility();
		Destroy(gameObject);
	}
	
	private void Update () 
	{
		_sprite.alpha += ALPHA_STEP;
	}
}
public class WhiteSquareScaleOut : MonoBehaviour
{
	private const float ALPHA_STEP = 0.04f;
	private const float SCALE_STEP = 0.04f;
	private Vector3 origScale;
	private UISprite _sprite;
	private float scaleAmt = 1f;
	private float alphaAmt = 1f;
	void Start () 
	{
		origScale = transform.localScale;
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	private void Update () 
	{
		scaleAmt += SCALE_STEP;
		// With 0.04 steps both ways, after about 25 frames alpha is near 0 and the scale is about
		// twice the original.
		alphaAmt -= ALPHA_STEP;
		if(alphaAmt <= 0)
		{
			Destroy(gameObject);
		}
		transform.localScale = new Vector3(origScale.x * scaleAmt, origScale.y * scaleAmt, origScale.z * scaleAmt);
		_sprite.alpha = alphaAmt;
	}
}
