using UnityEngine;

public class RoadBlockItemClick : MonoBehaviour {
	/// <summary>
	/// Block index is 1-based. The manager ignores values outside 1 to 8.
	/// </summary>
	public int _blockIndex = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		RoadBlockManager.GetInstance().NotifyBlockItemUnlockButtonClicked(_blockIndex);
	}
}
