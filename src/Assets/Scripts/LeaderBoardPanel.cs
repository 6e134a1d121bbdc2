/*
 * Fills a scrollable grid with one row per score and shows or hides a sibling loading panel around
 * it. ClearScores destroys the existing rows and shows the loading panel at full scale. ShowScores
 * adds a row per score, repositions the grid and hides the loading panel by scaling it to zero.
 * Both methods depend on Start having found the grid child and the Loading-Panel under the parent.
 */
using UnityEngine;

public class LeaderBoardPanel : MonoBehaviour
{
	private static LeaderBoardPanel _instance;
	
	private UIGrid _grid;
	
	public GameObject ScoreItemPrefab;
	
	private UIPanel _loadingPanel;
	
	private UIDraggablePanel _dragPanel;
	
	// Use this for initialization
	void Start () 
	{
		_instance = this;
		_grid = ((transform.Find("grid")).GetComponent(typeof(UIGrid)) as UIGrid);
		_loadingPanel = ((transform.parent.Find("Loading-Panel")).GetComponent(typeof(UIPanel)) as UIPanel);
		_dragPanel = transform.GetComponent(typeof(UIDraggablePanel)) as UIDraggablePanel;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public static LeaderBoardPanel GetInstance()
	{
		return _instance;
	}
	
	public void ShowScores(UnityEngine.SocialPlatforms.IScore[] scores)
	{
		Debug.Log("ShowScores  enter   scores count=");
		
		GameObject scoreItem;
		UILabel idlabel, scorelabel;
		UnityEngine.SocialPlatforms.Impl.Score temp;
		foreach(UnityEngine.SocialPlatforms.IScore score in scores)
		{
			// The cast requires every score to be the Impl.Score type; any other IScore
			// implementation throws InvalidCastException.
			temp = (UnityEngine.SocialPlatforms.Impl.Score)score;
			scoreItem = Instantiate(ScoreItemPrefab) as GameObject;
			scoreItem.transform.parent = _grid.transform;
			scoreItem.transform.localScale = new Vector3(1, 1, 1);
			
			idlabel = (scoreItem.transform.Find("ID-Label").GetComponent(typeof(UILabel)) as UILabel);
			scorelabel = (scoreItem.transform.Find("Score-Label").GetComponent(typeof(UILabel)) as UILabel);
			// Each row shows the raw user ID and the platform's preformatted score text.
			idlabel.text = temp.userID;
			scorelabel.text = temp.formattedValue;
		}
		
		_grid.Reposition();
		// Zero scale hides the loading panel without deactivating it.
		_loadingPanel.transform.localScale = new Vector3(0, 0, 0);
		
	}
	public void ClearScores()
	{
		int childCount = _grid.transform.childCount;
		for(int i = 0; i < childCount; i++)
		{
			GameObject obj = _grid.transform.GetChild(i).gameObject;
			Destroy(obj);
		}
		_loadingPanel.transform.localScale = new Vector3(1, 1, 1);
	}
}
