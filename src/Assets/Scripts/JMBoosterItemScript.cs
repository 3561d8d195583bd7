/*
 * Shows one booster slot as locked, unlocked with a count sprite, or unlocked with a check mark,
 * and passes clicks to the booster panel by its bIndex.
 */
using UnityEngine;

public class JMBoosterItemScript : MonoBehaviour {

	/// <summary>
	/// This slot's booster number; it builds the booster sprite name and is what the panel receives
	/// on click.
	/// </summary>
	public int bIndex=1;
	private UISprite _sprite;
	private UISprite _numSprite;
	private UISprite _duihaoSprite;

	// Use this for initialization
	void Start () {
		_sprite = transform.Find("background").GetComponent(typeof(UISprite)) as UISprite;
		_numSprite = transform.Find("numIcon").GetComponent(typeof(UISprite)) as UISprite;
		_duihaoSprite = transform.Find("duihao").GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Start must have run first. If l is set, both overlays are hidden. Otherwise e shows only the
	/// check mark and its absence shows only the number sprite; e.g. bIndex 3 gives "propsBoost3".
	/// </summary>
	public void SetLocked(bool l,bool e){
		if(l){
			_sprite.spriteName="propsLock";
			_numSprite.alpha=0f;
			_duihaoSprite.alpha=0f;
		}else{
			_sprite.spriteName="propsBoost"+bIndex.ToString();
			_numSprite.alpha=1f;
			_duihaoSprite.alpha=0f;
			if(e){
				_numSprite.spriteName="propsBoostNum1";
				_numSprite.alpha=0f;
				_duihaoSprite.alpha=1f;
			}else{
				_numSprite.spriteName="BoostNum+";
				_numSprite.alpha=1f;
				_duihaoSprite.alpha=0f;
			}
		}
	}

	void OnClick () {
		JMBoosterPanel.GetInstance().NotifyBoosterItemClicked(bIndex);
	}
}
