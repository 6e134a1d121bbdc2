/*
 * Start records the widget's resting y and sets its depth, then Update moves _time through three
 * phases lasting InTime, LastTime and InTime, with Place setting alpha and y relative to that
 * resting height.
 */
using UnityEngine;

// A widget that comes in from InYOffsetPos fading in (InTime), stays (LastTime), falls out fading (InTime) and destroys itself.
public class UpInDownOut : MonoBehaviour
{
	public int Depth;
	public float InYOffsetPos;
	public float InTime = 0.4f;
	public float LastTime = 1f;
	
	private UIWidget _widget;
	private float _y;
	private float _time;
	
	protected virtual void Start ()
	{
		_widget = GetComponent(typeof(UIWidget)) as UIWidget;
		_widget.depth = Depth;
		_widget.MakePixelPerfect();
		_y = transform.localPosition.y;
		Place(InYOffsetPos, 0);
	}
	
	void Update ()
	{
		_time += Time.deltaTime;
		if (_time < InTime) {
			Place(InYOffsetPos * (1 - _time / InTime), _time / InTime);
		} else if (_time < InTime + LastTime) {
			Place(0, 1);
		} else if (_time < InTime * 2 + LastTime) {
			float f = (_time - InTime - LastTime) / InTime;
			// The exit always sinks by the offset's size whatever its sign: with InYOffsetPos -20
			// the widget enters from 20 below and leaves to 20 below.
			Place(-Mathf.Abs(InYOffsetPos) * f, 1 - f);
		} else {
			Destroy(gameObject);
		}
	}
	
	void Place(float yOffset, float alpha)
	{
		_widget.alpha = alpha;
		transform.localPosition = new Vector3(transform.localPosition.x, _y + yOffset, transform.localPosition.z);
	}
}
