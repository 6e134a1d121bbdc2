/*
 * Button components forward NGUI clicks to UIManager views, the leaderboard panels or the Game
 * Center connection. The panel components store themselves in a static field during Start so that
 * buttons can reach them through GetInstance. GlobalScoresButtone rebuilds the global leaderboard
 * grid, with a loading row and fixed ad rows, before it switches to view 9. MainView fits its top
 * and bottom groups to the screen height. It slides the stage view in and out in two tween legs,
 * each leg chained to the next by an iTween completion callback, and it shows a dimming sprite
 * behind the view.
 */
using UnityEngine;

public class AchievementButton : MonoBehaviour
{
	void OnClick()
	{
	}
}

public class BoostViewButton : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// Opens view 6, the same view that ChooseBoostButton opens.
		UIManager.GetInstance().ShowView(6);
	}
	
}

public class CharacterChooseButton : MonoBehaviour
{
	void OnClick()
	{
	}
}
public class ChooseBoostButton : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		UIManager.GetInstance().ShowView(6);
	}
}
public class ContinueGameButton : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
	}
}
public class GameCenterButton : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		GameCenterConnection.GetInstance().ShowLeaderboard();
	}
}
public class GameTitle : MonoBehaviour
{
	private UISprite _sprite;
	// Use this for initialization
	void Start () 
	{
		// The title sprite is picked once in Start, so a later language change does not update it.
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		
		if(LangManager.GetInstance().IsChinese())
		{
			// Chinese gets the Title sprite and every other language gets Title-en.
			_sprite.spriteName = "Title";
		}
		else
		{
			_sprite.spriteName = "Title-en";
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
public class GlobalLeaderBoardPanel : MonoBehaviour
{
	/// <summary>
	/// Set in Start, so GetInstance returns null until this component has started, and a second
	/// instance replaces the first.
	/// </summary>
	private static GlobalLeaderBoardPanel _instance;
	
	public GameObject itemPrefab;
	public GameObject adsItemPrefab;
	
	private UIGrid grid;
	
	void Start () 
	{
		_instance = this;
		// Requires a child named grid that carries a UIGrid; if the child is missing, Find returns
		// null and the GetComponent call throws.
		grid = (transform.Find("grid").GetComponent(typeof(UIGrid)) as UIGrid);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public static GlobalLeaderBoardPanel GetInstance()
	{
		return _instance;
	}
	
	/// <summary>
	/// Rebuilds the grid in three steps: it removes the old rows, adds one loading placeholder row
	/// and six fixed ad rows, then lays them out.
	/// </summary>
	public void ConstructLeaderBoard()
	{
		int childCount = grid.transform.childCount;
		// Destroy only takes effect at the end of the frame, so the children stay in place and
		// GetChild(i) stays valid for the whole loop.
		for(int i = 0; i < childCount; i++)
		{
			Destroy(grid.transform.GetChild(i).gameObject);
		}
		// Detaching takes the rows that are about to be destroyed out of the grid now, so the
		// Reposition calls only lay out the new rows.
		grid.transform.DetachChildren();
		grid.Reposition();
		
		
		GameObject go = (GameObject)Instantiate(adsItemPrefab);
		UILabel _name = (go.transform.Find("Name-Label").GetComponent(typeof(UILabel)) as UILabel);
		UILabel _price = (go.transform.Find("Price-Label").GetComponent(typeof(UILabel)) as UILabel);
		UISprite _icon = (go.transform.Find("App-Icon").GetComponent(typeof(UISprite)) as UISprite);
		UISprite _corner = (go.transform.Find("App-bookmark").GetComponent(typeof(UISprite)) as UISprite);
		// Parenting first and then resetting local scale and position puts the clone in grid
		// space, wherever Instantiate placed it.
		go.transform.parent = grid.transform;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.localPosition = new Vector3(0, 0, 0);
		
		_name.text = "LOADING... LEADBOARD...";
		// The placeholder text may wrap onto a second line.
		_name.maxLineCount = 2;
		
		// The placeholder row has no price, icon or badge, so those are made invisible rather than
		// removed; its AdsAppClick keeps ID 0, so clicking it does nothing.
		_price.alpha = 0;
		_icon.alpha = 0;
		_corner.alpha = 0;
		
		// Each following block repeats the same setup for one advertised app: name, price tag,
		// icon sprite, corner badge, and the AdsAppClick ID that picks the store link opened on
		// click.
		go = (GameObject)Instantiate(adsItemPrefab);
		_name = (go.transform.Find("Name-Label").GetComponent(typeof(UILabel)) as UILabel);
		_price = (go.transform.Find("Price-Label").GetComponent(typeof(UILabel)) as UILabel);
		_icon = (go.transform.Find("App-Icon").GetComponent(typeof(UISprite)) as UISprite);
		_corner = (go.transform.Find("App-bookmark").GetComponent(typeof(UISprite)) as UISprite);
		go.transform.parent = grid.transform;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.localPosition = new Vector3(0, 0, 0);
		_name.text = "Hex Maze";
		_price.text = "[FREE]";
		_icon.spriteName = "hex maze";
		_corner.spriteName = "new arrival";
		AdsAppClick  tempUrl = go.GetComponent(typeof(AdsAppClick))  as AdsAppClick; 
		tempUrl.SetAppID(AdsAppClick.APP_ID_HEX_MAZE);
		
		go = (GameObject)Instantiate(adsItemPrefab);
		_name = (go.transform.Find("Name-Label").GetComponent(typeof(UILabel)) as UILabel);
		_price = (go.transform.Find("Price-Label").GetComponent(typeof(UILabel)) as UILabel);
		_icon = (go.transform.Find("App-Icon").GetComponent(typeof(UISprite)) as UISprite);
		_corner = (go.transform.Find("App-bookmark").GetComponent(typeof(UISprite)) as UISprite);
		go.transform.parent = grid.transform;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.localPosition = new Vector3(0, 0, 0);
		_name.text = "Pop Stone";
		_price.text = "[FREE]";
		_icon.spriteName = "pop stone";
		_corner.spriteName = "free";
		tempUrl = go.GetComponent(typeof(AdsAppClick))  as AdsAppClick; 
		tempUrl.SetAppID(AdsAppClick.APP_ID_POP_STONE);
		
		go = (GameObject)Instantiate(adsItemPrefab);
		_name = (go.transform.Find("Name-Label").GetComponent(typeof(UILabel)) as UILabel);
		_price = (go.transform.Find("Price-Label").GetComponent(typeof(UILabel)) as UILabel);
		_icon = (go.transform.Find("App-Icon").GetComponent(typeof(UISprite)) as UISprite);
		_corner = (go.transform.Find("App-bookmark").GetComponent(typeof(UISprite)) as UISprite);
		go.transform.parent = grid.transform;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.localPosition = new Vector3(0, 0, 0);
		_name.text = "Pop Star HD FULL";
		_price.text = "[$0.99]";
		_icon.spriteName = "pop star";
		_corner.spriteName = "hot";
		tempUrl = go.GetComponent(typeof(AdsAppClick))  as AdsAppClick; 
		tempUrl.SetAppID(AdsAppClick.APP_ID_POP_STAR);
		
		go = (GameObject)Instantiate(adsItemPrefab);
		_name = (go.transform.Find("Name-Label").GetComponent(typeof(UILabel)) as UILabel);
		_price = (go.transform.Find("Price-Label").GetComponent(typeof(UILabel)) as UILabel);
		_icon = (go.transform.Find("App-Icon").GetComponent(typeof(UISprite)) as UISprite);
		_corner = (go.transform.Find("App-bookmark").GetComponent(typeof(UISprite)) as UISprite);
		go.transform.parent = grid.transform;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.localPosition = new Vector3(0, 0, 0);
		_name.text = "Galactic Gem";
		_price.text = "[FREE]";
		_icon.spriteName = "galactic gem";
		_corner.spriteName = "new arrival";
		tempUrl = go.GetComponent(typeof(AdsAppClick))  as AdsAppClick; 
		tempUrl.SetAppID(AdsAppClick.APP_ID_GALACTIC_GEM);
		
		go = (GameObject)Instantiate(adsItemPrefab);
		_name = (go.transform.Find("Name-Label").GetComponent(typeof(UILabel)) as UILabel);
		_price = (go.transform.Find("Price-Label").GetComponent(typeof(UILabel)) as UILabel);
		_icon = (go.transform.Find("App-Icon").GetComponent(typeof(UISprite)) as UISprite);
		_corner = (go.transform.Find("App-bookmark").GetComponent(typeof(UISprite)) as UISprite);
		go.transform.parent = grid.transform;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.localPosition = new Vector3(0, 0, 0);
		_name.text = "Super Jewels Quest";
		_price.text = "[FREE]";
		_icon.spriteName = "super jewels quest";
		_corner.spriteName = "free";
		tempUrl = go.GetComponent(typeof(AdsAppClick))  as AdsAppClick; 
		tempUrl.SetAppID(AdsAppClick.APP_ID_SUPER_JEWEL_QUEST);
		
		go = (GameObject)Instantiate(adsItemPrefab);
		_name = (go.transform.Find("Name-Label").GetComponent(typeof(UILabel)) as UILabel);
		_price = (go.transform.Find("Price-Label").GetComponent(typeof(UILabel)) as UILabel);
		_icon = (go.transform.Find("App-Icon").GetComponent(typeof(UISprite)) as UISprite);
		_corner = (go.transform.Find("App-bookmark").GetComponent(typeof(UISprite)) as UISprite);
		go.transform.parent = grid.transform;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.localPosition = new Vector3(0, 0, 0);
		_name.text = "JewelsQuest!";
		_price.text = "[$0.99]";
		_icon.spriteName = "jewelsquest";
		_corner.spriteName = "hot";
		tempUrl = go.GetComponent(typeof(AdsAppClick))  as AdsAppClick; 
		tempUrl.SetAppID(AdsAppClick.APP_ID_JEWELSQUEST);
		
		// Lays out all seven rows: the placeholder plus the six ad rows.
		grid.Reposition();
	}
}
public class GlobalScoresButtone : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// The rows are built before view 9 is shown, so the panel must already have run Start;
		// otherwise GetInstance returns null.
		GlobalLeaderBoardPanel.GetInstance().ConstructLeaderBoard();
		UIManager.GetInstance().ShowView(9);
		
	}
}
public class LocalLeaderBoardPanel : MonoBehaviour
{
	private static LocalLeaderBoardPanel _instance;
	
	public GameObject itemPrefab;
	
	private UIGrid grid;
	
	void Start () 
	{
		_instance = this;
		grid = (transform.Find("grid").GetComponent(typeof(UIGrid)) as UIGrid);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public static LocalLeaderBoardPanel GetInstance()
	{
		return _instance;
	}
	
	public void ConstructLeaderBoard()
	{
		// Only empties the grid, using the same deferred Destroy followed by DetachChildren as the
		// global panel.
		int childCount = grid.transform.childCount;
		for(int i = 0; i < childCount; i++)
		{
			Destroy(grid.transform.GetChild(i).gameObject);
		}
		grid.transform.DetachChildren();
		grid.Reposition();
	}
}
public class LocalScoresButton : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		LocalLeaderBoardPanel.GetInstance().ConstructLeaderBoard();
		
	}
}
public class MainView : MonoBehaviour
{
	private static MainView _instance;
	
