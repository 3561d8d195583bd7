using UnityEngine;

public class RotateMyself : MonoBehaviour {
	public int speed = 30;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Speed is in degrees per second. The negative Z axis sets the spin direction.
		this.transform.Rotate (new Vector3 (0, 0, -1), speed * Time.deltaTime);
	}
}
