/*
 * Opens a store page for one of six advertised apps when its object is clicked.
 * GlobalLeaderBoardPanel clones rows that carry this component and calls SetAppID on each. The ID
 * constants choose which fixed URL OnClick passes to Application.OpenURL.
 */
using UnityEngine;

public class AdsAppClick : MonoBehaviour
{
	public const int APP_ID_POP_STONE = 1;
	
	public const int APP_ID_POP_STAR = 2;
	
	public const int APP_ID_GALACTIC_GEM = 3;
	
	public const int APP_ID_SUPER_JEWEL_QUEST = 4;
	
	public const int APP_ID_JEWELSQUEST = 5;
	
	public const int APP_ID_HEX_MAZE = 6;
	
	/// <summary>
	/// Defaults to 0, which matches no case, so a row that never had SetAppID called does nothing
	/// on click.
	/// </summary>
	private int appid;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void SetAppID(int id)
	{
		appid = id;
	}
	
	void OnClick()
	{
		switch(appid)
		{
		case APP_ID_POP_STONE:
			Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=601229245");
			break;
		case APP_ID_POP_STAR:
			Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=627935167");
			break;
		case APP_ID_GALACTIC_GEM:
			Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=639101756");
			break;
		case APP_ID_SUPER_JEWEL_QUEST:
			Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=616727645");
			break;
		case APP_ID_JEWELSQUEST:
			Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=622336282");
			break;
		case APP_ID_HEX_MAZE:
			Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=645553475");
			break;
		}
		
	}
}