	public UISprite blackBg;
	
	public GameObject stageViewObj, stagePassObj, topObjs, bottomObjs;
	
	/// <summary>
	/// Length of each leg of the two-leg slide, so a full show or hide takes 0.4 seconds.
	/// </summary>
	public const float STAGE_VIEW_TWEEN_TIME = 0.2f;
	
	/// <summary>
	/// Inspector positions captured in Start before ResetPos moves the groups, so repeated ResetPos
	/// calls do not stack offsets.
	/// </summary>
	private Vector3 origPosTop, origPosBottom;
	
	/// <summary>
	/// Horizontal distance at which the stage view waits off screen before and after a slide.
	/// </summary>
	private const int HIDE_OFFSET_X = 800;
	
	private bool stageViewShow, stagePassShow;
	
	/// <summary>
	/// boundValue is the overshoot in local units: the stage view slides past its resting point by
	/// this much before it settles.
	/// </summary>
	private float tweenTime = 0.66f, boundValue = 20f;
	public static MainView GetInstance()
	{
		return _instance;
	}
	
	void Start () 
	{
		_instance = this;
		
		HideBlackBg();
		origPosTop = topObjs.transform.localPosition;
		origPosBottom = bottomObjs.transform.localPosition;
		
		ResetPos();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void ResetPos()
	{
		// Example: if Screen.height times the camera size is 1136, then off is (1136 - 960) / 2 =
		// 88. The top group rises 88, and the bottom group drops 88, or drops only 3 when an ad
		// banner will be shown (+85).
		float off = ((float)Screen.height * MyUIRoot.GetInstance().UICameraSize() - 960f) / 2;
		topObjs.transform.localPosition = new Vector3(topObjs.transform.localPosition.x, origPosTop.y + off, topObjs.transform.localPosition.z);
		bottomObjs.transform.localPosition = new Vector3(bottomObjs.transform.localPosition.x, origPosBottom.y - off + (AdBannerManager.WillDisplayAD() ? 85 : 0), bottomObjs.transform.localPosition.z);
	}
	
	public void ShowStageView()
	{
		stageViewShow = true;
		PlayGameButton.GetInstance().ResetHeartBullet();
		ShowBlackBg(0.6f);
		
		
		JMBoosterPanel.GetInstance().UpdateAllBoosterStatus();
		
		// Snaps the panel to the left off-screen position, so every show slides in from the left
		// wherever the panel was parked.
		stageViewObj.transform.localPosition = new Vector3(-HIDE_OFFSET_X, 0, stageViewObj.transform.localPosition.z);
		// iTween calls the onComplete method by name on this object, so renaming a TweenComplete
		// method breaks the chain; this first leg overshoots to +boundValue.
		iTween.MoveTo(stageViewObj.gameObject, iTween.Hash("position", new Vector3(boundValue, 0, stageViewObj.transform.localPosition.z), "time", STAGE_VIEW_TWEEN_TIME, "islocal", true, "onComplete", "ShowStageViewTweenComplete1", "onCompleteTarget", gameObject));
	}
	
	void ShowStageViewTweenComplete1()
	{
		// The second leg settles back from the overshoot to x = 0.
		iTween.MoveTo(stageViewObj.gameObject, iTween.Hash("position", new Vector3(0, 0, stageViewObj.transform.localPosition.z), "time", STAGE_VIEW_TWEEN_TIME, "islocal", true, "onComplete", "ShowStageViewTweenComplete2", "onCompleteTarget", gameObject));
	}
	
	void ShowStageViewTweenComplete2()
	{
	}
	
	public void HideStageView()
	{
		// The flag guard stops a repeated hide from restarting the slide-out; ShowStageView has no
		// such guard.
		if(!stageViewShow) return;
		stageViewShow = false;
		
		HideBlackBg();
		
		// Backs off to -boundValue, and the callback then carries the panel out to the right, so
		// it leaves on the side opposite to where it entered.
		iTween.MoveTo(stageViewObj.gameObject, iTween.Hash("position", new Vector3(-boundValue, 0, stageViewObj.transform.localPosition.z), "time", STAGE_VIEW_TWEEN_TIME, "islocal", true, "onComplete", "HideStageViewTweenComplete1", "onCompleteTarget", gameObject));
	}
	
	void HideStageViewTweenComplete1()
	{
		iTween.MoveTo(stageViewObj.gameObject, iTween.Hash("position", new Vector3(HIDE_OFFSET_X, 0, stageViewObj.transform.localPosition.z), "time", STAGE_VIEW_TWEEN_TIME, "islocal", true, "onComplete", "HideStageViewTweenComplete2", "onCompleteTarget", gameObject));
	}
	
	void HideStageViewTweenComplete2()
	{
		// Parks the panel far outside the visible area once the slide-out ends.
		stageViewObj.transform.localPosition = new Vector3(1136, -1136, stageViewObj.transform.localPosition.z);
	}
	
	public bool IsStageViewShow()
	{
		return stageViewShow;
	}

	public void ShowStagePassView()
	{
		stagePassShow = true;
		// The stage pass view appears and disappears at once, with no tween and no dimmer.
		stagePassObj.transform.localPosition = new Vector3(0, 0, stagePassObj.transform.localPosition.z);
	}
	
	public void HideStagePassView()
	{
		stagePassShow = false;
		stagePassObj.transform.localPosition = new Vector3(-1136, -1136, stagePassObj.transform.localPosition.z);
	}
	
	public bool IsStagePassViewShow()
	{
		return stagePassShow;
	}
	
	/// <summary>
	/// Activates the dimmer and sets its opacity; ShowStageView uses 0.6.
	/// </summary>
	public void ShowBlackBg(float a)
	{
		blackBg.gameObject.SetActive(true);
		blackBg.alpha = a;
	}
	
	public void HideBlackBg()
	{
		blackBg.gameObject.SetActive(false);
	}
}
