/*
 * Spins two child rings in opposite directions about the Z axis at speed degrees per second.
 * Scaling by Time.deltaTime keeps the rate independent of frame rate. The children must be named
 * ring1 and ring2.
 */
using UnityEngine;

public class LightRingScript : MonoBehaviour {
	private UISprite sprite1;
	private UISprite sprite2;
	public int speed = 60;
	// Use this for initialization
	void Start () {
		sprite1 = (transform.Find("ring1").GetComponent(typeof(UISprite))as UISprite);
		sprite2 = (transform.Find("ring2").GetComponent(typeof(UISprite))as UISprite);
	}
	
	// Update is called once per frame
	void Update () {
		sprite1.transform.Rotate(new Vector3(0,0,1)*speed*Time.deltaTime);
		sprite2.transform.Rotate(new Vector3(0,0,-1)*speed*Time.deltaTime);
	}
}
