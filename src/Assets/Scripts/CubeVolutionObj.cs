/*
 * Every CIRCLE_BIRTH_FRAME_GAP frames, starting with the first Update, spawns a circle from the
 * engine's prefab as a child at this object's origin. It then adds an inward or outward circle
 * script to it, chosen by volutionInFlag.
 */
using UnityEngine;

public class CubeVolutionObj : MonoBehaviour {
	
	public const int CIRCLE_BIRTH_FRAME_GAP = 60;
	
	public const float Y_SPEED = 3f;
	public const float ALPHA_SPEED = 0.5f;
	
	public const int SPRITE_DEPTH = 16;
	
	public const int VOLUTION_IN_START_SIZE = 100;
	public const int VOLUTION_IN_SCALE_SPEED = 25;
	public const int VOLUTION_OUT_SCALE_SPEED = 25;
	
	/// <summary>
	/// This is read at each spawn, so changing it affects only circles spawned later.
	/// </summary>
	public bool volutionInFlag = true;
	
	public Color inColor = new Color(0f,0f,1f,1f);
	public Color outColor = new Color(0f, 1f, 0f, 1f);
	
	private int _frameIndex;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// With a gap of 60, circles spawn on frames 0, 60, 120, and so on.
		if (_frameIndex % CIRCLE_BIRTH_FRAME_GAP == 0) {
			GameObject circleObj = (GameObject)Instantiate(GameEngine.GetInstance().volutionCirclePrefab);
			circleObj.transform.parent = this.transform;
			circleObj.transform.localPosition = new Vector3(0, 0, 0);
			
			if (volutionInFlag) {
				VolutionInCircleScript circleScript = circleObj.AddComponent<VolutionInCircleScript>();
			} else {
				VolutionOutCircleScript circleScript = circleObj.AddComponent<VolutionOutCircleScript>();
			}			
		}
		
		_frameIndex++;
	}
}
