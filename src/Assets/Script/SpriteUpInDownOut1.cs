using UnityEngine;

// A sprite text that rises in from InYOffsetPos (fading in over InTime), stays LastTime, goes back out the same way and destroys itself.
public class SpriteUpInDownOut1 : MonoBehaviour
{
	public string SpriteName = "";
	public int Depth;
	public float InYOffsetPos;
	public float InTime = 0.4f;
	public float LastTime = 1f;
	
	private UISprite _sprite;
	private float _y;
	private float _time;
	
	void Start ()
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.spriteName = SpriteName;
		_sprite.depth = Depth;
		_sprite.MakePixelPerfect();
		_y = transform.localPosition.y;
		Move(1);
	}
	
	void Update ()
	{
		_time += Time.deltaTime;
		if (_time < InTime) {
			Move(1 - _time / InTime);
		} else if (_time < InTime + LastTime) {
			Move(0);
		} else if (_time < InTime * 2 + LastTime) {
			Move((_time - InTime - LastTime) / InTime);
		} else {
			Destroy(gameObject);
		}
	}
	
	// f: 1 = out (offset, transparent), 0 = in place
	void Move(float f)
	{
		_sprite.alpha = 1 - f;
		transform.localPosition = new Vector3(transform.localPosition.x, _y + InYOffsetPos * f, transform.localPosition.z);
	}
}
