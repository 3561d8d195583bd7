/*
 * Each frame writes the user's diamond count into its label when the public diamondFlag is true,
 * and the corn count otherwise.
 */
using UnityEngine;

public class CornsLabel : MonoBehaviour {
	
	private UILabel _label;

	public bool diamondFlag = false;
	
	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	void Update () {
		if (diamondFlag) {
			_label.text = UserManager.GetInstance().Diamonds.ToString();
		} else {
			_label.text = UserManager.GetInstance().Corns.ToString();
		}
	}
}
