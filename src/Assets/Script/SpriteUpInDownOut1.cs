using UnityEngine;

// A sprite text that comes in, stays and falls out (UpInDownOut).
public class SpriteUpInDownOut1 : UpInDownOut
{
	public string SpriteName = "";
	
	/// <summary>
	/// Start runs after Instantiate returns, so SpriteName assigned then still applies.
	/// </summary>
	protected override void Start ()
	{
		(GetComponent(typeof(UISprite)) as UISprite).spriteName = SpriteName;
		base.Start();
	}
}
