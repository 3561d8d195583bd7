/*
 * A button component whose Start, Update and OnClick handlers have empty bodies.
 */
using UnityEngine;

public class BrushButton : MonoBehaviour {

	private const int BRUSH_NUM = 15;
	
	void Start () {
	
	
	}
	
	void Update () {
	
	}
	
	void OnClick() {

	}
}
