/*
 * Goes through Unity's Java bridge: the current activity supplies the content resolver that
 * Settings.System.getInt needs to look up the accelerometer_rotation value.
 */
using UnityEngine;

// Reads Android's "auto-rotate screen" system setting.
public class AndroidRotationLockUtil
{
	public static bool AllowAutorotation()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject contentResolver = activity.Call<AndroidJavaObject>("getContentResolver");
		AndroidJavaClass settingsSystem = new AndroidJavaClass("android.provider.Settings$System");
		int rotationOn = settingsSystem.CallStatic<int>("getInt", contentResolver, "accelerometer_rotation");
		// Android stores 1 when auto-rotate is on and 0 when it is locked, so only 1 returns true.
		return rotationOn == 1;
	}
}
