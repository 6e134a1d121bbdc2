/*
 * Spawns floating text objects from a prefab under a given parent and styles each label by the
 * message's first character. Both overloads place the text at z = -2 and pick a colour and font: a
 * leading '+' or '-' uses the number font, and anything else uses the message font in yellow.
 */
using UnityEngine;

public class FloatingTextManager : MonoBehaviour {
	
	public GameObject floatingTextPrefab;
	
	public UIFont _numberFont;
	public UIFont _messageFont;
	
	private static FloatingTextManager _instance;
	
	/// <summary>
	/// Holds only the most recent spawn; earlier ones are not tracked here.
	/// </summary>
	private GameObject _currentText;
	
	// Use this for initialization
	void Start () {
		_instance = this;
	}

	public static FloatingTextManager GetInstance() {
		return _instance;
	}
	
	public void DisplayTextAt(Transform parent, float x, float y, string message, float scale, float floatSpeed) {
		
		_currentText = (GameObject)Instantiate(floatingTextPrefab);
		_currentText.transform.parent = parent;
		_currentText.transform.localScale = new Vector3(scale, scale, scale);
		_currentText.transform.localPosition = new Vector3(x, y, -2);	
		
		FloatingText ft = _currentText.GetComponent(typeof(FloatingText)) as FloatingText;
		ft.SetXStep(floatSpeed);
		
		UILabel label = _currentText.transform.Find("textLabel").GetComponent (typeof(UILabel)) as UILabel;
		
		
		label.text = message;
		
		// A leading '+' is drawn black here but green in the four-argument overload, while '-' is
		// red in both. message must be non-null because StartsWith is called on it.
		if (message.StartsWith("+")) {
			label.color = new Color(0f, 0f, 0f);
			label.font = _numberFont;
			label.MakePixelPerfect();
		}else if (message.StartsWith("-")) {
			label.color = new Color(1f,0f,0f);
			label.font = _numberFont;
			label.MakePixelPerfect();
		} else {
			label.color = new Color(1f,1f,0f);
			label.font = _messageFont;
			label.MakePixelPerfect();
		}
		
		
		
	}
	
	/// <summary>
	/// Same layout at unit scale, but it never calls SetXStep, so the text rises at FloatingText's
	/// default step of 0.4.
	/// </summary>
	public void DisplayTextAt(Transform parent, float x, float y, string message) {
		_currentText = (GameObject)Instantiate(floatingTextPrefab);
		_currentText.transform.parent = parent;
		_currentText.transform.localScale = new Vector3(1, 1, 1);
		_currentText.transform.localPosition = new Vector3(x, y, -2);	

		
		
		UILabel label = _currentText.transform.Find("textLabel").GetComponent (typeof(UILabel)) as UILabel;
		
		
		label.text = message;
		
		if (message.StartsWith("+")) {
			label.color = new Color(0f, 1f, 0f);
			label.font = _numberFont;
			label.MakePixelPerfect();
		}else if (message.StartsWith("-")) {
			label.color = new Color(1f,0f,0f);
			label.font = _numberFont;
			label.MakePixelPerfect();
		} else {
			label.color = new Color(1f,1f,0f);
			label.font = _messageFont;
			label.MakePixelPerfect();
		}
		
		
		
	}
}
