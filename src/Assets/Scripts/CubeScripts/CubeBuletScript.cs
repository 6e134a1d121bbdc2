/*
 * Animates a score token that drifts upward for a short random wait, then homes toward the fixed
 * point (-275, 431). On its hundredth Update it credits its ScoreBulet score to the user's corns,
 * plays a sound and destroys itself. All timing counts frames, not seconds.
 */
using UnityEngine;

public class CubeBuletScript : MonoBehaviour
{
	#region private properties　
	private int _frames;
	private float _targetX;
	private float _targetY;
	private Vector3 _targetPos;
	private const int FLY_FRAMES = 100;
	private float _speedFacter;
	private int _aiIndex;
	private int WAIT_FRAMES = 30;
	#endregion
	
	#region "monobehaviour methods"
	// Use this for initialization
	void Start ()
	{
		_frames = 0;
		_targetY = 431f;
		_targetX = -275f;
		 
		// Integer Random.Range excludes the maximum, so this is 10 to 19 and the rise covers 9 to
		// 18 Update calls.
		WAIT_FRAMES = Random.Range(10,20);
		_targetPos = new Vector3(_targetX, _targetY, this.transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update ()
	{
		_frames++;
		
		
		if (_frames < WAIT_FRAMES) {
			this.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y+2, transform.localPosition.z);
		} else if (_frames < FLY_FRAMES) {
			
			// Each flight frame moves a growing fraction of the remaining distance, 0.01 on the
			// first and 0.02 on the next, so the token speeds up as it closes in; spinning starts
			// on the eleventh flight frame.
			_speedFacter += 0.01f;
			float xSpeed = (_targetPos.x - transform.localPosition.x) * _speedFacter;
			float ySpeed = (_targetPos.y - transform.localPosition.y) * _speedFacter;
			this.transform.localPosition = new Vector3(transform.localPosition.x+xSpeed, transform.localPosition.y+ySpeed, transform.localPosition.z);
			
			if (_frames > WAIT_FRAMES+10) {
				this.transform.Rotate(new Vector3(0,1,0), 26);
			}
			
		} else {
			
			ScoreBulet item = this.GetComponent(typeof(ScoreBulet)) as ScoreBulet;
			UserManager.GetInstance().AddCorns(item.GetScore());
			
			MusicManager.GetInstance().PlaySE((int)MusicManager.SOUND_BULLET, FLY_FRAMES, 2);
			
			Destroy(this.gameObject);
		}
		
	}
	#endregion
}
