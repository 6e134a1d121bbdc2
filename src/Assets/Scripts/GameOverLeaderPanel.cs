/*
 * Rebuilds a grid of rows on demand: ConstructLeaderBoard clears the grid, adds one loading
 * placeholder row and six promoted-app rows built from adsItemPrefab, then asks the grid to lay
 * them out. The grid is looked up in Start, so the panel must have started before
 * ConstructLeaderBoard is called. The static instance is also only set from that point. Each app
 * row is the same prefab filled with a name, a price, an icon sprite name, a tag sprite name and
 * an ID handed to its AdsAppClick.
 */
using UnityEngine;

public class GameOverLeaderPanel : MonoBehaviour {
	
	/// <summary>
	/// Set in Start; GetInstance returns null before this panel has started.
	/// </summary>
	private static GameOverLeaderPanel _instance;
	
	public GameObject itemPrefab;
	
	public GameObject adsItemPrefab;
	
	private UIGrid grid;
	
	// Use this for initialization
	void Start () {
		_instance = this;
		// The child must be named exactly "grid"; Transform.Find returns null otherwise and
		// GetComponent then throws.
		grid = transform.Find ("grid").GetComponent (typeof(UIGrid)) as UIGrid;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static GameOverLeaderPanel GetInstance() {
		return _instance;
	}
	
	public void ConstructLeaderBoard() {
		// Destroy only takes effect at the end of the frame, so childCount stays fixed during this
		// loop and every child is queued.
		for (int i=0; i<grid.transform.childCount; i++) {
			Destroy (grid.transform.GetChild(i).gameObject);
		}
		// The destroyed children still exist this frame, so detaching them keeps them out of the
		// Reposition below and out of the new layout.
		grid.transform.DetachChildren();
		grid.Reposition();
		
		GameObject item = (GameObject)Instantiate(adsItemPrefab);
		// The prefab must have children named Name-Label, Price-Label, App-Icon and App-bookmark,
		// and an AdsAppClick component for the app rows, or these lookups throw.
		UILabel nameLabel = item.transform.Find ("Name-Label").GetComponent (typeof(UILabel)) as UILabel;
		UILabel priceLabel = item.transform.Find ("Price-Label").GetComponent (typeof(UILabel)) as UILabel;
		UISprite appicon = item.transform.Find ("App-Icon").GetComponent (typeof(UISprite)) as UISprite;
		UISprite newTag = item.transform.Find ("App-bookmark").GetComponent (typeof(UISprite)) as UISprite;

		// Parenting keeps the world transform, so local scale and position are reset afterwards;
		// the grid places the row on Reposition.
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1, 1, 1);
		item.transform.localPosition = new Vector3(0, 0, 0);
		// The placeholder shows only text, on up to two lines. Price, icon and tag are hidden by
		// zero alpha but still present.
		nameLabel.text = "LOADING... LEADBOARD...";
		nameLabel.maxLineCount = 2;
		priceLabel.alpha = 0;
		appicon.alpha = 0;
		newTag.alpha = 0;
		
		
		// Each following block repeats the same lookups on a fresh instance; only the text, sprite
		// names and app ID change.
		item = (GameObject)Instantiate(adsItemPrefab);
		nameLabel = item.transform.Find ("Name-Label").GetComponent (typeof(UILabel)) as UILabel;
		priceLabel = item.transform.Find ("Price-Label").GetComponent (typeof(UILabel)) as UILabel;
		appicon = item.transform.Find ("App-Icon").GetComponent (typeof(UISprite)) as UISprite;
		newTag = item.transform.Find ("App-bookmark").GetComponent (typeof(UISprite)) as UISprite;
		
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1, 1, 1);
		item.transform.localPosition = new Vector3(0, 0, 0);
		nameLabel.text = "Hex Maze";
		priceLabel.text = "[FREE]";
		appicon.spriteName = "hex maze";
		newTag.spriteName = "new arrival";
		AdsAppClick appClick = item.GetComponent (typeof(AdsAppClick)) as AdsAppClick;
		// App IDs go 6, 1, 2, 3, 4, 5 in row order, so a row's ID does not follow its position.
		appClick.SetAppID (6);
		
