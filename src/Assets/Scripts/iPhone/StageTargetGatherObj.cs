using UnityEngine;

public class StageTargetGatherObj : MonoBehaviour {
	public GameObject gatherObj;
	public GameObject bossObj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowBoss()
	{
		gatherObj.SetActive(false);
		bossObj.SetActive(true);
	}
	public void ShowGather()
	{
		gatherObj.SetActive(true);
		bossObj.SetActive(false);
	}
}
