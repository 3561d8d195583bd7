/*
 * Each frame sets its UILabel to localized string 41 followed by ComboManager's current combo
 * count.
 */
using UnityEngine;

public class ComboLabel : MonoBehaviour {
	
	private UILabel _label;

	void Start () {
		_label = transform.GetComponent(typeof(UILabel)) as UILabel;
	}
	
	void Update () {
		_label.text = LangManager.GetInstance().GetString(41) + ComboManager.GetInstance().GetCombo();
	}
}
