/*
 * Keeps three on/off settings in a lazily created singleton, loading them from the record named
 * SettingRecord and writing all three back on every change. The record holds one byte per flag in
 * a fixed order: magic effect, background music, sound effects.
 */
using System;
using UnityEngine;

public class SettingManager {
	private static SettingManager _instance;
	
	private bool _magicEffectEnable;
	private bool _bgmEnable;
	private bool _seEnable;
	
	private const string RECORD_NAME = "SettingRecord";
	
	private const int RECORD_LEN = 3;
	/// <summary>
	/// The constructor reads storage, so the first GetInstance call does the load.
	/// </summary>
	SettingManager() {
		_instance = this;
		Init();
	}

	public static SettingManager GetInstance() {
		if(_instance == null) {
			_instance = new SettingManager();
		}
		return _instance;
	}
	
	private void InitDefault() {
		_magicEffectEnable = true;
		_bgmEnable = true;
		_seEnable = true;
	}
	private void Init() {
		byte[] data = DataManager.loadRecord(RECORD_NAME);
		ParseRecord(data);
	}
	
	private void ParseRecord(byte[] data) {
		// Any length other than 3 resets all flags to true and saves that default record at once.
		if(data.Length == 0 || data.Length != RECORD_LEN) {
			InitDefault();
			Debug.Log("Setting data parse record failed.");
			Flush();
			return;
		}
		// ToBoolean reads any nonzero byte as true.
		_magicEffectEnable = BitConverter.ToBoolean(data, 0);
		_bgmEnable = BitConverter.ToBoolean(data, 1);
		_seEnable = BitConverter.ToBoolean(data, 2);
	}
	public void Flush() {
		byte[] data = new byte[RECORD_LEN];
		// GetBytes of a bool gives a single byte, 1 or 0, which is copied to that flag's index.
		BufferTool.CopyMemory(data, 0, BitConverter.GetBytes(_magicEffectEnable), 0, 1);
		BufferTool.CopyMemory(data, 1, BitConverter.GetBytes(_bgmEnable), 0, 1);
		BufferTool.CopyMemory(data, 2, BitConverter.GetBytes(_seEnable), 0, 1);
		
		DataManager.saveRecord(RECORD_NAME, data);
		Debug.Log("Setting data Flush:" + _magicEffectEnable +"," + _bgmEnable +"," + _seEnable);
	}
	
	
	public bool IsMagicEffectEnable() {
		return _magicEffectEnable;
	}
	
	public bool IsBGMEnable() {
		return _bgmEnable;
	}
	
	public bool IsSEEnable() {
		return _seEnable;
	}
	
	public void SetMagicEffectEnable(bool enable) {
		_magicEffectEnable = enable;
		Flush();
	}
	
	public void SetBGMEnable(bool enable) {
		_bgmEnable = enable;
		Flush();
	}
	
	public void SetSEEnable(bool enable) {
		_seEnable = enable;
		Flush();
	}
}
