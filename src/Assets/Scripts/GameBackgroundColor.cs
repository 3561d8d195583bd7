/*
 * A component whose Start and Update have empty bodies.
 */
using UnityEngine;

public class GameBackgroundColor : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
