/*
 * Picks a random background sprite name. Start also sets the static instance and uses bg1 to bg8,
 * while SetRandomSprite uses bg1 to bg16, because the integer Random.Range never returns its upper
 * bound.
 */
using UnityEngine;

public class GameBackgroundSprite : MonoBehaviour {

	private UISprite _sprite;

	private static GameBackgroundSprite _instance;

	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_instance = this;
		_sprite.spriteName = "bg" + Random.Range(1, 9);
	}

	public static GameBackgroundSprite GetInstance()
	{
		return _instance;
	}

	public void SetRandomSprite()
	{
		_sprite.spriteName = "bg" + Random.Range(1, 17);
	}


}
