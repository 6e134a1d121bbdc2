/*
 * Sends a booster straight up at 900 units per second and destroys each cube it passes over. Start
 * counts it in FlyingPropsNum. Each frame below the top limit, it clears the cube under its
 * current position. Past the limit, it uses boost 4, resets all boosters, decrements the counter
 * and resets the background block flags.
 */
using UnityEngine;

public class Props4Script : MonoBehaviour {
	
	private int _xCo;
	private int _yCo;
	
	private const float TWEEN_TIME = 0.8f;
	private const int SPEED = 900;
	private const int MAGIC_NUM = 40;
	
	// Use this for initialization
	void Start () {
		GameEngine.GetInstance().FlyingPropsNum ++;
	}
	
	// Update is called once per frame
	void Update () {
		
		transform.localPosition = new Vector3(transform.localPosition.x,
												transform.localPosition.y + SPEED * Time.deltaTime,
												transform.localPosition.z);
		
		// The top limit is ten rows above the current window start plus 40. For example, with
		// tileHeight 80 and CurrentWindowStartRow 2, the limit is 800 + 40 + 160 = 1000.
		if(transform.localPosition.y > (GameEngine.GetInstance().tileHeight * 10 + MAGIC_NUM + (GameEngine.GetInstance().CurrentWindowStartRow) * GameEngine.GetInstance().tileHeight)
			)
		{
			GameBottomBannerView.GetInstance().UseBoost(4);
			Destroy(this.gameObject);
			GameBottomBannerView.GetInstance().ResetAllBoosters();
			GameEngine.GetInstance().FlyingPropsNum --;
			
			GameEngine.GetInstance().ResetBackgroundBlockFlags();
		}
		else 
		{
			// Position is converted to grid cells by truncating division. For example, y = 250
			// with tileHeight 80 gives 3. The row is passed first and the column second.
			GameEngine.GetInstance().DestroyCubeByBooster((int)(transform.localPosition.y/GameEngine.GetInstance().tileHeight),
					(int)(transform.localPosition.x/GameEngine.GetInstance().tileWidth));
		}
		
	}
	
	public void SetXY(int xx, int yy)
	{
		this._xCo = xx;
		this._yCo = yy;
	}
}
