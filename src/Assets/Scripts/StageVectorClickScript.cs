/*
 * Represents one stage button on the map. It reads its stage number from its object name and shows
 * locked or unlocked art with up to three stars. When clicked while unlocked, it selects that
 * stage, reloads its data and opens the stage description view. Presses also pause the grid's page
 * easing, and UpdateStatus redraws the button from current StageManager data.
 */
using UnityEngine;

public class StageVectorClickScript : MonoBehaviour {

	UISprite _sprite;
	
	UILabel _label;
	
	int _stage = 1;
	
	int _stars;
	UISprite _star1;
	UISprite _star2;
	UISprite _star3;
	
	bool _locked = true;
	
	
	// Use this for initialization
	void Start () {
		// Stage
		string name = gameObject.name;
		// The stage number is whatever follows the first five characters of the name, so a
		// five-letter prefix followed by 12 gives 12; int.Parse throws if the rest is not a
		// number.
		_stage = int.Parse(name.Substring(5));
		
		_label = transform.Find("stageLabel").GetComponent(typeof(UILabel)) as UILabel;
		_sprite = transform.Find("stageBg").GetComponent(typeof(UISprite)) as UISprite;
		
		_star1 = transform.Find("star1").GetComponent(typeof(UISprite)) as UISprite;
		_star2 = transform.Find("star2").GetComponent(typeof(UISprite)) as UISprite;
		_star3 = transform.Find("star3").GetComponent(typeof(UISprite)) as UISprite;
		
		_label.text = _stage.ToString();
		
		_locked = StageManager.StageLocked(_stage);
	
		if(_locked == true){ // Locked
			_sprite.spriteName = "StageVectorStageOff";
			_label.alpha = 0f;			
		}else { // Unlocked
			_stars = StageManager.StageStars(_stage);
			_sprite.spriteName = "StageVectorStageOn";
			
			// Only counts 1 to 3 are handled; 0 leaves the star sprites as they were.
			switch(_stars){
			case 1:
				_star1.spriteName = "StageVectorStageStarOn";
				_star2.spriteName = "StageVectorStageStarOff";
				_star3.spriteName = "StageVectorStageStarOff";
				break;
			case 2:
				_star1.spriteName = "StageVectorStageStarOn";
				_star2.spriteName = "StageVectorStageStarOn";
				_star3.spriteName = "StageVectorStageStarOff";
				break;
			case 3:
				_star1.spriteName = "StageVectorStageStarOn";
				_star2.spriteName = "StageVectorStageStarOn";
				_star3.spriteName = "StageVectorStageStarOn";
				break;
			}
		}
		// MarkAsChanged flags these NGUI widgets so they redraw with the new sprite names.
		_sprite.MarkAsChanged();
		_star1.MarkAsChanged ();
		_star2.MarkAsChanged ();
		_star3.MarkAsChanged ();
	}
	
	public void UpdateStatus(){
		
		bool locked = StageManager.StageLocked(_stage);
		int stars = StageManager.StageStars(_stage);
		_locked = locked;
		_stars = stars;
		
		if(_locked == true){ // Locked
			_sprite.spriteName = "StageVectorStageOff";
			_label.alpha = 0f;			
		}else { // Unlocked
			_stars = StageManager.StageStars(_stage);
			_sprite.spriteName = "StageVectorStageOn";
			// Unlike Start, this restores the label's alpha, so a stage unlocked after the map was
			// built shows its number.
			_label.alpha = 1f;
			
			switch(_stars){
			case 1:
				_star1.spriteName = "StageVectorStageStarOn";
				_star2.spriteName = "StageVectorStageStarOff";
				_star3.spriteName = "StageVectorStageStarOff";
				break;
			case 2:
				_star1.spriteName = "StageVectorStageStarOn";
				_star2.spriteName = "StageVectorStageStarOn";
				_star3.spriteName = "StageVectorStageStarOff";
				break;
			case 3:
				_star1.spriteName = "StageVectorStageStarOn";
				_star2.spriteName = "StageVectorStageStarOn";
				_star3.spriteName = "StageVectorStageStarOn";
				break;
			}
		}
		
		_sprite.MarkAsChanged();
		_star1.MarkAsChanged ();
		_star2.MarkAsChanged ();
		_star3.MarkAsChanged ();
	}
	
	void OnClick(){
		if(_locked) return;
		MusicManager.GetInstance().PlayButtonClickSound();
		// The user stage is set first because PanelPreload reads star data for UserManager's
		// stage.
		UserManager.GetInstance().Stage = _stage;
		StageManager.GetInstance().GotoStage(_stage);
		StageManager.GetInstance().ReInitStageData(UserManager.GetInstance().Stage);
		StageDescPanel.GetInstance().PanelPreload();
		StageTargetObj.GetInstance().UpdateTarget();
		UIManager.GetInstance().ShowView(2);
	}
	
	void OnPress(bool pressed){
		
		// Sent before the lock check so that even locked buttons pause easing while held; only
		// unlocked buttons darken.
		StageTopGridScript.GetInstance().NotifyStageVectorPressed(pressed);
		
		if(_locked)	return;
		if(pressed){
			_sprite.color = new Color(0.4f,0.4f,0.4f,1f);
		}else{
			_sprite.color = new Color(1f,1f,1f,1f);
		}
	}
}
