using UnityEngine;

public class StoreBackButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		// Returns to view 1 without playing the click sound.
		UIManager.GetInstance().ShowView(1);
	}
}
