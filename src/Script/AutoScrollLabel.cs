/*
 * Scrolls the parent panel upward at a fixed speed after ScrollFromStart. It shifts the panel's
 * clip range by the opposite amount, so the visible window stays put while the content moves.
 * Start records the parent's starting position and clip y. ScrollFromStart restores them and
 * begins scrolling, which stops once the parent's y passes scrollYLevel.
 */
using UnityEngine;

public class AutoScrollLabel : MonoBehaviour {
	
	static AutoScrollLabel _instance;
	
	/// <summary>
	/// Units per second, scaled by Time.deltaTime each frame.
	/// </summary>
	private float scrollSpeed = 20f;
	
	private float scrollYLevel = 2624f;
	
	bool scrolling = false;
	
	private Vector3 _panelOrigPosition;
	
	private UIPanel _panel;
	
	private float _origClipY;
	
	private float _yGap;
	
	// Use this for initialization
	void Start () 
	{
		_instance = this;
		
		_panelOrigPosition = transform.parent.localPosition;
		
		_panel = (transform.parent).GetComponent(typeof(UIPanel)) as UIPanel;
		_origClipY = _panel.clipRange.y;
		
		_yGap = _panelOrigPosition.y - _origClipY;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (scrolling)
		{
			// The overshoot is clamped on the frame after it happens, and then scrolling stops.
			if (transform.parent.localPosition.y > scrollYLevel)
			{
				transform.parent.localPosition = new Vector3(transform.parent.localPosition.x , scrollYLevel , transform.parent.localPosition.z);
				
				scrolling = false;
				
				return;
			}
		
			transform.parent.localPosition = new Vector3(transform.parent.localPosition.x , transform.parent.localPosition.y + scrollSpeed*Time.deltaTime ,transform.parent.localPosition.z);
			
			// Offsets the clip by the distance risen. For example, after the panel rises 100
			// units, the clip y is _origClipY - 100.
			_panel.clipRange = new Vector4(_panel.clipRange.x , 
										 _origClipY - (transform.parent.localPosition.y - _panelOrigPosition.y) , 
										 _panel.clipRange.z , 
										 _panel.clipRange.w);
		}
	}
	
	public static AutoScrollLabel GetInstance()
	{
		return _instance;
	}
	
	/// <summary>
	/// Needs Start to have run first, because it uses the recorded position, panel and clip y.
	/// </summary>
	public void ScrollFromStart()
    {
        transform.parent.localPosition = _panelOrigPosition;
        _panel.clipRange = new Vector4(_panel.clipRange.x , _origClipY , _panel.clipRange.z , _panel.clipRange.w);

	    scrolling = true;
    }
}
