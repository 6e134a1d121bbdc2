using UnityEngine;

public class KingMapDeepBgObj : MonoBehaviour {

	public  GameObject mapObj;
	private Vector3 orgPos;
	public float SLOW_FACTOR=3;				//深海背景变化慢，有海天深远的效果

	// Use this for initialization
	void Start () {
		orgPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		transform.localPosition = new Vector3(orgPos.x,orgPos.y+mapObj.transform.localPosition.y/SLOW_FACTOR,orgPos.z);
	}
}
