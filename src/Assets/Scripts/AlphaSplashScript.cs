using UnityEngine;

// Makes its sprite's alpha go back and forth between minAlpha and maxAlpha, alphaStep per second.
public class AlphaSplashScript : MonoBehaviour {
	public float minAlpha = 0.2f;
	public float maxAlpha = 1f;
	public float alphaStep = 1f;
	
	private UISprite _sprite;
	private float _direction = -1;
	
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	void Update () {
		float a = _sprite.alpha + _direction * alphaStep * Time.deltaTime;
		if (a <= minAlpha) {
			a = minAlpha;
			_direction = 1;
		} else if (a >= maxAlpha) {
			a = maxAlpha;
			_direction = -1;
		}
		_sprite.alpha = a;
	}
}
