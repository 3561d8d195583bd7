/*
 * Drives the stage-cleared panel. PanelPreload records the score and resets the display, and
 * PanelLoaded stores the new star count and starts the first star's scale-in effect. Each call to
 * StageStarScaleFinish lights the star at starIndex, bursts particles, plays a sound, may launch
 * coin bullets toward the reward sprite, and starts the next earned star's effect. Coins are
 * counted through AddRewardCoins, and Update copies the total into the reward label every frame.
 * Outside boss mode, the next-stage button stays hidden until either no new star was earned or no
 * coin bullet remains.
 */
using UnityEngine;

public class StagePassPanel : MonoBehaviour {


	public UISprite _star1;
	public UISprite _star2;
	public UISprite _star3;
	
	public UILabel _stageScoreLabel;
	public UILabel _highScoreLabel;
	
	public UISprite _newRecordSprite;
	
	public UISprite _nextStageButton;
	public UISprite _nextStageButtonSpriteText;
	public UILabel _nextStageButtonText;

	public UILabel _newRecordLabel;
	
	public UILabel _rewardLabel;
	public UISprite _rewardCoinSprite;

	/// <summary>
	/// Coins credited so far on this panel; PanelPreload resets it to 0.
	/// </summary>
	private int rewardCount;

	public GameObject _coinsRewardPrefab;

	static StagePassPanel _instance;

	// Use this for initialization
	void Start () {
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		_rewardLabel.text = rewardCount.ToString();
	}

	/// <summary>
	/// Adds c to the shown reward. If no child named coinsRBullet is found at this call, the
	/// next-stage button and its text appear.
	/// </summary>
	public void AddRewardCoins(int c){
		rewardCount += c;
		if(transform.Find("coinsRBullet") == null){
			_nextStageButton.gameObject.SetActive(true);
			_nextStageButtonSpriteText.gameObject.SetActive(true);
		}
	}

	/* 
		Update Accroding to level status
	*/
	public void PanelPreload(){
		// Stars start grey at 40% brightness, and StageStarScaleFinish turns them white one by
		// one.
		_star1.color = new Color(0.4f,0.4f,0.4f,1f);
		_star2.color = new Color(0.4f,0.4f,0.4f,1f);
		_star3.color = new Color(0.4f,0.4f,0.4f,1f);
		
		StageManager.SetStageScore(UserManager.GetInstance().Stage, GameView.GetInstance().Score);
		// Only a strictly higher score replaces the user high score, and the high-score label
		// reads back the stage score just stored.
		if(GameView.GetInstance().Score > UserManager.GetInstance().GetHighScore()){
			UserManager.GetInstance().SetNewHighScore(GameView.GetInstance().Score);
		}
		_stageScoreLabel.text = GameView.GetInstance().Score.ToString();
		_highScoreLabel.text = StageManager.StageScore(UserManager.GetInstance().Stage).ToString();

		// Boss stages pay out no coins, so the next-stage button shows at once; otherwise it waits
		// for PanelLoaded or AddRewardCoins.
		if(StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_BOSS){
			_nextStageButton.gameObject.SetActive(true);
			_nextStageButtonSpriteText.gameObject.SetActive(true);
		}else{
			_nextStageButton.gameObject.SetActive(false);
			_nextStageButtonSpriteText.gameObject.SetActive(false);
		}
		rewardCount = 0;
	}

	int prevStars;
	public GameObject starParticlePrefab;
	public GameObject stageUnlockParticlePrefab;

	public void PanelLoaded(){
		// Read before SetStageStars is called, so it holds the count stored before this result; it
		// decides which stars pay out coins.
		prevStars = StageManager.StageStars(UserManager.GetInstance().Stage);

		StageManager.SetStageStars(UserManager.GetInstance().Stage,GameTopBannerView.GetInstance().GetStageStars());
		// When no star goes above the previous best, no coins will fly, so the button is shown
		// here; for example, 2 stars after a stored 3.
		if (GameTopBannerView.GetInstance().GetStageStars() <= prevStars)
		{
			_nextStageButton.gameObject.SetActive(true);
			_nextStageButtonSpriteText.gameObject.SetActive(true);
		}
		MapPanel.GetInstance().UpdateStageStatus(UserManager.GetInstance().Stage);
		MapPanel.GetInstance().UpdateStageStatus(UserManager.GetInstance().Stage + 1);
		// Set before the early return so the sequence begins at star 1; with zero stars no effect
		// is spawned and all stars stay grey.
		starIndex = 1;
		if(GameTopBannerView.GetInstance().GetStageStars() < 1)	return;

		GameObject gO1 = Instantiate(GameEngine.GetInstance().starScaleInPrefab);
		gO1.transform.parent = _star1.transform.parent;
		gO1.transform.localScale = new Vector3(1f,1f,1f);
		(gO1.GetComponent(typeof(StarScaleInEffect)) as StarScaleInEffect).TargetScale = _star1.transform.localScale;
		gO1.transform.localPosition = new Vector3(_star1.transform.localPosition.x,_star1.transform.localPosition.y,_star1.transform.localPosition.z - 0.1f);
	}

	int starIndex;
	
