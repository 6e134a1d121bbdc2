/*
 * Shows a fading score-multiplier badge and supplies the multiplier to scoring. Update measures
 * the milliseconds since scoreSetTime. Past 10000 it clears the factor and hides the badge;
 * otherwise it fades the badge and picks the x2 to x5 sprite with a splash. GetScoreFactor returns
 * 1 whenever no factor is active.
 */
using UnityEngine;
using System;

public class TotemPanel : MonoBehaviour
{
	private static TotemPanel _instance;
	
	private UISprite _totemSprite;
	private ParticleEmitter _totemEye1;
	private ParticleEmitter _totemEye2;
	
	private int scoreFactor;
	/// <summary>
	/// Milliseconds a factor stays active after scoreSetTime.
	/// </summary>
	private const int FACTOR_LAST_TIME = 10000;
	private DateTime scoreSetTime;
	
	private UISprite _scoreFactorSprite;
	private ScoreFactorSplash _splashSprite;
	
	// Use this for initialization
	void Start () {
		
		_instance = this;
		
		_totemSprite = ((transform.Find("Sprite (TotemGreen)")).GetComponent(typeof(UISprite)) as UISprite);
		
		_totemEye1 = ((transform.Find("TotemEyeFireLeft")).GetComponent(typeof(ParticleEmitter)) as ParticleEmitter);
		_totemEye2 = ((transform.Find("TotemEyeFireRight")).GetComponent(typeof(ParticleEmitter)) as ParticleEmitter);
		
		_scoreFactorSprite = ((transform.Find("Sprite (x2)")).GetComponent(typeof(UISprite)) as UISprite);
		scoreFactor = 0;
		
		_scoreFactorSprite.alpha = 0;
		
		_splashSprite = ((_scoreFactorSprite.GetComponent(typeof(ScoreFactorSplash)) as ScoreFactorSplash));
		
		_splashSprite.Splash(false);
		
		ShowTotem(-1);
	
	}
	
	// Update is called once per frame
	void Update () {
		
		DateTime curr = DateTime.Now;
		// While scoreSetTime still holds its default DateTime value, dif is huge, so the first
		// branch runs and the factor stays 0.
		float dif = (float)(curr.Subtract(scoreSetTime).TotalMilliseconds);
		if(dif > FACTOR_LAST_TIME) 
		{
			_scoreFactorSprite.alpha = 0f;
			scoreFactor = 0;
			_splashSprite.Splash(false);
		}
		else
		{
			// Example: 5000 ms after the factor is set, alpha is 1.2 - 5000 / 10000 = 0.7; the
			// fade starts above 1.
			_scoreFactorSprite.alpha = 1.2f - dif / FACTOR_LAST_TIME;
			switch(scoreFactor)
			{
			case 2:
				_scoreFactorSprite.spriteName = "x2";
				_splashSprite.Splash(true);
				break;
			case 3:
				_scoreFactorSprite.spriteName = "x3";
				_splashSprite.Splash(true);
				break;
			case 4:
				_scoreFactorSprite.spriteName = "x4";
				_splashSprite.Splash(true);
				break;
			case 5:
				_scoreFactorSprite.spriteName = "x5";
				_splashSprite.Splash(true);
				break;
			// A factor outside 2 to 5 hides the badge even inside the time window.
			default:
				_scoreFactorSprite.alpha = 0f;
				_splashSprite.Splash(false);
				break;
			}
		}
	}
	
	public static TotemPanel GetInstance()
	{
		return _instance;
	}
	
	public int GetScoreFactor()
	{
		// Maps a factor of 0 or below to 1, so callers can multiply by the result directly.
		return scoreFactor > 0 ? scoreFactor : 1;
	}
	
	public void ShowTotem(int type)
	{
	}
}
