/*
 * Makes a sprite bob. Sniff(true) tweens it 5 units up from its starting local position, and each
 * finished move tweens it to the other end. MoveUpFinish goes back down to the origin and
 * MoveDownFinish goes up again, until sniff is cleared. FadeInFinish and FadeOutFinish alternate
 * the local scale between 120×84 and 130×91 in the same chained way.
 */
using UnityEngine;

public class WenHaoSniff : MonoBehaviour {
	Vector3 scaleMin = new Vector3(120,84,1);
	Vector3 scaleMax = new Vector3(130,91,1);
	float tweenTime=0.2f;
	UISprite _sprite;
	Vector3 origPosition ;
	float rotateSpeed=100;
	bool sniff = false;

	// Use this for initialization
	void Start () {
		tweenTime=0.2f;
		rotateSpeed=100;
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		// This is captured once in Start and used as the lower end of the bob.
		origPosition = transform.localPosition;
		sniff=false;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void FadeInFinish(){
	    iTween.ScaleTo(gameObject,iTween.Hash("scale",scaleMin,
		"time",tweenTime,"islocal",true,"onComplete","FadeOutFinish","onCompleteTarget",gameObject));
	}
	void FadeOutFinish(){
	    iTween.ScaleTo(gameObject,iTween.Hash("scale",scaleMax,
		"time",tweenTime,"islocal",true,"onComplete","FadeInFinish","onCompleteTarget",gameObject));
	}
	void MoveUpFinish(){
		// Once sniff is false, the chain stops after the current 0.2-second tween, leaving the
		// sprite at whichever end it reached.
		if(!sniff)
		 	return;
		iTween.MoveTo(gameObject,iTween.Hash("position",origPosition,
		"time",tweenTime,"islocal",true,"onComplete","MoveDownFinish","onCompleteTarget",gameObject));
	}
	void MoveDownFinish(){
		if(!sniff)
		 	return;
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(origPosition.x,origPosition.y+5,origPosition.z),
		"time",tweenTime,"islocal",true,"onComplete","MoveUpFinish","onCompleteTarget",gameObject));
	}

	/// <summary>
	/// Sniff(false) only clears the flag; no tween is started or stopped here.
	/// </summary>
	public void Sniff(bool f){
		sniff=f;
		if(f){
			iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(origPosition.x,origPosition.y+5,origPosition.z),
			"time",tweenTime,"islocal",true,"onComplete","MoveUpFinish","onCompleteTarget",gameObject));
		}
	}
}
