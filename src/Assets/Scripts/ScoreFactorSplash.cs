using UnityEngine;

// Pulses the size of its object while splashing (the score factor sprite of the totem).
public class ScoreFactorSplash : MonoBehaviour
{
	private const float PULSE_AMT = 0.2f;
	private const float PULSE_SPEED = 10f;
	
	private bool _splash;
	private float _time;
	private Vector3 _origScale;
	
	void Start () {
		_origScale = transform.localScale;
	}
	
	/// <summary>
	/// The scale swings between 0.8 and 1.2 times the original, and one full cycle takes 2π/10,
	/// about 0.63 s.
	/// </summary>
	void Update () {
		if (_splash) {
			_time += Time.deltaTime;
			transform.localScale = _origScale * (1 + PULSE_AMT * (float)System.Math.Sin(_time * PULSE_SPEED));
		}
	}
	
	public void Splash(bool s)
	{
		// The scale is restored only when a running splash stops, so Splash(false) on an idle
		// object leaves its scale alone.
		if (_splash && !s) {
			transform.localScale = _origScale;
		}
		_splash = s;
	}
}
