using UnityEngine;

/// <summary>
/// Store button whose click reads the purchase-in-progress flag from IAPConnection.
/// </summary>
public class StoreEnableButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		bool purchasing = IAPConnection.GetInstance().Purchasing;
	}
}
