/*
 * Builds a column of clouds up the map at start. The template cloud placed in the scene becomes
 * the first cloud, and copies are stacked upward with random size and alpha until MAX_POS is
 * passed. Start also publishes the instance, so GetInstance returns null until Start has run.
 */
using UnityEngine;

public class MapCloudManager : MonoBehaviour {
	private static MapCloudManager _instance;
	public GameObject cloudBaseObj;
	public int startPos=1500;
	public int cloudSizeMin=400;
	public int cloudSizeMax=600;
	public float cloudAlphaMin=0.5f;
	public float cloudAlphaMax=0.9f;

	public int MAX_POS=9700;
	public int yAboveTopStage = 800;
	// Use this for initialization
	public static MapCloudManager GetInstance(){
		return _instance;
	}
	void Start () {
		_instance=this;
		InitAllClouds();
	}
	
	/// <summary>
	/// Each step rises by half the new cloud's size, so integer sizes of 400 to 599 give gaps of
	/// 200 to 299. The loop tests before advancing, so starting from 1500 the last cloud can sit up
	/// to 299 units above 9700.
	/// </summary>
	public void InitAllClouds(){
		float currPos = startPos;
		int size=0;
		int index=1;
		GameObject tmpObj;
		GameObject parent;
		UISprite tmpSprite;
		int cloudGap;
		float alpha;
		parent = cloudBaseObj.transform.parent.gameObject;

		alpha = Random.Range(cloudAlphaMin,cloudAlphaMax);
		size=Random.Range(cloudSizeMin,cloudSizeMax);
		cloudBaseObj.transform.localPosition = new Vector3(0,currPos,0);
		cloudBaseObj.transform.localScale = new Vector3(size,size,1);
		// Names are padded to two digits (cloud01, cloud02, …), so index 100 or more gives three
		// digits.
		cloudBaseObj.name="cloud"+index.ToString("00");

		tmpSprite = cloudBaseObj.GetComponent(typeof(UISprite)) as UISprite;
		tmpSprite.alpha=alpha;

	
		while(currPos<MAX_POS){
			alpha = Random.Range(cloudAlphaMin,cloudAlphaMax);
			size=Random.Range(cloudSizeMin,cloudSizeMax);
			cloudGap = size/2;
			currPos+=cloudGap;
			// Each copy is taken from the already-configured template and reparented under the
			// template's parent, so localPosition is in the same space.
			tmpObj = GameObject.Instantiate(cloudBaseObj)as GameObject;
			index++;
			tmpObj.transform.parent =parent.transform;
			tmpObj.name="cloud"+index.ToString("00");
			tmpObj.transform.localPosition = new Vector3(0,currPos,0);
			tmpObj.transform.localScale = new Vector3(size,size,1);
			
			tmpSprite = tmpObj.GetComponent(typeof(UISprite)) as UISprite;
			tmpSprite.alpha=alpha;
		}
	}

	void Update () {
	}
}
