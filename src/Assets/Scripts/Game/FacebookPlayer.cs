using UnityEngine;

// The player's icon on the map (Player-Obj, beside the Stage<N> buttons, a UITexture): it stands at the next stage to
// play and shows the player's Facebook picture and first name (child PlayerName-Label).
public class FacebookPlayer : MonoBehaviour {
	
	private static FacebookPlayer _instance;
	
	// the picture shown until the Facebook one is loaded
	public Material _playerMDefault;
	
	private UILabel _nameLabel;
	private UITexture _profileTexture;
	private bool _initFlag = false;
	
	private const float GOTO_STAGE_TIME = 1f;
	
	void Start () {
		_instance = this;
		_nameLabel = transform.Find("PlayerName-Label").GetComponent(typeof(UILabel)) as UILabel;
		_profileTexture = GetComponent(typeof(UITexture)) as UITexture;
		_profileTexture.material = _playerMDefault;
	}
	
	// the map's stages are placed once every Start has run
	void Update () {
		if (!_initFlag) {
			SetToStagePosIm(StageManager.HighestStage + 1);
			_initFlag = true;
		}
	}
	
	public static FacebookPlayer GetInstance() {
		return _instance;
	}
	
	Vector3 StagePosition(int stage) {
		Vector3 pos = MapPanel.GetInstance().GetStagePosition(stage);
		return new Vector3(pos.x, pos.y, transform.localPosition.z);
	}
	
	public void SetToStagePosIm(int stage) {
		transform.localPosition = StagePosition(stage);
	}
	
	public void GotoStage(int stage) {
		iTween.MoveTo(gameObject, iTween.Hash("position", StagePosition(stage), "time", GOTO_STAGE_TIME, "islocal", true));
	}
	
	public void SetPlayerName(string name) {
		_nameLabel.text = name;
	}
	
	public void SetPlayerTexture(Texture2D t) {
		_profileTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		_profileTexture.material.mainTexture = t;
	}
}
