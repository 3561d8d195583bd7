using UnityEngine;

/// <summary>
/// Keeps the app in upright portrait from launch and again after every resume.
/// </summary>
public class ScreenRotationLock : MonoBehaviour {
	void Awake() {
		InitPortraitSupport();
	}
	
	void OnApplicationPause(bool pause) {
		// Apple devices will call setSupportedInterfaceOrientations again
		// when resuming.
		if (!pause) {
			InitPortraitSupport();
		}
	}
	
	private void InitLandscapeSupport() {
		bool allowAllOrientations = AndroidRotationLockUtil.AllowAutorotation();
		
		// We also support Portrait (which was set in initial launch So
		// we need to support it to prevent Apple from reporting an error. This
		// is also benign, since we can lock ourselves into landscape mode
		// programmatically.
		Screen.autorotateToPortrait = true;
		// Apart from portrait, orientations follow AndroidRotationLockUtil.AllowAutorotation().
		Screen.autorotateToPortraitUpsideDown = allowAllOrientations;
		Screen.autorotateToLandscapeLeft = allowAllOrientations;
		Screen.autorotateToLandscapeRight = allowAllOrientations;
	}
	
	private void InitPortraitSupport() {
		// Every orientation except upright portrait is turned off.
		bool allowAllOrientations = false;
		
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = allowAllOrientations;
		Screen.autorotateToLandscapeLeft = allowAllOrientations;
		Screen.autorotateToLandscapeRight = allowAllOrientations;
	}
	
}
