/*
 * Exposes a static handle to the child fill sprite, starts it empty in Start, and lets other code
 * set its fill through UpdateAmt.
 */
using UnityEngine;

public class ComboSlider : MonoBehaviour {
	
	private static ComboSlider _instance;
	
	private UIFilledSprite _fillSprite;

	void Start () {
		_instance = this;
		
		_fillSprite = transform.Find("FilledSprite (ButtonBackground)").GetComponent(typeof(UIFilledSprite)) as UIFilledSprite;
		_fillSprite.fillAmount = 0;
	}
	
	void Update () {
	
	}
	
	public static ComboSlider GetInstance() {
		return _instance;
	}
	
	public void UpdateAmt(float a) {
		_fillSprite.fillAmount = a;
	}
}
