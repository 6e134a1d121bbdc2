/*
 * Debug label that shows, every frame, GameEngine's reflection test result for the cell set
 * through SetCoordinates.
 */
using UnityEngine;

public class CubeTestScript : MonoBehaviour {
	private int xCo;
	private int yCo;

	// Use this for initialization
	void Start () {
		this._label = GetComponent (typeof(UILabel)) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {
		this._label.transform.localScale = new Vector3 (18, 18, 1);
		this._label.text = "(" + xCo + "," + yCo + ")" + GameEngine.GetInstance ().GetCubeType (xCo, yCo) + ":" + GameEngine.GetInstance().CubeReflectionTest (xCo, yCo);
		// This assignment replaces the text set just above, so only the reflection test result is
		// shown.
		this._label.text = GameEngine.GetInstance().CubeReflectionTest (xCo, yCo);
		this._label.alpha = 1;
	}

	public void SetCoordinates(int x, int y){
		this.xCo = x;
		this.yCo = y;
	}

	private UILabel _label;
}
