using UnityEngine;

// Turns its object around the z axis, speed in degrees per second.
public class RotateMyself : MonoBehaviour {
	public float speed = 360f;
	
	void Update () {
		transform.Rotate(new Vector3(0, 0, 1), speed * Time.deltaTime);
	}
}