		item = (GameObject)Instantiate(adsItemPrefab);
		nameLabel = item.transform.Find ("Name-Label").GetComponent (typeof(UILabel)) as UILabel;
		priceLabel = item.transform.Find ("Price-Label").GetComponent (typeof(UILabel)) as UILabel;
		appicon = item.transform.Find ("App-Icon").GetComponent (typeof(UISprite)) as UISprite;
		newTag = item.transform.Find ("App-bookmark").GetComponent (typeof(UISprite)) as UISprite;
		
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1, 1, 1);
		item.transform.localPosition = new Vector3(0, 0, 0);
		nameLabel.text = "Pop Stone";
		priceLabel.text = "[FREE]";
		appicon.spriteName = "pop stone";
		newTag.spriteName = "free";
		appClick = item.GetComponent (typeof(AdsAppClick)) as AdsAppClick;
		appClick.SetAppID (1);
		
		item = (GameObject)Instantiate(adsItemPrefab);
		nameLabel = item.transform.Find ("Name-Label").GetComponent (typeof(UILabel)) as UILabel;
		priceLabel = item.transform.Find ("Price-Label").GetComponent (typeof(UILabel)) as UILabel;
		appicon = item.transform.Find ("App-Icon").GetComponent (typeof(UISprite)) as UISprite;
		newTag = item.transform.Find ("App-bookmark").GetComponent (typeof(UISprite)) as UISprite;
		
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1, 1, 1);
		item.transform.localPosition = new Vector3(0, 0, 0);
		nameLabel.text = "Pop Star HD FULL";
		priceLabel.text = "[$0.99]";
		appicon.spriteName = "pop star";
		newTag.spriteName = "hot";
		appClick = item.GetComponent (typeof(AdsAppClick)) as AdsAppClick;
		appClick.SetAppID (2);

		item = (GameObject)Instantiate(adsItemPrefab);
		nameLabel = item.transform.Find ("Name-Label").GetComponent (typeof(UILabel)) as UILabel;
		priceLabel = item.transform.Find ("Price-Label").GetComponent (typeof(UILabel)) as UILabel;
		appicon = item.transform.Find ("App-Icon").GetComponent (typeof(UISprite)) as UISprite;
		newTag = item.transform.Find ("App-bookmark").GetComponent (typeof(UISprite)) as UISprite;
		
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1, 1, 1);
		item.transform.localPosition = new Vector3(0, 0, 0);
		nameLabel.text = "Galactic Gem";
		priceLabel.text = "[FREE]";
		appicon.spriteName = "galactic gem";
		newTag.spriteName = "new arrival";
		appClick = item.GetComponent (typeof(AdsAppClick)) as AdsAppClick;
		appClick.SetAppID (3);
		
		item = (GameObject)Instantiate(adsItemPrefab);
		nameLabel = item.transform.Find ("Name-Label").GetComponent (typeof(UILabel)) as UILabel;
		priceLabel = item.transform.Find ("Price-Label").GetComponent (typeof(UILabel)) as UILabel;
		appicon = item.transform.Find ("App-Icon").GetComponent (typeof(UISprite)) as UISprite;
		newTag = item.transform.Find ("App-bookmark").GetComponent (typeof(UISprite)) as UISprite;
		
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1, 1, 1);
		item.transform.localPosition = new Vector3(0, 0, 0);
		nameLabel.text = "Super Jewels Quest";
		priceLabel.text = "[FREE]";
		appicon.spriteName = "super jewels quest";
		newTag.spriteName = "free";
		appClick = item.GetComponent (typeof(AdsAppClick)) as AdsAppClick;
		appClick.SetAppID (4);
		
		
		item = (GameObject)Instantiate(adsItemPrefab);
		nameLabel = item.transform.Find ("Name-Label").GetComponent (typeof(UILabel)) as UILabel;
		priceLabel = item.transform.Find ("Price-Label").GetComponent (typeof(UILabel)) as UILabel;
		appicon = item.transform.Find ("App-Icon").GetComponent (typeof(UISprite)) as UISprite;
		newTag = item.transform.Find ("App-bookmark").GetComponent (typeof(UISprite)) as UISprite;
		
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1, 1, 1);
		item.transform.localPosition = new Vector3(0, 0, 0);
		nameLabel.text = "JewelsQuest!";
		priceLabel.text = "[$0.99]";
		appicon.spriteName = "jewelsquest";
		newTag.spriteName = "hot";
		appClick = item.GetComponent (typeof(AdsAppClick)) as AdsAppClick;
		appClick.SetAppID (5);
		
		// One final layout pass places all seven rows at once.
		grid.Reposition();
	}
}
