/*
 * Moves a bonus pickup toward a fixed point and then adds one unit of time to the game. It rises 2
 * units per frame until a random frame between 10 and 19. Until frame 60 it then closes a growing
 * share of the remaining distance to (90, 700). Finally it calls GameEngine.AddTime(1) and
 * destroys itself.
 */
using UnityEngine;

/// <summary>
/// <逛俐。
/// </summary>
public class ClockBulet : MonoBehaviour
{
	private int _frames;
	
	// 逝标魄函炔
	private int WAIT_FRAMES = 20;
	
	private float _targetX;
	private float _targetY;
	private Vector3 _targetPos;
	private const int FLY_FRAMES = 60;
	
	private float _speedFacter;
	
	private int _aiIndex;
	
	/// <summary>
	/// 炮火遣迢魄函剩
	/// </summary>
	void Start ()
	{
		_frames = 0;
		_targetX = 90;
		_targetY = 700;
		
		WAIT_FRAMES = UnityEngine.Random.Range(10, 20);
		
		_targetPos = new Vector3(_targetX, _targetY, transform.localPosition.z);
	}
	
	/// <summary>
	/// 炮火遣速魄函剩
	/// </summary>
	void Update ()
	{
		_frames++;
		
		// 逝标
		if(_frames < WAIT_FRAMES)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 2, transform.localPosition.z);
		}
		// 天戎
		else if(_frames < FLY_FRAMES)
		{
			// The share starts at 0.01 and grows by 0.01 each flying frame, reaching 0.20 on the
			// twentieth, so the motion speeds up as it nears the target.
			_speedFacter += 0.01f;
			float dx = (_targetPos.x - transform.localPosition.x) * _speedFacter;
			float dy = (_targetPos.y - transform.localPosition.y) * _speedFacter;
			transform.localPosition = new Vector3(transform.localPosition.x + dx, transform.localPosition.y + dy, transform.localPosition.z);
		}
		// 秒宙
		else
		{
			ScoreBulet scoreBulet = GetComponent(typeof(ScoreBulet)) as ScoreBulet;
			
			GameEngine.GetInstance().AddTime(1);
			
			Destroy(gameObject);
		}
	}
}
