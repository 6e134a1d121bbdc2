using UnityEngine;

public class Rotate : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // Turns 2 degrees about z every frame, so speed depends on frame rate. At 60 fps that is
	    // 120 degrees per second.
	    transform.Rotate(new Vector3(0, 0, 2));	
	}
}
