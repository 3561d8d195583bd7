/*
 * Rewrites a label every frame with the current stage's goal, chosen by StageManager's stage mode.
 * Whenever StageMoves is above zero it adds a second line giving the number of lines the player
 * may draw. A mode with no case leaves the label's last text in place.
 */
using UnityEngine;

public class StageTargetBannerText : MonoBehaviour {

	private UILabel _label;
	// Use this for initialization
	void Start () {
		// The label is cached once here and Update relies on it, so the object needs a UILabel.
		_label = GetComponent (typeof(UILabel)) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {
		// The mode and counts are read fresh each frame, so the text follows changes in
		// StageManager without any call into this script.
		int stageMode = StageManager.GetInstance().StageMode;
		switch(stageMode)
		{
            case StageManager.STAGE_MODE_NORMAL:
                // For example, a target of 3000 with 20 moves shows "Reach 3000 score." and then
                // "You can draw 20 lines" on the next line.
                _label.text = "Reach " + StageManager.GetInstance().TargetScore + " score.";
                // With StageMoves at 0 or below, the banner shows only the goal sentence.
                if (StageManager.GetInstance().StageMoves > 0)
                {
                    _label.text += "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
                }
                // Each case ends with break, so only the goal for the current mode is written.
                break;

            // From here on the goal sentence is fixed text, except in the diamond mode, which
            // inserts TargetDiamondNum.
            case StageManager.STAGE_MODE_MUD:
                _label.text = "Clear all the mud";
                if (StageManager.GetInstance().StageMoves > 0)
                {
                    _label.text += "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
                }
                break;

            case StageManager.STAGE_MODE_GATHER:
                _label.text = "Gather required fruits";
                if (StageManager.GetInstance().StageMoves > 0)
                {
                    _label.text += "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
                }
                break;

            case StageManager.STAGE_MODE_DIAMOND:
                // With TargetDiamondNum at 12, the first line reads "Collet 12 MagicBeans".
                _label.text = "Collet " + StageManager.GetInstance().TargetDiamondNum + " MagicBeans";
                if (StageManager.GetInstance().StageMoves > 0)
                {
                    _label.text += "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
                }
                break;

			case StageManager.STAGE_MODE_MUSHROOM:
				_label.text = "Clear all mushrooms";
				if(StageManager.GetInstance().StageMoves > 0)
				{
					_label.text += "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
				}
				break;
			
			case StageManager.STAGE_MODE_MONSTER:
				_label.text = "Clear all monsters";
				if(StageManager.GetInstance().StageMoves > 0)
				{
					_label.text += "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
				}
				break;

            case StageManager.STAGE_MODE_SPACE:
				_label.text = "Collect birds";
				if(StageManager.GetInstance().StageMoves > 0)
				{
					_label.text += "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
				}
				break;

            case StageManager.STAGE_MODE_PIE3:
				_label.text = "Collect flowers";
				if(StageManager.GetInstance().StageMoves > 0)
				{
					_label.text += "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
				}
				break;

            case StageManager.STAGE_MODE_TRAP:
                _label.text = "Rescue trapped fruits";
                if (StageManager.GetInstance().StageMoves > 0)
                {
                    _label.text += "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
                }
                break;

            case StageManager.STAGE_MODE_MUDFRUIT:
                _label.text = "Rescue muddy fruits";
                if (StageManager.GetInstance().StageMoves > 0)
                {
                    _label.text += "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
                }
                break;

            case StageManager.STAGE_MODE_COLORBORN:
                _label.text = "Fullfill colored fruits!";
                if (StageManager.GetInstance().StageMoves > 0)
                {
                    _label.text += "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
                }
                break;
		}
	}
}
