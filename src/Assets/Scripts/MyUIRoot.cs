/*
 * Fits the NGUI root and its camera to the current screen, then scales and places the GameEngine
 * object and its Anchor child to match. Start publishes the instance and caches the UIRoot, its
 * child Camera, GameEngine and Anchor, then calls ResetGameEnginePos. That method runs
 * SetAutoScreenParams before setting the anchor's scale and offset. GetInstance returns null until
 * Start has run. Other code reads PixelDist, UICameraSize and GetMagicHeight.
 */
using UnityEngine;

public class MyUIRoot : MonoBehaviour {

	private static MyUIRoot _instance;
	private UIRoot _uiRoot;
	private Camera _uiCamera;
	public const float GAME_PANEL_SCALE = 0.95f;
	public const int EDITOR_TEST_SCREEN_WIDTH=750;
 	public const int EDITOR_TEST_SCREEN_HEIGHT=1334;
	/// <summary>
	/// Two divided by the root's manualHeight; it is recomputed each time SetAutoScreenParams
	/// changes that height.
	/// </summary>
	private float pixelDist=0;
	private UIPanel _fixViewPanel;
	
 	private GameObject gameEngine;
 	private GameObject gameAnchor;
	
	public const float GAME_ENGINE_Y_OFFSET=-740;
	
	public float PixelDist{
		get{
			return pixelDist;
		}
	}
	
	public static MyUIRoot GetInstance(){
		return _instance;
	}
	
	public int  GetMagicHeight(){
		// Example on a 750x1334 screen: 1334*640/750 is 1137 by integer division, and minus 960
		// leaves 177. With no ad, minus 20 gives 157, and the result is 78.
		int scaleH = Screen.height*640/Screen.width-960;
		if(AdBannerManager.WillDisplayAD()){								//预留广告空间
			scaleH-=85;														//显示2行原生广告，预留空间   320x50  两行
		}
		scaleH-=20;															//经验数值，预留20像素空间
		if(scaleH<=0)
			scaleH=0;
		return scaleH/2;
	}
	
	public void ResetGameEnginePos(){
		SetAutoScreenParams();
		gameAnchor.transform.localScale = new Vector3(GAME_PANEL_SCALE,GAME_PANEL_SCALE,1);
		gameAnchor.transform.localPosition = new Vector3(16,28,0);
	}
	
	// Use this for initialization
	void Start () {
		_instance = this;
		_uiRoot = GetComponent(typeof(UIRoot)) as UIRoot;
 		_uiCamera = (_uiRoot.transform.Find("Camera").GetComponent(typeof(Camera))as Camera);
		
		// This is overwritten almost at once, because ResetGameEnginePos sets manualHeight to the
		// screen height and recomputes it.
		pixelDist = 2f/_uiRoot.manualHeight;
		gameEngine = GameObject.Find("GameEngine").gameObject;
		gameAnchor = (gameEngine.transform.Find("Anchor")).gameObject;
		ResetGameEnginePos();
	}
	
	public void DisplayTestText(){
			Debug.Log("screen.height="+Screen.height+",uiroot height="+_uiRoot.manualHeight+", camera size="+_uiCamera.orthographicSize);
	}
	
	private void SetAutoScreenParams(){
		_uiRoot.manualHeight = Screen.height;
		pixelDist = 2f/_uiRoot.manualHeight;
		float wRate = 640*1.0f/Screen.width;
		float hRate = 960*1.0f/Screen.height;
		// The larger ratio wins, so whichever screen side is relatively shorter decides the camera
		// size.
		if(wRate>hRate){
			_uiCamera.orthographicSize =wRate;
		}else{
			_uiCamera.orthographicSize =hRate;
		}
		gameEngine.transform.localScale = new Vector3(2f/_uiRoot.manualHeight,2f/_uiRoot.manualHeight,2f/_uiRoot.manualHeight);
		if(AdBannerManager.WillDisplayAD()){
			// With an ad shown, the engine sits 85 root pixels higher than without one.
			gameEngine.transform.localPosition = new Vector3(-640f/_uiRoot.manualHeight,(GAME_ENGINE_Y_OFFSET+85)/_uiRoot.manualHeight,gameEngine.transform.localPosition.z);
		}else{
			gameEngine.transform.localPosition = new Vector3(-640f/_uiRoot.manualHeight,GAME_ENGINE_Y_OFFSET/_uiRoot.manualHeight,gameEngine.transform.localPosition.z);
		}
	}
	

	public float UICameraSize(){
		return _uiCamera.orthographicSize;
	}
	
	void Update () {
	}
}
