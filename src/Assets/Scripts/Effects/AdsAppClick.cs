using UnityEngine;

// A row of the game-over panel's cross-promotion list (GameOverLeaderPanel sets the app's id). A click asks the
// Android activity to open that app's page in the store.
public class AdsAppClick : MonoBehaviour
{
	private int _appID;

	public void SetAppID(int id)
	{
		_appID = id;
	}

	void OnClick()
	{
		Debug.Log("AdsAppClick  OnClick  appID=" + _appID);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		activity.Call("OpenAdsApp", _appID);
	}
}
