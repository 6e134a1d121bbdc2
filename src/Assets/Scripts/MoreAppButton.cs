/*
 * Handles two menu buttons. MoreAppButton opens view 10. MuteButtonClick toggles either background
 * music or sound effects, chosen by _forMusic. Its Start sets the sprite from stored settings, and
 * each click flips the setting, the sprite and the MusicManager volume together.
 */
using UnityEngine;

public class MoreAppButton : MonoBehaviour
{
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick()
	{
		UIManager.GetInstance().ShowView(10);
	}
}

public class MuteButtonClick : MonoBehaviour
{
	public bool _forMusic = false;
	
	private UISprite _sprite;
	
	// Use this for initialization
	void Start () 
	{
		_sprite = (transform.GetComponent(typeof(UISprite)) as UISprite);
		if(_forMusic)
		{
			if(SettingManager.GetInstance().IsBGMEnable())
			{
				_sprite.spriteName = "MapMuteBGMOn";
			}
			else
			{
				_sprite.spriteName = "MapMuteBGMOff";
			}
		}
		else
		{
			if(SettingManager.GetInstance().IsSEEnable())
			{
				_sprite.spriteName = "MapMuteSEOn";
			}
			else
			{
				_sprite.spriteName = "MapMuteSEOff";
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		if(_forMusic)
		{
			// The current state is read from the sprite name, not from the stored setting, so the
			// sprite chosen in Start must stay in step with SettingManager.
			if(_sprite.spriteName.Equals("MapMuteBGMOn"))
			{
				SettingManager.GetInstance().SetBGMEnable(false);
				
				_sprite.spriteName = "MapMuteBGMOff";
				
				MusicManager.SetBGMVolume(0);
			}
			else
			{
				SettingManager.GetInstance().SetBGMEnable(true);
				
				_sprite.spriteName = "MapMuteBGMOn";
				
				// Turning sound back on always restores a fixed volume of 80, not any earlier
				// level.
				MusicManager.SetBGMVolume(80);
			}
		}
		else
		{
			if(_sprite.spriteName.Equals("MapMuteSEOn"))
			{
				SettingManager.GetInstance().SetSEEnable(false);
				
				_sprite.spriteName = "MapMuteSEOff";
				
				MusicManager.SetSoundVolume(0);
			}
			else
			{
				SettingManager.GetInstance().SetSEEnable(true);
				
				_sprite.spriteName = "MapMuteSEOn";
				
				MusicManager.SetSoundVolume(80);
			}
		}
	}
	
	void OnPress(bool pressed)
	{
	}
}
