/*
 * Drives a scrolling stage map. It caches stageNum stage objects named Stage1, Stage2 and so on
 * under AAATempO. It scrolls the panel so a chosen stage is centred within clamped limits, and it
 * turns stages on or off by their distance from the view. Start fills the array and jumps to the
 * stage after StageManager.HighestStage, so that first jump uses the default yOffMin and yOffMax.
 * InitMaps is deferred to the first Update and then sets the clip range, the parent's depth and
 * the real scroll limits.
 */
using UnityEngine;

public class MapPanel : MonoBehaviour {

	public GameObject bossIconPrefab;
	private static MapPanel _instance;
	public static int STAGE_NUM = 360;
	private  GameObject playerObj;
 	public const int CAMERA_Z_BASE_DEPTH = 835;
	private  UIPanel  mapPanel;
	public GameObject contentWrapperObj;
	
	private GameObject[] stages;
	private UIPanel _dragPannel;
	
    //magicMapYOffset  should approat  to the pos that user top stage is at the center of the view,
    //while  stage bar  is attached under 'AAATempO'
	private int magicMapYOffset; 
	private bool _initFlag = false;

	public int stageNum = 160;

	/// <summary>
	/// These are defaults only; InitMaps replaces them from the screen height, after which yOffMin
	/// plus yOffMax is 30792.
	/// </summary>
	private float yOffMax = 29580;
	private float yOffMin = -70;
	/// <summary>
	/// A stage whose y, plus the panel's y, lies farther than this from zero is deactivated.
	/// </summary>
	private const int VISIBLE_GAP = 1000;
	
	// Use this for initialization
	void Start () {
		stages = new GameObject[stageNum];
		_instance = this;
		for(int i=0;i<stageNum;i++){
			// Find yields null for a missing child, so every StageN up to stageNum must exist or
			// Start throws here.
			stages[i] = (transform.Find("AAATempO").Find("Stage"+(i+1).ToString())).gameObject;
		}		
		_dragPannel = GetComponent(typeof(UIPanel))as UIPanel;
 		playerObj = (transform.Find("AAATempO").Find("Player-Obj")).gameObject;
		UpdateCloudMusk();
		GoStage(StageManager.HighestStage+1);
		mapPanel = GetComponent(typeof(UIPanel))as UIPanel;
		
 	}
	
	private void InitMaps(){
		
		mapPanel.clipRange = new Vector4(0, 0, 2000,  Screen.height*MyUIRoot.GetInstance().UICameraSize());
		// A screen taller than 3:2 takes its depth from the visible height, and any other screen
		// takes it from the width.
		if(Screen.height*2/3f>Screen.width){
			transform.parent.localPosition= new Vector3(0,0,835*(Screen.height*MyUIRoot.GetInstance().UICameraSize())/960);
		}else{
			transform.parent.localPosition= new Vector3(0,0,835*640/(Screen.width* MyUIRoot.GetInstance().UICameraSize()));
		}
		// Example: a screen 1334 high with camera size 1 gives 1334/2-641 = 26, so yOffMax becomes
		// 30766.
		yOffMin=Screen.height*MyUIRoot.GetInstance().UICameraSize()/2-641;
		yOffMax=30792-yOffMin;
		contentWrapperObj.transform.localPosition = new Vector3(0,magicMapYOffset,0);
		HideNoNeedStages();
	}
	
	// Update is called once per frame
	void Update () {
		if(!_initFlag){
			InitMaps();
			_initFlag=true;
		}
	
	}
	
	public void UpdateStageVisibility(){
		int i;
		for(i=0;i<stageNum;i++){
			// GoStage sets the panel's y to minus the scroll offset, so this sum is how far the
			// stage is from the scrolled position.
			if(Mathf.Abs(stages[i].transform.localPosition.y+transform.localPosition.y)>VISIBLE_GAP){
				stages[i].gameObject.SetActive(false);
			}else{
				stages[i].gameObject.SetActive(true);
				UpdateStageStatus(i+1);
			}
		}
	}

	/*专用于设计阶段，设计界面显示的关卡数多于代码中的stage数量，将编辑器中多出的关卡隐藏*/
	public void HideNoNeedStages(){
		// Starts past STAGE_NUM and hides consecutive StageN objects until the first missing name.
		int i = STAGE_NUM;
		while(true){
			if((transform.Find("AAATempO").Find("Stage"+(i+1).ToString())!=null)){
				(transform.Find("AAATempO").Find("Stage"+(i+1).ToString())).gameObject.SetActive(false);
				i++;
			}else{
				break;
			}
		}
	}

	public static MapPanel GetInstance(){
		return _instance;
	}
	
	public GameObject GetStageObject(int targetStage){
		// An out-of-range stage falls back to the first stage instead of throwing.
		if(targetStage<1||targetStage>stageNum){
			Debug.Log("MapPanel   GetStageObject  000");
			return stages[0];
		}
		return stages[targetStage-1];
	}

	public Vector3 GetStagePosition(int targetStage){
		if(targetStage<1||targetStage>stageNum){
			Debug.Log("MapPanel   GetStagePosition  000");
			return new Vector3(0,0,0);
		}
		return stages[targetStage-1].transform.localPosition;
	}

	public void GoStage(int targetStage){
		// The stage is capped at STAGE_NUM, then dropped if it falls outside 1..stageNum. With
		// stageNum 160, a target of 200 stays 200 and returns.
		if(targetStage>STAGE_NUM)
			targetStage = STAGE_NUM;
		if(targetStage < 1||targetStage>stageNum)
			return;
		if(!stages[targetStage-1].gameObject.active){
			stages[targetStage-1].gameObject.SetActive(true);
		}
		// The stage's y is scaled by the wrapper and then clamped. The panel moves by minus this
		// value and the clip centre by plus it, keeping the clip window over the stage.
		float yOffset = stages[targetStage-1].transform.localPosition.y*contentWrapperObj.transform.localScale.y;
		if(yOffset<yOffMin)
			yOffset=yOffMin;
		if(yOffset >yOffMax)
			yOffset = yOffMax;
		transform.localPosition = new Vector3(transform.localPosition.x,-yOffset, transform.localPosition.z);
		_dragPannel.clipRange = new Vector4(_dragPannel.clipRange.x, yOffset, _dragPannel.clipRange.z, _dragPannel.clipRange.w);
		UpdateCloudMusk();
		UpdateStageVisibility();
	}
	
	public void UpdateAllStageStatus(){
		// Stage 0 and stages above stageNum return early inside UpdateStageStatus.
		for(int stage=0;stage<=STAGE_NUM;stage++)
			UpdateStageStatus(stage);
	}
	
	public void UpdateStageStatus(int stage){
		if(stage < 1|| stage>stageNum)
			return;
		// Each stage object must carry a StageClickScript, or this line throws.
		StageClickScript stageScript = stages[stage-1].GetComponent(typeof(StageClickScript)) as StageClickScript;
		stageScript.UpdateStatus();
		UpdateCloudMusk();
	}

	public void UpdateCloudMusk(){
	}
}
