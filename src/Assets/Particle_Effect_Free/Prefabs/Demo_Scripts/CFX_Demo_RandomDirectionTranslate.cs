/*
 * Moves the object every frame along a direction fixed at Start: random components are normalized,
 * scaled per component by axis, then offset by baseDir.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {

	public float speed = 30f;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	public bool gravity = false;
	
	private Vector3 dir;
	
	void Start() {
		dir = new Vector3(
			Random.Range(0f, 360f),
			Random.Range(0f, 360f),
			Random.Range(0f, 360f)
			).normalized;
		dir.Scale(axis);
		dir = dir + baseDir;
	}
	
	void Update() {
		transform.Translate(dir * speed * Time.deltaTime);
		if(gravity) {
			transform.Translate(Physics.gravity * Time.deltaTime);
		}
	}
}
