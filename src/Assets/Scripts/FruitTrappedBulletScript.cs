/*
 * Flies a bullet toward a target cube, speeding up every frame while two of its light sprites spin
 * in opposite directions. When it reaches the cube, it adds one TrappedCredit if the cube's
 * GameCube is Trapped, then destroys itself. FlyToFruit must set the target before the first
 * Update runs; otherwise, or if the target is destroyed mid-flight, the bullet destroys itself.
 */
using UnityEngine;

public class FruitTrappedBulletScript : MonoBehaviour {
	
	UISprite spriteLight1;
	UISprite spriteLight2;
	UISprite spriteLight3;

	private const int LIGHT_1_SPEED = 50;
	private const int LIGHT_2_SPEED = -30;
	
	GameObject targetCubeObj;
	float speed = 0.0f;

	/// <summary>
	/// Speed grows by this step each frame, and the step itself grows by SPPED_STEP_PER_FRAME_ACC.
	/// Speed therefore runs 0, 1, 2.3, 3.9, … counted in frames, not time.
	/// </summary>
	float SPPED_STEP_PER_FRAME = 1.0f;
	float SPPED_STEP_PER_FRAME_ACC = 0.3f;

	// Use this for initialization
	void Start () {
		spriteLight1 = transform.Find ("powerLight1").GetComponent (typeof(UISprite)) as UISprite;
		spriteLight2 = transform.Find ("powerLight2").GetComponent (typeof(UISprite)) as UISprite;
		spriteLight3 = transform.Find ("powerLight3").GetComponent (typeof(UISprite)) as UISprite;
		
		spriteLight1.depth = 60;
		spriteLight2.depth = 60;
		spriteLight3.depth = 60;
	}
	
	// Update is called once per frame
	void Update () {
		spriteLight1.transform.Rotate (new Vector3 (0, 0, 1), LIGHT_1_SPEED * Time.deltaTime);
		spriteLight2.transform.Rotate (new Vector3 (0, 0, 1), LIGHT_2_SPEED * Time.deltaTime);

		if (targetCubeObj == null) {
			Destroy(gameObject);
			return;
		}

		// Arrival is when the remaining distance fits within this frame's move, so the bullet
		// snaps onto the cube instead of overshooting it.
		if ((targetCubeObj.transform.localPosition - transform.localPosition).magnitude <= speed * Time.deltaTime) {
			transform.localPosition = targetCubeObj.transform.localPosition;
			GameCube cube = targetCubeObj.GetComponent (typeof(GameCube)) as GameCube;
			if (cube.Trapped) {
				cube.TrappedCredit ++;
			}
			Destroy(gameObject);
		} else {
			transform.localPosition += (targetCubeObj.transform.localPosition - transform.localPosition).normalized * (speed * Time.deltaTime);
		}

		speed += SPPED_STEP_PER_FRAME;
		SPPED_STEP_PER_FRAME += SPPED_STEP_PER_FRAME_ACC; 
	}

	public void FlyToFruit(GameObject target)
	{
		targetCubeObj = target;
	}
}
