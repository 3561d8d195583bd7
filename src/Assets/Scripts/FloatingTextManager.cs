/*
 * Spawns floating text labels from a prefab under a given parent. Both DisplayTextAt overloads
 * instantiate the prefab, place it at local x, y with z -2, write the message into its textLabel
 * child, and pick color and font from the first character: '+' and '-' use the number font,
 * anything else uses the message font in yellow. The longer overload also sets the scale and the
 * FloatingText speed. The shorter one uses unit scale and the FloatingText default step of 0.4.
 */
using UnityEngine;

public class FloatingTextManager : MonoBehaviour {

	public GameObject floatingTextPrefab;
	public UIFont _numberFont;
	public UIFont _messageFont;
	
	private static FloatingTextManager _instance;
	
	/// <summary>
	/// Holds only the most recently spawned text; each call overwrites it.
	/// </summary>
	private GameObject _currentText;
	
	void Start () {
		_instance = this;
	}
	
	public static FloatingTextManager GetInstance() {
		return _instance;
	}
	
	public void DisplayTextAt(Transform parent, float x, float y, string message, float scale, float floatSpeed) {
		_currentText = Instantiate(floatingTextPrefab) as GameObject;
		
		_currentText.transform.parent = parent;
		
		_currentText.transform.localScale = new Vector3(scale, scale, scale);
		
		_currentText.transform.localPosition = new Vector3(x,y, -2);
		
		(_currentText.GetComponent(typeof(FloatingText)) as FloatingText).SetXStep(floatSpeed);
		
		UILabel label = _currentText.transform.Find("textLabel").GetComponent(typeof(UILabel)) as UILabel;
		label.text = message;
		
		// Here '+' is drawn black, while the shorter overload draws it green; an empty message
		// falls through to the message font.
		if (message.StartsWith("+")) {
			label.color = new Color(0,0,0,1);
			label.font = _numberFont;
			label.MakePixelPerfect();
			
		} else if (message.StartsWith("-")) {
			label.color = new Color(1,0,0,1);
			label.font = _numberFont;
			label.MakePixelPerfect();
		} else {
			label.color = new Color(1,1,0,1);
			label.font = _messageFont;
			label.MakePixelPerfect();
		}
		
	}
	
	public void DisplayTextAt(Transform parent, float x, float y, string message) {
		_currentText = Instantiate(floatingTextPrefab) as GameObject;
		
		_currentText.transform.parent = parent;
		
		_currentText.transform.localScale = new Vector3(1, 1, 1);
		
		_currentText.transform.localPosition = new Vector3(x,y, -2);
		
		UILabel label = _currentText.transform.Find("textLabel").GetComponent(typeof(UILabel)) as UILabel;
		label.text = message;
		
		// A null message is assigned to the label first, and then StartsWith throws.
		if (message.StartsWith("+")) {
			label.color = new Color(0,1,0,1);
			label.font = _numberFont;
			label.MakePixelPerfect();
			
		} else if (message.StartsWith("-")) {
			label.color = new Color(1,0,0,1);
			label.font = _numberFont;
			label.MakePixelPerfect();
		} else {
			label.color = new Color(1,1,0,1);
			label.font = _messageFont;
			label.MakePixelPerfect();
		}
		
	}
}
