/*
 * Moves its object diagonally toward the parent's origin in equal steps each frame, then shrinks
 * it once it arrives.
 */
using UnityEngine;

public class WaterAttackFall : MonoBehaviour
{
    private const int FALL_FRAMES = 10;

    private float step;

	// Use this for initialization
	void Start ()
    {
        // Random.Range on ints excludes the maximum, so the distance is split into 8 to 11 steps;
        // for example, x of 100 over 10 steps gives a step of 10.
        step = transform.localPosition.x / UnityEngine.Random.Range(8, 12);
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (transform.localPosition.x <= 0)
        {
            transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
            step = 0;
            // Once the object is at the origin, this branch runs every frame, so the scale is
            // divided by 1.5 again on each frame.
            transform.localScale = transform.localScale / 1.5f;
        }
        else
        {
    	    transform.localPosition = new Vector3(transform.localPosition.x - step, transform.localPosition.y - step, transform.localPosition.z);	
        }
	}
}
