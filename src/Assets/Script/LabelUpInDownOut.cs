using UnityEngine;

// A label that rises in from InYOffsetPos (fading in over InTime), stays LastTime, goes back out the same way and destroys itself.
public class LabelUpInDownOut : MonoBehaviour
{
	public string LabelText = "";
	public int Depth;
	public float InYOffsetPos;
	public float InTime = 0.4f;
	public float LastTime = 1f;
	
	private UILabel _label;
	private float _y;
	private float _time;
	
	void Start ()
	{
		_label = GetComponent(typeof(UILabel)) as UILabel;
		_label.text = LabelText;
		_label.depth = Depth;
		_label.MakePixelPerfect();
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
		_label.alpha = 1 - f;
		transform.localPosition = new Vector3(transform.localPosition.x, _y + InYOffsetPos * f, transform.localPosition.z);
	}
}
