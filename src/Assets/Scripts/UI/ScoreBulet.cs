/*
 * Shows a score on a child named ScoreLabel and shrinks the object by a factor of 0.99 every
 * frame, so after 100 frames its scale is about 0.37.
 */
using UnityEngine;

public class ScoreBulet : MonoBehaviour {
	private int _score;
	private UILabel _scoreLabel;
	// Use this for initialization
	
	private const float SCALE_STEP=0.99f;
	private float scaleFactor;
	
	void Start () {
		_scoreLabel=(UILabel)(this.transform.Find("ScoreLabel").GetComponent(typeof(UILabel)));
	
		scaleFactor=SCALE_STEP;
	}
	
	// Update is called once per frame
	void Update () {
		_scoreLabel.text=_score.ToString();
		this.transform.localScale=new Vector3(scaleFactor,scaleFactor,scaleFactor);	
		scaleFactor*=SCALE_STEP;
	}
	
	public void SetScore(int v){
		_score=v;
	}
	
	public int GetScore(){
		return _score;
	}
	
}
