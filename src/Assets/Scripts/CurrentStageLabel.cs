/*
 * Each frame writes the user's current stage number into its UILabel.
 */
using UnityEngine;

public class CurrentStageLabel : MonoBehaviour {
	
	private UILabel _label;
	
	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	void Update () {
		_label.text = UserManager.GetInstance().Stage.ToString();
	}
}
