using UnityEngine;

public class StageVectorDragScript : MonoBehaviour {
	
	UIGrid _vectorGrid;
	StageTopGridScript topGridScript;
	// Use this for initialization
	void Start () {
		_vectorGrid =  GetComponent(typeof(UIGrid)) as UIGrid;
		topGridScript = transform.parent.GetComponent(typeof(StageTopGridScript)) as StageTopGridScript;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	bool _pressed;
	
	void OnPress(bool p){
		_pressed = p;
		
		// A press on the grid pauses the parent's snapping; the parent must have
		// StageTopGridScript.
		topGridScript.NotifyStageVectorPressed(p);		
	}
	
}
