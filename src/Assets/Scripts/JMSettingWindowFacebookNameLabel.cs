using UnityEngine;

public class JMSettingWindowFacebookNameLabel : MonoBehaviour {


	private UILabel _label;

	// Use this for initialization
	void Start () {
		// Caches the UILabel on the same GameObject.
		_label=GetComponent(typeof(UILabel)) as UILabel;
	}


	// Update is called once per frame
	void Update () {
	
	}
}
