/*
 * Plays the start-up logo sequence frame by frame. After a delay it spawns one dot every 5 frames,
 * up to StartUPLogo.LOGO_DOTS_NUM dots. Each dot starts at a random x below the view and is sent
 * toward its row of StartUPLogo.logoDotsPosition. 100 frames after the last spawn, every dot is
 * ramped down, and level 1 loads once no "LogoDot(Clone)" object remains. A touch that ends before
 * the ramp-down loads level 1 at once.
 */
using UnityEngine;

public class FireLogo : MonoBehaviour {
	
	public GameObject logoDotPrefab;
	
	private GameObject[] logoDots;
	
	private const int DELAY_FRAME_COUNT = 30;
	private const int LAST_FRAME_COUNT = 100;
	
	private const int DOT_TIME_GAPE_BY_FRAME = 5;
	
	private const float START_Y_POSITION = -7f;
	private const float START_X_POSITION = -3f;
	
	/// <summary>
	/// Starts at -30, so the early return runs until the counter passes 0, and the first real frame
	/// has frame_index 1.
	/// </summary>
	private int frame_index = (-1)*DELAY_FRAME_COUNT;
	
	private bool rampDown = false;
	
	// Use this for initialization
	void Start () {
		logoDots = new GameObject[StartUPLogo.LOGO_DOTS_NUM];
	}
	
	// Update is called once per frame
	void Update () {
		
		if (frame_index <= 0)
		{
			frame_index++;
			return;
		}
		
		if ((frame_index <= DOT_TIME_GAPE_BY_FRAME*StartUPLogo.LOGO_DOTS_NUM) &&
			(frame_index % DOT_TIME_GAPE_BY_FRAME == 0))
		{		
			GameObject obj = GameObject.Instantiate(logoDotPrefab) as GameObject;
			// Frame 5 fills slot 0, frame 10 fills slot 1, and the last slot is filled at frame 5
			// * LOGO_DOTS_NUM.
			logoDots[frame_index / DOT_TIME_GAPE_BY_FRAME - 1] = obj;
			
			DotMoveTo dot = obj.GetComponent(typeof(DotMoveTo)) as DotMoveTo;
			dot.SetTarget(StartUPLogo.logoDotsPosition[frame_index / DOT_TIME_GAPE_BY_FRAME - 1 , 0] , 
						  StartUPLogo.logoDotsPosition[frame_index / DOT_TIME_GAPE_BY_FRAME - 1 , 1] , 
						  0);
			obj.transform.localScale = new Vector3(1f , 1f , 1f);
			obj.transform.localPosition = new Vector3(Random.Range(3.0f , -3f) , START_Y_POSITION , 0);
		}
		
		if (frame_index > DOT_TIME_GAPE_BY_FRAME*StartUPLogo.LOGO_DOTS_NUM + LAST_FRAME_COUNT && !rampDown)
		{
			// Every slot is filled by this point, because the spawn phase ends before this frame
			// threshold.
			for (int i = 0 ; i < StartUPLogo.LOGO_DOTS_NUM ; i++)
			{
				DotMoveTo dot = logoDots[i].GetComponent(typeof(DotMoveTo)) as DotMoveTo;
				dot.RampDown();
			}
			
			rampDown = true;
		}
		
		if (rampDown)
		{
			// Each dot destroys itself 150 frames after RampDown, so this lookup returns null once
			// all the clones are gone.
			GameObject obj = GameObject.Find("LogoDot(Clone)");
			
			if (obj == null)
			{			
				Debug.Log("Load Level 1");
				
				Application.LoadLevel(1);
			}
			
			// Returning here skips the frame counter and the touch check while the ramp-down runs.
			return;
		}
		
		frame_index++;
		
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				Application.LoadLevel(1);
			}
		}
	}
}
