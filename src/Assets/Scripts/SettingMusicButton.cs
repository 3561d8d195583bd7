using UnityEngine;

public class SettingMusicButton : MonoBehaviour {
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		SettingManager.GetInstance().SetBGMEnable(!SettingManager.GetInstance().IsBGMEnable());
		// The setting is already toggled here, so on gives volume 60 and off gives 0.
		MusicManager.SetBGMVolume(SettingManager.GetInstance().IsBGMEnable() ? 1 : 0);
	}
}
