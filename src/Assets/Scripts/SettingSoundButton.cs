using UnityEngine;

public class SettingSoundButton : MonoBehaviour {
	void OnClick(){
		// The click used the old setting: turning effects off still clicks, turning them on is
		// silent.
		MusicManager.GetInstance().PlayButtonClickSound();
		SettingManager.GetInstance().SetSEEnable(!SettingManager.GetInstance().IsSEEnable());
	}
}
