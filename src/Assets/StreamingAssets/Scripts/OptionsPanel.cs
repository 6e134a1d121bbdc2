/*
 * Mirrors three setting checkboxes against SettingManager. Start finds the child checkboxes by
 * name, loads their checked state from the stored settings, and only then sets _started. Each
 * OnActivate handler writes its checkbox value back to SettingManager. Any handler call that
 * arrives before _started is true is ignored, so the initial load cannot write values back.
 */
using UnityEngine;

public class OptionsPanel : MonoBehaviour {
	private UICheckbox _magicEffectCheckBox;
	private UICheckbox _BGMCheckBox;
	private UICheckbox _SECheckBox;
	
	
	private bool _started;
	
	private bool _magicActive;
	private bool _bgmActive;
	private bool _seActive;
	
	// Use this for initialization
	void Start ()
	{
		_started = false;
		
		_magicActive = false;
		_bgmActive = false;
		_seActive = false;
		
		// The child names must match exactly. If a child is missing, Find returns null and reading
		// gameObject throws.
		GameObject o = (transform.Find("MagicEffectCheckbox")).gameObject;
		_magicEffectCheckBox = o.GetComponent(typeof(UICheckbox)) as UICheckbox;
		o = (transform.Find("BGMCheckbox")).gameObject;
		_BGMCheckBox = o.GetComponent(typeof(UICheckbox)) as UICheckbox;
		o = (transform.Find("SECheckbox")).gameObject;
		_SECheckBox  = o.GetComponent(typeof(UICheckbox)) as UICheckbox;
		
		
		_magicEffectCheckBox.isChecked = SettingManager.GetInstance().IsMagicEffectEnable();
		_BGMCheckBox.isChecked = SettingManager.GetInstance().IsBGMEnable();
		_SECheckBox.isChecked = SettingManager.GetInstance().IsSEEnable();	
		
		_started = true;
		
		Debug.Log ("OptionPanel start end");
	}
	

	public void OnActivateBGM()
	{
		// This guard returns until Start has assigned the checkbox fields and their initial
		// values.
		if(_started == false)
		{
			return;
		}
		
		Debug.Log("OnActivateBGM");
		
		SettingManager.GetInstance().SetBGMEnable(_BGMCheckBox.isChecked);
		
	}
	
	public void OnActivateSE()
	{
		if(_started == false)
		{
			return;
		}
		Debug.Log("OnActivateSE");
		
		SettingManager.GetInstance().SetSEEnable(_SECheckBox.isChecked);
		
	}
	
	public void OnActivateMagic()
	{
		if(_started == false)
		{
			return;
		}
		Debug.Log("OnActivateMagic");
		
		SettingManager.GetInstance().SetMagicEffectEnable(_magicEffectCheckBox.isChecked);
		
	}
}
