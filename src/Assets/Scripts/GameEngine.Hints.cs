/*
 * Gameplay helpers for a grid match game, all working on the engine's shared board state: `_data`
 * holds cell types, `_cubeData` and `cubesScriptReflection` hold cube objects and scripts, and
 * `_currentWindowStartRow` marks the top of a nine-row window that most scans stay inside. The
 * helpers show combo banners, fire boss bullets at random cubes and shift runs of cells into empty
 * columns. They also report whether cubes are still moving, search for a swap that would make a
 * match, and react when a cube loses its chain or mask. `CheckIfCanSwitch` must run before
 * `ShowHint2` or `ShowHint`, because it records the hint cell and direction through `StoreHint`
 * and both of them read those values back.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Counts 2 to 6 spawn two sprites each: a shared background at depth 34 and a count-specific
	/// text at depth 35, drawn over it. Counts above 6 reuse the count-6 text. After a banner is
	/// shown, `matchCombo` is reset to 0; counts of 1 or less show nothing and are left unchanged.
	/// </summary>
	public void ShowComboText()
	{
		if (!_gamePlaying)
		{
			return;
		}
		
		// A `default` label placed before `case 6` does not affect matching in C#, so 6 still
		// reaches its own case.
		switch (matchCombo)
		{
		// A single match gets no banner, and the count is kept so that later matches can raise it.
		case 1:
			break;
		case 2:
			MusicManager.GetInstance().PlaySE(32, 100, 2);
			GameObject goodBgObj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			goodBgObj.transform.parent = _powerPanel.transform;
			// Scale starts at zero, so the sprite is invisible until something else gives it a
			// size.
			goodBgObj.transform.localScale = new Vector3(0f, 0f, 0f);
			// The panel's own local offset is subtracted so that, for an unscaled panel, the
			// sprite sits at (320, 420) in the panel's parent. For example, a panel at (100, 50)
			// gives the sprite a local position of (220, 370, -10).
			goodBgObj.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 goodBg = goodBgObj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			goodBg.SpriteName = "ComboTextBg";
			goodBg.Depth = 34;
			// The background enters with an offset of 1, while the text below uses 80 and stays
			// 0.15 seconds longer (0.55 against 0.4).
			goodBg.InYOffsetPos = 1;
			goodBg.InTime = 0.4f;
			goodBg.LastTime = 0.4f;
			GameObject goodTextObj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			goodTextObj.transform.parent = _powerPanel.transform;
			goodTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			goodTextObj.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 goodText = goodTextObj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			goodText.SpriteName = "ComboTextGood";
			goodText.Depth = 35;
			goodText.InYOffsetPos = 80;
			goodText.InTime = 0.4f;
			goodText.LastTime = 0.55f;
			// Resetting here stops the same combo from replaying if this method is called again
			// before another match is counted.
			matchCombo = 0;
			break;
		case 3:
			MusicManager.GetInstance().PlaySE(33, 100, 2);			
			GameObject greatBgObj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			greatBgObj.transform.parent = _powerPanel.transform;
			greatBgObj.transform.localScale = new Vector3(0f, 0f, 0f);
			greatBgObj.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 greatBg = greatBgObj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			greatBg.SpriteName = "ComboTextBg";
			greatBg.Depth = 34;
			greatBg.InYOffsetPos = 1;
			greatBg.InTime = 0.4f;
			greatBg.LastTime = 0.4f;
			GameObject greatTextObj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			greatTextObj.transform.parent = _powerPanel.transform;
			greatTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			greatTextObj.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 greatText = greatTextObj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			greatText.SpriteName = "ComboTextGreat";
			greatText.Depth = 35;
			greatText.InYOffsetPos = 80;
			greatText.InTime = 0.4f;
			greatText.LastTime = 0.55f;
			matchCombo = 0;
			break;
		case 4:
			MusicManager.GetInstance().PlaySE(34, 100, 2);
			GameObject excellentBgObj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			excellentBgObj.transform.parent = _powerPanel.transform;
			excellentBgObj.transform.localScale = new Vector3(0f, 0f, 0f);
			excellentBgObj.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 excellentBg = excellentBgObj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			excellentBg.SpriteName = "ComboTextBg";
			excellentBg.Depth = 34;
			excellentBg.InYOffsetPos = 1;
			excellentBg.InTime = 0.4f;
			excellentBg.LastTime = 0.4f;
			GameObject excellentTextObj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			excellentTextObj.transform.parent = _powerPanel.transform;
			excellentTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			excellentTextObj.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 excellentText = excellentTextObj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			excellentText.SpriteName = "ComboTextExcellent";
			excellentText.Depth = 35;
			excellentText.InYOffsetPos = 80;
			excellentText.InTime = 0.4f;
			excellentText.LastTime = 0.55f;
			matchCombo = 0;
			break;
		case 5:
			MusicManager.GetInstance().PlaySE(35, 100, 2);
			GameObject amazingBgObj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			amazingBgObj.transform.parent = _powerPanel.transform;
			amazingBgObj.transform.localScale = new Vector3(0f, 0f, 0f);
			amazingBgObj.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 amazingBg = amazingBgObj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			amazingBg.SpriteName = "ComboTextBg";
			amazingBg.Depth = 34;
			amazingBg.InYOffsetPos = 1;
			amazingBg.InTime = 0.4f;
			amazingBg.LastTime = 0.4f;
			GameObject amazingTextObj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			amazingTextObj.transform.parent = _powerPanel.transform;
			amazingTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			amazingTextObj.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 amazingText = amazingTextObj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			amazingText.SpriteName = "ComboTextAmazing";
			amazingText.Depth = 35;
			amazingText.InYOffsetPos = 80;
			amazingText.InTime = 0.4f;
			amazingText.LastTime = 0.55f;
			matchCombo = 0;
			break;
		// Covers 0, negative counts and any count above 6; counts above 6 are then handled by the
		// check after the switch.
		default:
			break;
		case 6:
			MusicManager.GetInstance().PlaySE(36, 100, 2);		
			GameObject unbelievableBgObj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			unbelievableBgObj.transform.parent = _powerPanel.transform;
			unbelievableBgObj.transform.localScale = new Vector3(0f, 0f, 0f);
			unbelievableBgObj.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 unbelievableBg = unbelievableBgObj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			unbelievableBg.SpriteName = "ComboTextBg";
			unbelievableBg.Depth = 34;
			unbelievableBg.InYOffsetPos = 1;
			unbelievableBg.InTime = 0.4f;
			unbelievableBg.LastTime = 0.4f;			
			GameObject unbelievableTextObj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			unbelievableTextObj.transform.parent = _powerPanel.transform;
			unbelievableTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			unbelievableTextObj.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 unbelievableText = unbelievableTextObj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			unbelievableText.SpriteName = "ComboTextUnblievable";
			unbelievableText.Depth = 35;
			unbelievableText.InYOffsetPos = 80;
			unbelievableText.InTime = 0.4f;
			unbelievableText.LastTime = 0.55f;
			matchCombo = 0;
			break;
		}
		
		// Reached only by counts of 7 or more, because cases 2 to 6 have already reset
		// `matchCombo` to 0. It repeats the count-6 banner and reset.
		if (matchCombo > 6)
		{
			MusicManager.GetInstance().PlaySE(36, 100, 2);			
			GameObject unbelievableBgObj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			unbelievableBgObj.transform.parent = _powerPanel.transform;
			unbelievableBgObj.transform.localScale = new Vector3(0f, 0f, 0f);
			unbelievableBgObj.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 unbelievableBg = unbelievableBgObj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			unbelievableBg.SpriteName = "ComboTextBg";
			unbelievableBg.Depth = 34;
			unbelievableBg.InYOffsetPos = 1;
			unbelievableBg.InTime = 0.4f;
			unbelievableBg.LastTime = 0.4f;			
			GameObject unbelievableTextObj = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			unbelievableTextObj.transform.parent = _powerPanel.transform;
			unbelievableTextObj.transform.localScale = new Vector3(0f, 0f, 0f);
			unbelievableTextObj.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 unbelievableText = unbelievableTextObj.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			unbelievableText.SpriteName = "ComboTextUnblievable";
			unbelievableText.Depth = 35;
			unbelievableText.InYOffsetPos = 80;
			unbelievableText.InTime = 0.4f;
			unbelievableText.LastTime = 0.55f;
			matchCombo = 0;
		}
	}

	/// <summary>
	/// Walks every object in `allCubes`. It refills trapped cubes, then sets `OutputNum` to 1 on
	/// every cube whose cell is not a background shadow. Each object must carry a `GameCube`
	/// component, or the dereference that follows fails.
	/// </summary>
	public void ResetCubesOutputNums()
	{
		foreach(GameObject cube in allCubes)
		{
			GameCube gcube = cube.GetComponent(typeof(GameCube)) as GameCube;
			if (gcube.Trapped)
			{
				gcube.TrappedRefill();
			}
			if (!IsBackgroundShadow(gcube.GetCOX(), gcube.GetCOY()))
			{
				gcube.OutputNum = 1;
			}
		}
	}
	
	/// <summary>
	/// Raw counter behind `BossAtttacking`; any positive value reads as an attack in progress.
	/// </summary>
	public int FlyingBossBullet {
		get { return flyingBossBullet; }
		set { flyingBossBullet = value; }
	}
	
	public bool BossAtttacking
	{
		get {
			return flyingBossBullet > 0;
		}
	}
	
	/// <summary>
	/// Holds `_boostAttackingFlag` true for 0.75 seconds and then clears it. It is started by name
	/// through `StartCoroutine`, so renaming this method breaks that call.
	/// </summary>
	private IEnumerator InvokeBossAttackCo()
	{
		_boostAttackingFlag = true;
		
		Debug.Log("InvokeBossAttackCo  enter  ");
		
		yield return new WaitForSeconds(0.75f);
		
		_boostAttackingFlag = false;
		
		Debug.Log("InvokeBossAttackCo  leave  ");
	}
	
	/// <summary>
	/// Picks `targetNum` random fruit cells and launches one boss bullet at each cell that has a
	/// cube script. Each bullet gets a random type from 1 to `targetTypeNum`. Only the first two
	/// picks are remembered, so a later pick is redrawn only if it equals one of those two.
	/// </summary>
	public void InvokeBossAttack(int targetNum, int targetTypeNum)
	{
		Debug.Log("InvokeBossAttack  enter  " + "targetnum=" + targetNum + ", targetTyepNum=" + targetTypeNum);
		
		GetInstance().CheckDisappearAfterBossAttack();
		
		int t1i, t1j, t2i, t2j, _xc, _yc;
		GameObject gb;
	
		// A starting value of -1 cannot equal any real cell, so the first pick is never redrawn.
		_yc = _xc = t2j = t2i = t1j = t1i = -1;
		
		for (int j = 0; j < targetNum; j++)
		{
			GetARandomFruitForBoss(out _xc, out _yc);
			
			while((_xc == t1i && _yc == t1j) || (_xc == t2i && _yc == t2j))
			{
				GetARandomFruitForBoss(out _xc, out _yc);
			}			

			if (j == 0)
			{				
				t1i = _xc;
				t1j = _yc;				
			}
			else if (j == 1)
			{				
				t2i = _xc;
				t2j = _yc;
			}
			
			// A pick with no script uses up its turn of the loop, so fewer bullets than
			// `targetNum` can be launched.
			if (cubesScriptReflection[_xc, _yc] != null)
			{
				gb = GameObject.Instantiate(bossBulletPrefab) as GameObject;
				gb.transform.parent = _powerPanel.transform;
				// The bullet starts at the world position of the banner's anchor. It is then
				// lowered by `MAX_DRAG_OFF` and moved 30 units lower in local z.
				gb.transform.position = GameTopBannerView.GetInstance().bossCubeTargetAnchor.transform.position;
				gb.transform.localPosition = new Vector3(gb.transform.localPosition.x, gb.transform.localPosition.y - MAX_DRAG_OFF, gb.transform.localPosition.z - 30);
				BossAttackBulletScript script = gb.GetComponent(typeof(BossAttackBulletScript)) as BossAttackBulletScript;
				
				// The integer form of `Random.Range` excludes its upper bound, so `targetTypeNum`
				// 3 yields 1, 2 or 3. A `targetTypeNum` of 0 gives `Range(1, 1)`, which returns 1.
				script.SetBulletType(UnityEngine.Random.Range(1, targetTypeNum + 1));
				script.SetTargetCube(cubesScriptReflection[_xc, _yc]);
			}
		}
		
		// With no targets, no attack window is opened.
		if (targetNum > 0)
		{
			StartCoroutine("InvokeBossAttackCo");
		}		
	}

	/// <summary>
	/// Scans each column from 1 upward for vertical runs of valid stars inside the window and moves
	/// each run left into empty space. Returns true if any run moved.
	/// </summary>
	public bool CheckMoveLeft()
	{
		bool retFlag = false;
		int colStartIndex, colEndIndex, colEmptyIndex;
		colStartIndex = colEndIndex = colEmptyIndex = 0;
		
		for (int j = 1; j < colum; j++)
		{
			for (int i = _currentWindowStartRow; i < _currentWindowStartRow + 9; i++)
			{
				if (IsValidStar(i, j))
				{
					colStartIndex = i;
					
					// Advances `i` past the end of the run. The outer loop's `i++` then skips the
					// cell just after the run, which has already failed `IsValidStar`.
					for (;IsValidStar(i, j);i++);

					colEndIndex = i - 1;
					colEmptyIndex = j - 1;
					
					// A run that touches the top of the window slides as far left as the columns
					// stay empty for its rows. For example, a run in column 3 with columns 2 and 1
					// empty and column 0 filled stops at column 0 and moves to column 1.
					if (colStartIndex == _currentWindowStartRow)
					{
						for (;IsEmyptColum(colEmptyIndex, colStartIndex, colEndIndex);colEmptyIndex--);
						if ((colEmptyIndex + 1) < j)
						{
							MoveColumSecToLeft(j, colStartIndex, colEndIndex, colEmptyIndex + 1);
							retFlag = true;
						}
					}
					else if (IsEmyptColum(colEmptyIndex, colStartIndex, colEndIndex))
					{
						MoveColumSecToLeft(j, colStartIndex, colEndIndex, colEmptyIndex);
						retFlag = true;
					}
				}
			}
		}
		
		return retFlag;
	}
	
	/// <summary>
	/// Reports whether a cube of `type` at (`xCo`, `yCo`) would complete a line of three or more,
	/// counted along the row index within the window or along the column index. The cell itself
	/// counts as 1, and same-type neighbours are added outward in both directions until the first
	/// mismatch. Cells outside the window or not clickable return false.
	/// </summary>
	private bool CheckIfCanSwitchSingle(int xCo, int yCo, int type)
	{
		int typeCount;
		bool retFlag = false;
		
		if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
		{
			return retFlag;
		}
	
		if (yCo < 0 || yCo >= colum)
		{
			return retFlag;
		}
		
		// Callers check that `_cubeData` at this cell is not null before calling, because
		// `GetComponent` is called on it here.
		GameCube gameCubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		if (gameCubeScript.IsNonClickableCube())
		{
			return retFlag;
		}
		
		typeCount = 1;
		for (int j = xCo - 1; j >= _currentWindowStartRow; j--)
		{
			if (IsCubeOfType(j, yCo, type))
			{
				typeCount++;
			}
			else
			{
				// Setting `j` past the bound ends the scan at the first mismatch. The `j = 100`
				// form below depends on the bound staying under 100.
				j = -1;
			}
		}      
		 		
		for (int j = (xCo + 1); j < (_currentWindowStartRow + 9); j++)
		{
			if (IsCubeOfType(j, yCo, type))
			{
				typeCount++;
			}
			else
			{
				j = 100;
			}
		}      
		 
		if (typeCount >= 3)
		{
			retFlag = true;
		}
		
		typeCount = 1;      
		 
		for (int j = yCo - 1; j >= 0; j--)
		{
			if (IsCubeOfType(xCo, j, type))
			{
				typeCount++;
			}
			else
			{
				j = -1;
			}
		}	
    	
		for (int j = yCo + 1; j < colum; j++)
		{
			if (IsCubeOfType(xCo, j, type))
			{
				typeCount++;
			}
			else
			{
				j = 100;
			}
		}
	
		if (typeCount >= 3)
		{
			retFlag = true;
		}
		
		return retFlag;
	}
	
	/// <summary>
	/// True while at least one power effect is counted in `_powerFlyNum`.
	/// </summary>
	private bool HavePowerSplashing()
	{
		return _powerFlyNum > 0;
	}

	/// <summary>
	/// Same scan as `HaveMovingCubes`, except that cubes reporting `IsBugCube` are not counted as
	/// busy.
	/// </summary>
	public bool HaveMovingCubesExBug()
	{
		if (DestroyingCubes)
			return true;
		
		if (IsGameReiniting())
		{
			return true;
		}
		
		// The scan runs from the window top to the last row of the board, not only across the nine
		// window rows.
		for (int i = _currentWindowStartRow; i < row; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (cubesTypeReflection[i, j] > 0 && cubesScriptReflection[i, j] != null)
				{
					if (cubesScriptReflection[i, j].IsMoving() || 
						cubesScriptReflection[i, j].IsDestroying() ||
						cubesScriptReflection[i, j].IsFalling())
					{
						if (!cubesScriptReflection[i, j].IsBugCube())
						{
							return true;
						}
					}
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Same body as `HaveMovingCubes`: the board counts as busy while cubes are being destroyed,
	/// while the game is reinitialising, or while any typed cell with a script is moving,
	/// destroying or falling.
	/// </summary>
	public bool HaveMovingCubesEx()
	{
		if (DestroyingCubes)
			return true;
		
		if (IsGameReiniting())
		{
			return true;
		}
		
		for (int i = _currentWindowStartRow; i < row; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (cubesTypeReflection[i, j] > 0 && cubesScriptReflection[i, j] != null)
				{
					if (cubesScriptReflection[i, j].IsMoving() || 
						cubesScriptReflection[i, j].IsDestroying() ||
						cubesScriptReflection[i, j].IsFalling())
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns on the first busy cell it finds. Cells whose type is 0 or below, or that have no
	/// script, are never inspected.
	/// </summary>
	public bool HaveMovingCubes()
	{
		if (DestroyingCubes)
			return true;
		
		if (IsGameReiniting())
		{
			return true;
		}
		
		for (int i = _currentWindowStartRow; i < row; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (cubesTypeReflection[i, j] > 0 && cubesScriptReflection[i, j] != null)
				{
					if (cubesScriptReflection[i, j].IsMoving() || 
						cubesScriptReflection[i, j].IsDestroying() ||
						cubesScriptReflection[i, j].IsFalling())
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Plays the hint animation on the stored hint cell and on its swap partner, each pointed
	/// toward the other. The partner comes from the direction code written by `CheckIfCanSwitch`: 4
	/// means one row index lower, 3 one row higher, 1 one column lower and 2 one column higher.
	/// </summary>
	public void ShowHint2()
	{
		// No hint is shown while cubes move, after the level is won, or once the move count
		// reaches zero.
		if (HaveMovingCubes() || StageManager.GetInstance().CheckVictory() || StageManager.GetInstance().StageMoves <= 0)
		{
			return;
		}
		
		int targetX = hintX;
		int targetY = (hintY + 1);
		int targetDir = 3;
		switch (hintDirection)
		{
		case 4:
			targetX = (hintX - 1); 
			targetY = hintY;
			targetDir = 3;
			break;
		// For example, a hint at (5, 2) with direction 3 gives partner (6, 2), and the partner is
		// animated with direction 4.
		case 3:
			targetX = (hintX + 1); 
			targetY = hintY;
			targetDir = 4;
			break;
		case 1:
			targetX = hintX;
			targetY = (hintY - 1);
			targetDir = 2;
			break;
		case 2:
			targetX = hintX;
			targetY = (hintY + 1);
			targetDir = 1;
			break;
		default:
			break;
		}

		// A cell with no cube is skipped instead of stopping the hint, so the other cell can still
		// animate.
		GameCube gameCube = GetCubeScriptWithTarget(hintX, hintY);
		if (gameCube != null)
		{
			gameCube.ShowHintSniff(hintDirection, 3);
		}		
		gameCube = GetCubeScriptWithTarget(targetX, targetY);
		if (gameCube != null)
		{
			gameCube.ShowHintSniff(targetDir, 3);
		}
	}

	/// <summary>
	/// Runs the elimination check on the stored hint cell, using the type currently held in `_data`
	/// for that cell, and then clears any selection.
	/// </summary>
	public void ShowHint()
	{
		CheckHintCanEliminate(hintX, hintY, _data[hintX, hintY]);
		ClearSelection();
	}

	/// <summary>
	/// Records a pair of cells and a cube type in fields of their own. These are separate from the
	/// `hintX`, `hintY` and `hintDirection` values that `ShowHint2` reads.
	/// </summary>
	private void StoreHint2(int x1, int y1, int x2, int y2, int cType)
	{
		hintX1 = x1;
		hintY1 = y1;
		
		hintX2 = x2;
		hintY2 = y2;
		
		hintCubeType = cType;
	}
	
	/// <summary>
	/// Overwrites the single stored hint. `CheckIfCanSwitch` calls this just before setting
	/// `_hintValid` and returning true.
	/// </summary>
	private void StoreHint(int x, int y, int direction)
	{
		hintX = x;
		hintY = y;
		hintDirection = direction;
	}
	
	/// <summary>
	/// A cell can move only if it lies on the board (the whole board, not just the window), has a
	/// positive type, has a cube object, and is neither trapped nor chained.
	/// </summary>
	private bool CanMovingCube(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if (_data[xCo,yCo] <= 0)
		{
			return false;
		}
		if (_cubeData[xCo,yCo] == null)
		{
			return false;
		}
		
		GameCube cubeScript = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		
		if (cubeScript.Trapped)
		{
			return false;
		}
		
		if (IsCubeChained(xCo, yCo))
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Returns true either when the board is busy, so it must not be treated as stuck, or when a
	/// swap inside the window would make a match, in which case the hint is stored. False means no
	/// such swap was found.
	/// </summary>
	private bool CheckIfCanSwitch()
	{
		GameCube gcScript;
		// Always false here, which turns every trace log off; set it to true to trace the search.
		bool debugFlag = false;
		
		if (debugFlag)
		{
			Debug.Log("CheckIfCanSwitch  enter");
		}
		
		if (Splashing)
		{
			if (debugFlag)
				Debug.Log("CheckIfCanSwitch  splashing");
			return true;
		}
		if (!gameInitFinished)
		{
			if (debugFlag)
				Debug.Log("CheckIfCanSwitch  !gameInitFinished");
			return true;
		}
		if (InState(1))
		{
			if (debugFlag)
				Debug.Log("CheckIfCanSwitch  in state GAME_STATE_INIT");
			return true;
		}
		if (IsViewWindowMoving())
		{
			if (debugFlag)
				Debug.Log("CheckIfCanSwitch  IsViewWindowMoving");
			return true;
		}
		if (!GameTimePlaying())
		{
			if (debugFlag)
				Debug.Log("CheckIfCanSwitch  !GameTimePlaying");
			return true;
		}
		if (destroyingCubesFlag)
		{
			if (debugFlag)
				Debug.Log("CheckIfCanSwitch  DestroyingCubes");
			return true;
		}
		
		if (IsViewWindowMoving())
		{
			if (debugFlag)
				Debug.Log("CheckIfCanSwitch  IsViewWindowMoving");
			return true;
		}
		
		if (HaveMovingCubes())
		{
			if (debugFlag)
				Debug.Log("CheckIfCanSwitch  have moving cubes");
			return true;
		}
		
		// Swaps are simulated on `_data` in place. The neighbour's type is written into the origin
		// cell, then the neighbour cell is tested with the origin's real type.
		for(int i = _currentWindowStartRow; i < (_currentWindowStartRow + 9); i++)
		{
			for(int j = 0; j < colum; j++)
			{
				if (debugFlag)
				{
					Debug.Log("[" + i + "," + j +"] loop once");
				}
				
				if (StageManager.GetInstance().BackgroundBlockWall(i, j) ||
					StageManager.GetInstance().BackgroundBlockBlankNoCube(i, j) ||
					IsCubeMushroom(i, j) ||
					IsCubeFoam(i, j) ||
					IsCubeFoamFix(i, j) ||
					IsCubeHat(i, j) ||
				    (_cubeData[i,j] == null))
				{
					continue;
				}
				
				gcScript = _cubeData[i,j].GetComponent(typeof(GameCube)) as GameCube;
				if (gcScript.IsNonClickableCube() || gcScript.IsChained())
				{
					continue;
				}
				
				int type = gcScript.GetCubeType();
				// `realType` is the copy kept so the origin cell can be restored. It must be
				// written back before every return and before the next direction is tried, or
				// later searches would read a corrupted board.
				int realType = _data[i,j];
				
				if (i >= (1 + _currentWindowStartRow))
				{
					// The temporary write matters. Take rows 3, 4 and 5 holding A, B and A, with
					// the origin at row 5. Moving A to row 4 would falsely count row 5 as a third
					// A; with row 5 temporarily holding B, the count is correctly 2.
					_data[i,j] = _data[i - 1,j];
					if (!IsCubeChained(i - 1, j) && !StageManager.GetInstance().BackgroundBlockWall(i - 1, j) && !IsCubeMushroom(i - 1, j) && _cubeData[i - 1,j] != null && CheckIfCanSwitchSingle(
						i - 1, 
						j, 
						realType))
					{
						if (debugFlag)
						{
							Debug.Log("CheckIfCanSwitch 1  " +
							          "i=" + i +
							          ",j=" + j + " - " + "DOWN");
						}
						
						_data[i,j] = realType;
						StoreHint(i, j, 4);
						_hintValid = true;
						return true;
					}
				}
				_data[i,j] = realType;
		
				// For the last window row, this neighbour falls outside the window, so
				// `CheckIfCanSwitchSingle` returns false for it.
				if (i < (row - 1))
				{
					_data[i,j] = _data[i + 1,j];
					if (!IsCubeChained(i + 1, j) && !StageManager.GetInstance().BackgroundBlockWall(i + 1, j) && !IsCubeMushroom(i + 1, j) &&  _cubeData[i + 1,j] != null && CheckIfCanSwitchSingle(
						i + 1, 
						j, 
						realType))
					{
						if (debugFlag)
						{
							Debug.Log("CheckIfCanSwitch 3  " +
							          "i=" + i +
							          ",j=" + j + " - " + "UP");
						}
						
						_data[i,j] = realType;			
						StoreHint(i, j, 3);
						_hintValid = true;
						return true;
					}
				}
				_data[i,j] = realType;
				
				// Only the origin's type is tested at each neighbour. The neighbour's own move
				// into the origin is tested when the loop reaches that neighbour and tries the
				// opposite direction, if that cell passes the skip filters.
				if (j >= 1)
				{
					_data[i,j] = _data[i,j - 1];
					if (!IsCubeChained(i, j - 1) && !StageManager.GetInstance().BackgroundBlockWall(i, j - 1) && !IsCubeMushroom(i, j - 1) && _cubeData[i,j - 1] != null && CheckIfCanSwitchSingle(
						i,
						j - 1,
						realType))
					{
						if (debugFlag)
						{
							Debug.Log("CheckIfCanSwitch 5  " +
							          "i=" + i +
							          ",j=" + j + " - " + "LEFT");
						}
						
						_data[i,j] = realType;
						StoreHint(i, j, 1);
						_hintValid = true;
						return true;
					}
				}
				_data[i,j] = realType;
		
				if (j < (colum - 1))
				{
					_data[i,j] = _data[i,j + 1];
					if (!IsCubeChained(i, j + 1) && !StageManager.GetInstance().BackgroundBlockWall(i, j + 1) && !IsCubeMushroom(i, j + 1) && _cubeData[i,j + 1] != null && CheckIfCanSwitchSingle(
						i,
						j + 1,
						realType))
					{
						if (debugFlag)
						{
							Debug.Log("CheckIfCanSwitch 7  " +
							          "i=" + i +
							          ",j=" + j + " - " + "RIGHT");
						}
						
						_data[i,j] = realType;
						StoreHint(i, j, 2);
						_hintValid = true;
						return true;
					}
				}
				_data[i,j] = realType;				
			}
		}	
		
		return false;
	}
	
	/// <summary>
	/// Logs the type and cube object of every row in column `c`.
	/// </summary>
	private void DebugColum(int c)
	{
		for (int i = 0; i < row; i++)
		{
			Debug.Log("_data[" + i + "," + c + "]=" + _data[i,c]);
			Debug.Log("_cubeData[" + i + "," + c + "]=" + _cubeData[i,c]);
		}
	}

	/// <summary>
	/// Schedules a delayed empty-cell check by raising the flag and restarting its frame counter;
	/// the position and script passed in are not read.
	/// </summary>
	public void NotifyCubeArrowMoveFinish(int xCo, int yCo, GameCube cubeScript)
	{
		_pendingCheckEmpty = true;
		_pendingCheckEmptyFrameIndex = 0;
	}

	/// <summary>
	/// A fixed cube only schedules a delayed swap search. Otherwise, if the cell at the next lower
	/// row index is open and empty, that cell and each further empty open cell toward the window
	/// top get `FallOneLevel`. If not, empty-cell sliding is checked instead.
	/// </summary>
	public void NotifyCubeNMusked(int xCo, int yCo, GameCube cubeScript)
	{
		if (cubeScript.IsFixedCube())
		{
			_pendingCheckIfCanSwitch = true;
			_pendingCheckFrameIndex = 0;
			return;
		}
		
		if (xCo > _currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) && !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0)
		{
			// Marks the released cell's `_data` as empty before the fall loop runs.
			_data[xCo, yCo] = 0;
			
			int cubeFallLeven = 0;
			// Stops at the first filled cell, wall, fixed cube or targeted cube. For example, with
			// `xCo` 6, rows 5 and 4 empty and row 3 filled, `FallOneLevel` runs for rows 5 and 4.
			for (int k = xCo - 1; k >= _currentWindowStartRow; k--)
			{
				if (_data[k, yCo] != 0 || StageManager.GetInstance().BackgroundBlockWall(k, yCo) || IsCubeFixed(k, yCo) || HaveCubeWithTarget(k, yCo))
				{
					break;
				}
				cubeFallLeven++;
				
				FallOneLevel(k, yCo);
			}
		}
		else
		{
			CheckEmptyCubeSlide();
		}
	}

	
	/// <summary>
	/// Same flow as `NotifyCubeNMusked`, except that when nothing can fall, only a diamond cube
	/// acts, through `CubeAtPosition`. The `type` argument is not read.
	/// </summary>
	public void NotifyCubeNChained(int xCo, int yCo, int type, GameObject cube)
	{
		GameCube gameCubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
		
		if (gameCubeScript.IsFixedCube())
		{
			_pendingCheckIfCanSwitch = true;
			_pendingCheckFrameIndex = 0;
			return;
		}
		
		if (xCo > _currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) && !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0)
		{
			_data[xCo, yCo] = 0;
			
			int cubeFallLeven = 0;
			for (int k = xCo - 1; k >= _currentWindowStartRow; k--)
			{
				if (_data[k, yCo] != 0 || StageManager.GetInstance().BackgroundBlockWall(k, yCo) || IsCubeFixed(k, yCo) || HaveCubeWithTarget(k, yCo))
				{
					break;
				}
				cubeFallLeven++;
				
				FallOneLevel(k, yCo);
			}
		}
		else if (gameCubeScript.IsDiamondCube())
		{
			CubeAtPosition(xCo, yCo, 64, cube);
		}
	}
	
	/// <summary>
	/// Does nothing when a drag or swipe finishes.
	/// </summary>
	public void NotifyCubeDragSwipeFinished(int lastX, int lastY, GameObject cube)
	{
	}
	
	/// <summary>
	/// Remembers the cube object as the super bomb target; the reference is stored as given.
	/// </summary>
	public void SetSuperBombTargetCube(GameObject c)
	{
		_superBombTargetCube = c;
	}
	
	/// <summary>
	/// Discards the message it is given.
	/// </summary>
	public void PrintDebugMessage(string m)
	{
	}
	
	/// <summary>
	/// Shows the cube's power debug text as floating text at (320, 320) on the game panel.
	/// </summary>
	public void PringCubePowerDebugMessage(GameCube cubeScript)
	{
		FloatingTextManager.GetInstance().DisplayTextAt(_gamePanel.transform, 320f, 320f, cubeScript.GetPowerDebugMessage());
	}
}
