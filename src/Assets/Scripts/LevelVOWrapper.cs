using UnityEngine;

public class LevelVOWrapper : MonoBehaviour {

	private LevelVO levelValue;
	
	public LevelVO LevelValue{
		set{ levelValue = value;}
		get{ return levelValue;}
	}	

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
