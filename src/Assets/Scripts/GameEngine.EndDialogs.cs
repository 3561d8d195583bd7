/*
 * Plays the scripted end-of-stage animations for a loss or a win, and holds the helpers the engine
 * uses near a stage's end: firing bullets from leftover moves, setting off power cubes, and
 * picking random target cells for special effects. Each animation spawns timed copies of
 * victorySpritePrefab under _powerPanel and holds a busy flag for the whole sequence. It then
 * hands off to MessageWindow or GameView. Each random picker tries up to 1000 random cells in the
 * nine rows from _currentWindowStartRow, then scans allCubes in order, and returns null if nothing
 * qualifies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Umeng;

public partial class GameEngine : MonoBehaviour
{	
	/// <summary>
	/// Starting the coroutine by name lets it be stopped by the same string. Unity runs it at once
	/// up to its first yield, so the sound and the background sprite are created before the
	/// out-moves window closes and _gamePlaying drops.
	/// </summary>
	public void ShowLoseDialog()
	{
		_pendingCheckFruitsMoveFlag = false;
		StartCoroutine("ShowLoseDialogCo");
		
		// close the out moves window
		MessageWindow.GetInstance().CloseOutMovesWindow();
		_gamePlaying = false;
	}

	/// <summary>
	/// Lose timeline: the waits add up to 0.3+0.1+0.1+0.1+0.3+0.1+0.1+2.4 = 3.5 seconds. Only after
	/// that does the coroutine clear _loseAnimingFlag, open the failed window, request the
	/// interstitial ad and report the failure.
	/// </summary>
	private IEnumerator ShowLoseDialogCo()
	{
		_loseAnimingFlag = true;
		// Each target is reduced by the panel's own local position. For an unscaled, unrotated
		// panel at (20, 40), the background's 320,360 becomes local 300,320, which is 320,360 in
		// the panel's parent space.
		float magicX = _powerPanel.transform.localPosition.x;
		float magicY = _powerPanel.transform.localPosition.y;
		MusicManager.GetInstance().PlaySE(8, 100, 3);
		GameObject go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		// Zero scale keeps each copy invisible until something later changes its scale; z of -10
		// places it in front of the panel.
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(320 - magicX, 360 - magicY, -10.0f);
		// The as-cast yields null if the prefab lacks SpriteUpInDownOut1, and the next assignment
		// then throws.
		SpriteUpInDownOut1 sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "FailBg";
		// Depths used in this sequence: background 30, text pieces 34, fail fish 35, the
		// Fish_1_pao copies 36.
		sprite.Depth = 30;
		sprite.InYOffsetPos = 400;
		// Spawn time plus LastTime stays at 2.0 or 2.1 seconds for every piece here. For example,
		// the background is 0 + 2.0, and FailText_3 is 0.4 + 1.6. Changing a delay shifts that sum
		// unless LastTime changes with it.
		sprite.LastTime = 2.0f;		
		yield return new WaitForSeconds(0.3f);
		
		// The text pieces appear from the centre outward: FailText_4 at x 340, then FailText_3 and
		// FailText_5 at 233 and 409, then FailText_2 and FailText_6 at 147 and 486.
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(340 - magicX, 420 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "FailText_4";		
		sprite.Depth = 34;
		sprite.InYOffsetPos = 180;
		sprite.LastTime = 1.7f;
		
		yield return new WaitForSeconds(0.1f);
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(233 - magicX, 420 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "FailText_3";		
		sprite.Depth = 34;
		sprite.InYOffsetPos = 180;
		sprite.LastTime = 1.6f;
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(409 - magicX, 420 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "FailText_5";		
		sprite.Depth = 34;
		sprite.InYOffsetPos = 180;
		sprite.LastTime = 1.6f;
		
		yield return new WaitForSeconds(0.1f);
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(147 - magicX, 420 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "FailText_2";		
		sprite.Depth = 34;
		sprite.InYOffsetPos = 180;
		sprite.LastTime = 1.6f;
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(486 - magicX, 420 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "FailText_6";		
		sprite.Depth = 34;
		sprite.InYOffsetPos = 180;
		sprite.LastTime = 1.6f;
		
		yield return new WaitForSeconds(0.1f);
		
		// Seven Fish_1_pao copies go to fixed spots, the same spots the victory sequence uses.
		// Their negative InYOffsetPos is the opposite sign from the text (180) and background
		// (400).
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(353 - magicX, 368 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "Fish_1_pao";
		sprite.Depth = 36;
		sprite.InYOffsetPos = -50;
		sprite.LastTime = 1.5f;
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(162 - magicX, 401 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "Fish_1_pao";
		sprite.Depth = 36;
		sprite.InYOffsetPos = -50;
		sprite.LastTime = 1.5f;		
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(351 - magicX, 487 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "Fish_1_pao";
		sprite.Depth = 36;
		sprite.InYOffsetPos = -50;
		sprite.LastTime = 1.5f;	
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(532 - magicX, 498 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "Fish_1_pao";
		sprite.Depth = 36;
		sprite.InYOffsetPos = -50;
		sprite.LastTime = 1.5f;
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(113 - magicX, 289 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "Fish_1_pao";
		sprite.Depth = 36;
		sprite.InYOffsetPos = -50;
		sprite.LastTime = 1.5f;
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(557 - magicX, 340 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "Fish_1_pao";
		sprite.Depth = 36;
		sprite.InYOffsetPos = -50;
		sprite.LastTime = 1.5f;		
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(292 - magicX, 607 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "Fish_1_pao";
		sprite.Depth = 36;
		sprite.InYOffsetPos = -50;
		sprite.LastTime = 1.5f;		
		
		// Two waits in a row give a 0.3 second gap before the fail fish.
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(0.1f);
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(269 - magicX, 505 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "FailFish1";
		sprite.Depth = 35;
		sprite.InYOffsetPos = -60;
		sprite.LastTime = 1.2f;
		
		yield return new WaitForSeconds(0.1f);
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(400 - magicX, 566 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "FailFish2";
		sprite.Depth = 35;
		sprite.InYOffsetPos = -60;
		sprite.LastTime = 1.1f;
		
		yield return new WaitForSeconds(0.1f);
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(501 - magicX, 502 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "FailFish3";
		sprite.Depth = 35;
		sprite.InYOffsetPos = -60;
		sprite.LastTime = 1.0f;
		
		// The 2.4 second hold keeps _loseAnimingFlag true until the last pieces have had time to
		// finish.
		yield return new WaitForSeconds(2.4f);
		_loseAnimingFlag = false;		
		
		MessageWindow.GetInstance().StageFailed(true);
		
		AdBannerManager.GetInstance().ShowInterstitialAD();
		
		// The event name is built from the current stage, so stage 12 reports "Level 12".
		GA.FailLevel("Level " + UserManager.GetInstance().Stage);
		
	}
		
	/// <summary>
	/// Victory timeline: the waits add up to 0.4+0.3+2.3 = 3.0 seconds, with _victoryDialogAniming
	/// true throughout. Every piece ends at spawn time plus LastTime = 1.7. For example, the
	/// background is 0 + 1.7, the text and bubbles are 0.4 + 1.3, and the fish is 0.7 + 1.0.
	/// </summary>
	private IEnumerator ShowVictoryDialogCo()
	{
		_victoryDialogAniming = true;
		float magicX = _powerPanel.transform.localPosition.x;
		float magicY = _powerPanel.transform.localPosition.y;
		MusicManager.GetInstance().PlaySE(9, 100, 1);
		GameObject go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(320 - magicX, 360 - magicY, -10.0f);
		SpriteUpInDownOut1 sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "VictoryBg";
		sprite.Depth = 30;
		sprite.InYOffsetPos = 400;
		sprite.LastTime = 1.7f;
		
		yield return new WaitForSeconds(0.4f);
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(320 - magicX, 420 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "VictoryText";	
		
		sprite.Depth = 34;
		sprite.InYOffsetPos = 180;
		sprite.LastTime = 1.3f;
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(353 - magicX, 368 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "Fish_1_pao";
		sprite.Depth = 36;
		sprite.InYOffsetPos = -50;
		sprite.LastTime = 1.3f;
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(162 - magicX, 401 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "Fish_1_pao";
		sprite.Depth = 36;
		sprite.InYOffsetPos = -50;
		sprite.LastTime = 1.3f;		
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(351 - magicX, 487 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "Fish_1_pao";
		sprite.Depth = 36;
		sprite.InYOffsetPos = -50;
		sprite.LastTime = 1.3f;	
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(532 - magicX, 498 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "Fish_1_pao";
		sprite.Depth = 36;
		sprite.InYOffsetPos = -50;
		sprite.LastTime = 1.3f;
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(113 - magicX, 289 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "Fish_1_pao";
		sprite.Depth = 36;
		sprite.InYOffsetPos = -50;
		sprite.LastTime = 1.3f;
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(557 - magicX, 340 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "Fish_1_pao";
		sprite.Depth = 36;
		sprite.InYOffsetPos = -50;
		sprite.LastTime = 1.3f;		
		
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(292 - magicX, 607 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "Fish_1_pao";
		sprite.Depth = 36;
		sprite.InYOffsetPos = -50;
		sprite.LastTime = 1.3f;
		
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(0.1f);
		// VictoryFish at depth 33 sits below the VictoryText at 34.
		go = (GameObject)GameObject.Instantiate(victorySpritePrefab);
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localPosition = new UnityEngine.Vector3(216 - magicX, 680 - magicY, -10.0f);
		sprite = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		sprite.SpriteName = "VictoryFish";
		sprite.Depth = 33;
		sprite.InYOffsetPos = -60;
		sprite.LastTime = 1.0f;
		
		yield return new WaitForSeconds(2.3f);
		_victoryDialogAniming = false;
		// The stage victory call comes only after the flag is cleared, so any check of the flag
		// reads false by then.
		GameView.GetInstance().StageVictory();
		
	}
	
	/// <summary>
	/// Turns leftover moves into bullets, one every 0.03 seconds, capped at 10 per run. With 14
	/// moves left, it fires 10 bullets and leaves StageMoves at 4. The moves condition is re-read
	/// each pass, so moves taken elsewhere end the loop sooner.
	/// </summary>
	private IEnumerator FireSplashBullets()
	{
		int count = 0;
		// Background block flags are reset before any bullet is fired.
		ResetBackgroundBlockFlags();
		while(StageManager.GetInstance().StageMoves>0 &&count<10)
		{	
			// The move is spent before the bullet exists, but the banner only refreshes after the
			// wait.
			StageManager.GetInstance().StageMoves--;
			int xCo,yCo;
			GameObject cube = GetARandomFruit(out xCo,out yCo);	
			GameCube _cube = cube.GetComponent(typeof(GameCube)) as GameCube;				
			
			GameObject bullet = (GameObject)GameObject.Instantiate(splashBulletPrefab);
			bullet.transform.parent = _gamePanel.transform;
			bullet.name = "SplashBullet";

			// The world position is copied first and the local z is offset afterwards. Setting the
			// world position overwrites local z, so reversing these two lines would lose the -10
			// offset.
			bullet.transform.position = GameTopBannerView.GetInstance().targetMovesObj.transform.position;
			bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x, bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10.0f);
			bullet.transform.localScale = new Vector3(1.0f,1.0f,1.0f);	// For weird bugs

			SplashBulletScript script = bullet.GetComponent(typeof(SplashBulletScript)) as SplashBulletScript;
			script.TargetPos = _cube.transform.position;
			// Each bullet carries the target's world position and its GameCube script, with
			// PowerFlag fixed at -2.
			script.PowerFlag = -2;
			script.CubeScript = _cube;

			MusicManager.GetInstance().PlaySE(12, 100, 3);
		
			yield return new WaitForSeconds(0.03f);
			
			GameTopBannerView.GetInstance().UpdateMoves();
			count++;
		}
		
	}
	
	public bool DestroyCubeCurrentFrameFlag
	{
		get
		{
			return destroyCubeCurrentFrameFlag;
		}
		set
		{
			destroyCubeCurrentFrameFlag = value;
		}
	}
	
	/// <summary>
	/// Checks every non-null entry of allCubes without stopping at the first hit, and returns true
	/// if any is a power cube. An empty collection gives false.
	/// </summary>
	private bool HavePowerFruits()
	{
		bool flag = false;
		foreach(GameObject go in allCubes) {
			if(go != null)
			{
				GameCube cube = go.GetComponent(typeof(GameCube)) as GameCube;
				if(cube.IsPowerCube())
					flag = true;
			}
		}		
		return flag;
	}
	
	public int SplashBulletNum
	{
		get
		{
			return splashBulletNum;
		}
		set
		{
			splashBulletNum = value;
		}
	}
	
	/// <summary>
	/// True while the counter is above zero. Here the counter changes only through SplashBulletNum
	/// or its field, never from this method.
	/// </summary>
	private bool HaveSplashBulletFlying()
	{
		return SplashBulletNum > 0;
	}
	
	
	
	/// <summary>
	/// Resets _superBombTargetPowerType to -1, then calls DestroyMeBySuperPower(false) on every
	/// direct child of _gamePanel that carries a power GameCube. Children without a GameCube are
	/// skipped. The child count is read once before the loop. The result is true if at least one
	/// power cube was set off.
	/// </summary>
	private bool InvokeAllPowerCubes()
	{
		bool res = false;		
		_superBombTargetPowerType = -1;
				
		int count = _gamePanel.transform.childCount;
		GameCube cube;
		for(int i=0;i<count;i++)
		{
			cube = _gamePanel.transform.GetChild(i).GetComponent(typeof(GameCube)) as GameCube;
			if(cube != null && cube.IsPowerCube())
			{
				res = true;
				cube.DestroyMeBySuperPower(false);
			}
		}		

		return res;
	}
	
	
	/// <summary>
	/// Reports true only while _splashTime is set and HavePowerSplashing also reports true; outside
	/// the splash phase it is false without further checks.
	/// </summary>
	public bool SplashingCubes 
	{
		get
		{
			if(!_splashTime)
				return false;
			
			if(HavePowerSplashing())
				return true;
			
			
			return false;
		}
	}
	
	public bool TrapBulletFlying
	{
		get
		{
			// Transform.Find with a plain name looks only at direct children, and matches
			// "cubeTrappedBullet(Clone)" exactly. That is the default name Instantiate gives a
			// copy of a prefab named cubeTrappedBullet, so a renamed copy is not counted.
			if(_gamePanel.transform.Find("cubeTrappedBullet(Clone)")!=null)
				return true;
			
			return false;
		}
	}
	
	public bool Splashing
	{
		get
		{
			return _splashTime;
		}
	}
	
	/// <summary>
	/// Reverses the row index before use, so r = 2 reads row 7 and r = 9 reads row 0. The index is
	/// not offset by _currentWindowStartRow. Every non-null power cube in that row is sent flying
	/// to a random fruit.
	/// </summary>
	public void CheckPowerFruitFlyAgain(int r)
	{
		r = 9-r;
		
		for (int i = 0; i < colum; i++)
		{
			if (_cubeData[r, i] == null)
				continue;
			
			GameCube cube = _cubeData[r, i].GetComponent(typeof(GameCube)) as GameCube;
		    if (cube.IsPowerCube())
		    {
				cube.FruitPowerFlyToRandomFruit();
		    }       
		}
	}
	
	/// <summary>
	/// Row powers at the cell are invoked before column powers.
	/// </summary>
	public void NotifySplashAt(int xCo, int yCo)
	{						
		InvokeRowPowerAt(xCo, yCo);		
		InvokeColumPowerAt(xCo, yCo);				
	}		
	
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so rows run from _currentWindowStartRow to
	/// _currentWindowStartRow+8 and columns from 0 to colum-1. A cell is accepted if it holds a
	/// cube that is neither a non-normal target nor a pumpkin target.
	/// </summary>
	public GameObject GetARandomFruitForBeans(out int xCo, out int yCo)
	{
		bool found = false;		
		int count=0;
		
		xCo = yCo = 0;
		while(count<1000)		
		{
			count++;			
			xCo = Random.Range(_currentWindowStartRow, _currentWindowStartRow+9);
			yCo = Random.Range(0, colum);
			
			if(_cubeData[xCo, yCo]!=null)
			{				
				GameCube cube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
				if(!cube.IsNonNormalTargetCube() && !cube.PumpkinTarget)
				{   found = true;			
					break;
				}			
			}			
		}
		
		// After 1000 misses, the first qualifying cube in allCubes order is used, and its
		// coordinates come from the cube itself rather than from the random draw.
		if(!found)
		{	
			foreach(GameObject go in allCubes) 
			{
				GameCube cube = go.GetComponent(typeof(GameCube)) as GameCube;
				if(!cube.IsNonNormalTargetCube() && !cube.PumpkinTarget)
				{		
					xCo = cube.GetCOX();
					yCo = cube.GetCOY();
					return go;
				}				
			}
		}
		else
		{
			// On stage 3 with stage3PowerFlag set, a successful random pick is replaced by cell
			// (1, 3). Whatever sits there is returned without the target checks. The fallback path
			// never takes this override.
			if(UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
			{
				xCo = 1;
				yCo = 3;
			}
			return _cubeData[xCo, yCo];
		}
		
		return null;		
	}
	
	/// <summary>
	/// Same search as the beans picker, but pumpkin targets are allowed; only non-normal targets
	/// are rejected. The stage 3 override to cell (1, 3) applies here as well.
	/// </summary>
	public GameObject GetARandomFruitForBall(out int xCo, out int yCo)
	{
		bool found = false;		
		int count=0;
		
		xCo = yCo = 0;
		while(count<1000)		
		{
			count++;			
			xCo = Random.Range(_currentWindowStartRow, _currentWindowStartRow+9);
			yCo = Random.Range(0, colum);
			
			if(_cubeData[xCo, yCo]!=null)
			{				
				GameCube cube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
				if(!cube.IsNonNormalTargetCube())
				{   found = true;			
					break;
				}			
			}			
		}
		
		if(!found)
		{	
			foreach(GameObject go in allCubes) 
			{
				GameCube cube = go.GetComponent(typeof(GameCube)) as GameCube;
				if(!cube.IsNonNormalTargetCube())
				{		
					xCo = cube.GetCOX();
					yCo = cube.GetCOY();
					return go;
				}				
			}
		}
		else
		{
			if(UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
			{
				xCo = 1;
				yCo = 3;
			}
			return _cubeData[xCo, yCo];
		}
		
		return null;		
	}
	
	/// <summary>
	/// Same acceptance rule as the ball picker, but with no stage 3 override, so a successful
	/// random pick is always returned as drawn.
	/// </summary>
	public GameObject GetARandomFruitForEggy(out int xCo, out int yCo)
	{
		bool found = false;		
		int count=0;
		
		xCo = yCo = 0;
		while(count<1000)		
		{
			count++;			
			xCo = Random.Range(_currentWindowStartRow, _currentWindowStartRow+9);
			yCo = Random.Range(0, colum);
			
			if(_cubeData[xCo, yCo]!=null)
			{				
				GameCube cube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
				if(!cube.IsNonNormalTargetCube())
				{   found = true;			
					break;
				}			
			}			
		}
		
		if(!found)
		{	
			foreach(GameObject go in allCubes) 
			{
				GameCube cube = go.GetComponent(typeof(GameCube)) as GameCube;
				if(!cube.IsNonNormalTargetCube())
				{		
					xCo = cube.GetCOX();
					yCo = cube.GetCOY();
					return go;
				}				
			}
		}
		else
		{
			return _cubeData[xCo, yCo];
		}
		
		return null;		
	}
	/// <summary>
	/// Skips cells that are already full mud or a single wall, and empty cells. It accepts a cell
	/// whose cube is not a non-mud target, and returns that cell's background block object rather
	/// than the cube.
	/// </summary>
	public GameObject GetARandomBlockForMud(out int xCo, out int yCo)
	{
		bool found = false;		
		int count=0;
		
		xCo = yCo = 0;
		while(count<1000)		
		{
			count++;			
			xCo = Random.Range(_currentWindowStartRow, _currentWindowStartRow+9);
			yCo = Random.Range(0, colum);
			
			if(StageManager.GetInstance().BackgroundMudAll(xCo,yCo) || StageManager.GetInstance().BackgroundWallSingle(xCo,yCo))
				continue;		
			
			if(_cubeData[xCo, yCo]==null)
				continue;			
			
			GameCube cube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if(!cube.IsNonMudTargetCube())
			{   found = true;			
				break;
			}	
					
		}
		
		// The fallback tests only the cube's IsNonMudTargetCube, not the mud and wall checks, so
		// it can return a block the random loop would have skipped.
		if(!found)
		{	
			foreach(GameObject go in allCubes) 
			{
				GameCube cube = go.GetComponent(typeof(GameCube)) as GameCube;
				if(!cube.IsNonMudTargetCube())
				{		
					xCo = cube.GetCOX();
					yCo = cube.GetCOY();
					return _backgroundBlockObjs[xCo, yCo];
				}				
			}
		}
		else
		{			
			return _backgroundBlockObjs[xCo, yCo];
		}
		
		return null;		
	}
	/// <summary>
	/// Same as the mud picker, except that cells already holding a full pao frame are skipped
	/// instead of full mud. Acceptance still uses IsNonMudTargetCube, and the result is again the
	/// background block object.
	/// </summary>
	public GameObject GetARandomBlockForPao(out int xCo, out int yCo)
	{
		bool found = false;		
		int count=0;
		
		xCo = yCo = 0;
		while(count<1000)		
		{
			count++;			
			xCo = Random.Range(_currentWindowStartRow, _currentWindowStartRow+9);
			yCo = Random.Range(0, colum);
			
			if(StageManager.GetInstance().BackgroundFramePaoAll(xCo,yCo) || StageManager.GetInstance().BackgroundWallSingle(xCo,yCo))
				continue;		
			
			if(_cubeData[xCo, yCo]==null)
				continue;			
			
			GameCube cube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if(!cube.IsNonMudTargetCube())
			{   found = true;			
				break;
			}	
					
		}
		
		// As in the mud picker, the fallback skips the background checks and returns the block
		// under the first cube in allCubes that passes IsNonMudTargetCube.
		if(!found)
		{	
			foreach(GameObject go in allCubes) 
			{
				GameCube cube = go.GetComponent(typeof(GameCube)) as GameCube;
				if(!cube.IsNonMudTargetCube())
				{		
					xCo = cube.GetCOX();
					yCo = cube.GetCOY();
					return _backgroundBlockObjs[xCo, yCo];
				}				
			}
		}
		else
		{			
			return _backgroundBlockObjs[xCo, yCo];
		}
		
		return null;		
	}
	/// <summary>
	/// Same logic as the ball picker: rejects only non-normal targets, and applies the stage 3
	/// override to cell (1, 3) on a successful random pick.
	/// </summary>
	public GameObject GetARandomFruitForHoney(out int xCo, out int yCo)
	{
		bool found = false;		
		int count=0;
		
		xCo = yCo = 0;
		while(count<1000)		
		{
			count++;			
			xCo = Random.Range(_currentWindowStartRow, _currentWindowStartRow+9);
			yCo = Random.Range(0, colum);
			
			if(_cubeData[xCo, yCo]!=null)
			{				
				GameCube cube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
				if(!cube.IsNonNormalTargetCube())
				{   found = true;			
					break;
				}			
			}			
		}
		
		if(!found)
		{	
			foreach(GameObject go in allCubes) 
			{
				GameCube cube = go.GetComponent(typeof(GameCube)) as GameCube;
				if(!cube.IsNonNormalTargetCube())
				{		
					xCo = cube.GetCOX();
					yCo = cube.GetCOY();
					return go;
				}				
			}
		}
		else
		{
			if(UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
			{
				xCo = 1;
				yCo = 3;
			}
			return _cubeData[xCo, yCo];
		}
		
		return null;		
	}
	
}
