/*
 * Loops a frame animation on the child named waterFlow.
 */
using UnityEngine;

public class WaterFlowScript : MonoBehaviour
{
	private UISprite _sprite;
	private bool jumping = false;
	
	private const int MAX_FRAMES = 30;
	private int fishFrameIndex = 0;
	
	private const int FISH_JUMP_RATE = 100;
	private const int JUMP_FRAME_GAP = 2;
	
	// Use this for initialization
	void Start ()
	{
		_sprite = transform.Find("waterFlow").GetComponent(typeof(UISprite)) as UISprite;
		_sprite.alpha = 1.0f;
		
	}
	
	// Update is called once per frame
	void Update ()
	{		
		fishFrameIndex ++;
		// One cycle lasts 60 updates. On update 61 the counter resets and the sprite returns to
		// frame 0001.
		if(fishFrameIndex > MAX_FRAMES * JUMP_FRAME_GAP)
		{
			fishFrameIndex = 0;
			_sprite.spriteName = "waterflow0001";		
		}
		else
		{
			if(fishFrameIndex%JUMP_FRAME_GAP == 0)
			{
				// A new frame is shown every second update. For example, counter 14 gives
				// "waterflow0007" and counter 60 gives "waterflow0030".
				string num = (fishFrameIndex/JUMP_FRAME_GAP).ToString("0000");				
				_sprite.spriteName = "waterflow" + num;
			}
		}		
	}
}
