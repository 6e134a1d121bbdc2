/*
 * Tints one background sprite for the main or map screen, exposes it through a static instance and
 * records the active screen in status.
 */
using UnityEngine;

public class BackgroundPanel : MonoBehaviour {

	/// <summary>
	/// Assigned in Start; GetInstance returns null before that.
	/// </summary>
	private static BackgroundPanel _instance;
	
	private int status;
	
	private const int STATUS_MAIN = 1;
	private const int STATUS_GAME = 2;
	private const int STATUS_MAP = 3;
	
	private UISprite _sprite;
	
	private float mainBgAlpha = 1.0f;
	private float gameBgAlpha = 1.0f;
	private float mapBgAlpha = 1.0f;
	
	private float gameBgAlphaStep = 0.004f;
	
	
	void Start() {
		_instance = this;
		
		_sprite = GetComponent (typeof(UISprite)) as UISprite;
		
		ShowMainBg();
		status = STATUS_MAIN;

		// Runs after ShowMainBg, so the panel starts with a white tint but fully transparent until
		// something raises the alpha.
		_sprite.alpha = 0;
	}
		
	// Update is called once per frame
	void Update () {
	}
	
	
	public static BackgroundPanel GetInstance() {
		return _instance;
	}
	
	public void ShowMapBg() {
		status = STATUS_MAP;
		
		_sprite.color = new Color(0,0,0,0);
	}
	
	public void ShowMainBg() {
		status = STATUS_MAIN;
		_sprite.color = new Color(1,1,1,1);
	}
	
	public void ShowGameBg() {
		
	}
}
