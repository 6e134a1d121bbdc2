using UnityEngine;

public class MapSecScript : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnPress(bool press)
	{
		// Runs only on release, not on press.
		if(!press)
		{
			MapPanel.GetInstance().UpdateStageVisibility();
		}
	}
}