	/// <summary>
	/// Handles the star at starIndex, then starts the next star's effect and increments starIndex
	/// only if the result reached that rank; an early return leaves starIndex unchanged and ends
	/// the chain. Coins fly only outside boss mode and only for stars above prevStars: 5 for star
	/// 1, 10 for star 2 and 20 for star 3, so going from 1 stored star to 3 launches 30 bullets.
	/// </summary>
	public void StageStarScaleFinish(){
		switch(starIndex){
		case 1:
			_star1.spriteName = "BigStar";
				_star1.color = new Color(1f,1f,1f,1f);
			GameObject starParticleObj1 = Instantiate(starParticlePrefab);
			starParticleObj1.transform.parent = _star1.transform.parent;
			starParticleObj1.transform.localScale = new Vector3(1f,1f,1f);
			starParticleObj1.transform.localPosition = new Vector3(_star1.transform.localPosition.x,
			                                                       _star1.transform.localPosition.y,
			                                                       _star1.transform.localPosition.z - 100f);
			MusicManager.GetInstance().PlaySE(7,100,2);
			if(StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_BOSS)
				if(prevStars < 1)
					for(int i=0;i<5;i++){
						GameObject coinsRObj;
						coinsRObj = Instantiate(_coinsRewardPrefab) as GameObject;
						coinsRObj.transform.parent = transform;
						coinsRObj.transform.localPosition = _star1.transform.localPosition;
						// The shared name lets AddRewardCoins detect whether any bullet is still a
						// child of this panel.
						coinsRObj.name = "coinsRBullet";
						JMRewardCoinsBullet bullet;
						bullet = coinsRObj.GetComponent(typeof(JMRewardCoinsBullet)) as JMRewardCoinsBullet;
						// Bullet i gets delay i+1, so each bullet's delay is one frame longer than
						// the one before.
						bullet.SetDelayFrames(i+1);
						bullet.SetTargetObj(_rewardCoinSprite.gameObject);
					}
			
			if(GameTopBannerView.GetInstance().GetStageStars() < 2)	return;
			GameObject gO2 = Instantiate(GameEngine.GetInstance().starScaleInPrefab);
			gO2.transform.parent = _star2.transform.parent;
			gO2.transform.localScale = new Vector3(1f,1f,1f);
			(gO2.GetComponent(typeof(StarScaleInEffect)) as StarScaleInEffect).TargetScale = _star2.transform.localScale;
			gO2.transform.localPosition = new Vector3(_star2.transform.localPosition.x,_star2.transform.localPosition.y,_star2.transform.localPosition.z - 0.1f);
			starIndex++;
			break;
		case 2:
			_star2.spriteName = "BigStar";
				_star2.color = new Color(1f,1f,1f,1f);
			GameObject starParticleObj2 = Instantiate(starParticlePrefab);
			starParticleObj2.transform.parent = _star1.transform.parent;
			starParticleObj2.transform.localScale = new Vector3(1f,1f,1f);
			starParticleObj2.transform.localPosition = new Vector3(_star2.transform.localPosition.x,
			                                                       _star2.transform.localPosition.y,
			                                                       _star2.transform.localPosition.z - 100f);
			MusicManager.GetInstance().PlaySE(7,100,2);
			if(StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_BOSS)
				if(prevStars < 2)
					for(int i=0;i<10;i++){
						GameObject coinsRObj;
						coinsRObj = Instantiate(_coinsRewardPrefab) as GameObject;
						coinsRObj.transform.parent = transform;
						coinsRObj.transform.localPosition = _star2.transform.localPosition;
						coinsRObj.name = "coinsRBullet";
						JMRewardCoinsBullet bullet;
						bullet = coinsRObj.GetComponent(typeof(JMRewardCoinsBullet)) as JMRewardCoinsBullet;
						bullet.SetDelayFrames(i+1);
						bullet.SetTargetObj(_rewardCoinSprite.gameObject);
					}
			
			if(GameTopBannerView.GetInstance().GetStageStars() < 3)	return;
			GameObject gO3 = Instantiate(GameEngine.GetInstance().starScaleInPrefab);
			gO3.transform.parent = _star3.transform.parent;
			gO3.transform.localScale = new Vector3(1f,1f,1f);
			(gO3.GetComponent(typeof(StarScaleInEffect)) as StarScaleInEffect).TargetScale = _star3.transform.localScale;
			gO3.transform.localPosition = new Vector3(_star3.transform.localPosition.x,_star3.transform.localPosition.y,_star3.transform.localPosition.z - 0.1f);
			starIndex++;
			break;
		case 3:
			_star3.spriteName = "BigStar";
				_star3.color = new Color(1f,1f,1f,1f);
			GameObject starParticleObj3 = Instantiate(starParticlePrefab);
			starParticleObj3.transform.parent = _star1.transform.parent;
			starParticleObj3.transform.localScale = new Vector3(1f,1f,1f);
			starParticleObj3.transform.localPosition = new Vector3(_star3.transform.localPosition.x,
			                                                       _star3.transform.localPosition.y,
			                                                       _star3.transform.localPosition.z - 100f);
			MusicManager.GetInstance().PlaySE(7,100,2);
			if(StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_BOSS)
				if(prevStars < 3)
					for(int i=0;i<20;i++){
						GameObject coinsRObj;
						coinsRObj = Instantiate(_coinsRewardPrefab) as GameObject;
						coinsRObj.transform.parent = transform;
						coinsRObj.transform.localPosition = _star3.transform.localPosition;
						coinsRObj.name = "coinsRBullet";
						JMRewardCoinsBullet bullet;
						bullet = coinsRObj.GetComponent(typeof(JMRewardCoinsBullet)) as JMRewardCoinsBullet;
						bullet.SetDelayFrames(i+1);
						bullet.SetTargetObj(_rewardCoinSprite.gameObject);
					}
			break;		
		}
	}
	
	
	public static StagePassPanel GetInstance(){
		return _instance;
	}
}
