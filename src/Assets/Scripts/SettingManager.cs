/*
 * Keeps three on/off settings (magic effect, background music, sound effects) in a lazily created
 * singleton. They are persisted as a 3-byte record, one byte per flag. Loading happens once in the
 * constructor, and every setter writes the whole record back immediately.
 */
using UnityEngine;  
   
public class SettingManager {
    private static SettingManager _instance;
	
	// monster magic effect enable
	private bool _magicEffectEnable;
	private bool _bgmEnable;
	private bool _seEnable;
	
	private const string RECORD_NAME = "SettingRecord";
	private const int RECORD_LEN = 3;
	
	private SettingManager () {
        // Setting _instance here means GetInstance's own assignment stores the same object.
        _instance = this;
		Init();
	}
	
	public static SettingManager GetInstance () {
		if (_instance == null) {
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
		ParseRecord(DataManager.loadRecord(RECORD_NAME));
	}
	
	private void ParseRecord(byte[] data) {
		// Any length other than 3, empty included, resets all three flags to true and writes that
		// default record at once.
		if (data.Length == 0 || data.Length != RECORD_LEN) {
			InitDefault();
			Debug.Log("Setting data parse record failed.");
			Flush();
			return;
		}
		
		// BitConverter.ToBoolean reads any nonzero byte as true.
		_magicEffectEnable = System.BitConverter.ToBoolean(data, 0);
		_bgmEnable = System.BitConverter.ToBoolean(data, 1);
		_seEnable = System.BitConverter.ToBoolean(data, 2);
	}
	
	public void Flush() {
		byte[] data = new byte[RECORD_LEN];
		// GetBytes of a bool yields one byte: 1 for true and 0 for false.
		BufferTool.CopyMemory(data, 0, System.BitConverter.GetBytes(_magicEffectEnable), 0, 1);
		BufferTool.CopyMemory(data, 1, System.BitConverter.GetBytes(_bgmEnable), 0, 1);
		BufferTool.CopyMemory(data, 2, System.BitConverter.GetBytes(_seEnable), 0, 1);
		
		DataManager.saveRecord(RECORD_NAME, data);
		
		Debug.Log("Setting data Flush:" + _magicEffectEnable.ToString() + "," + _bgmEnable.ToString() + "," + _seEnable.ToString()); 
	}
	
	public bool IsMagicEffectEnable(){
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
