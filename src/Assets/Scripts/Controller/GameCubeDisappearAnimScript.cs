/*
 * Plays a three-frame disappear animation on this object's UISprite, showing each frame for four
 * updates at a fixed size, then destroys the object.
 */
using UnityEngine;

public class GameCubeDisappearAnimScript : MonoBehaviour {

	private UISprite _sprite;

	public const int ANIM_SIZE = 90;

	public const int ANIM_FRAME_GAP = 4;

	private int frameIndex;

	private int spriteIndex = 1;

	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;

		_sprite.transform.localScale = new Vector3(ANIM_SIZE, ANIM_SIZE, 1);

		_sprite.spriteName = "CubeDisappear1";

		frameIndex = 0;
		spriteIndex = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Frame 2 appears on update 4 and frame 3 on update 8. On update 12 the index passes 3, so
		// the object is destroyed.
		if(++ frameIndex % ANIM_FRAME_GAP == 0)
		{
			if(++ spriteIndex > 3)
			{
				UnityEngine.Object.Destroy(gameObject);
				return;
			}

			_sprite.spriteName = "CubeDisappear" + spriteIndex;
			_sprite.transform.localScale = new Vector3(ANIM_SIZE, ANIM_SIZE, 1);
		}
	}
}
