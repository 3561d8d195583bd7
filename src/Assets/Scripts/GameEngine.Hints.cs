using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class GameEngine : MonoBehaviour
{
	public void ShowComboText()
	{
		if (!_gamePlaying)
		{
			return;
		}
		
		switch (matchCombo)
		{
		case 1:
			break;
		case 2:
			MusicManager.GetInstance().PlaySE(32, 100, 2);
			GameObject gb4 = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			gb4.transform.parent = _powerPanel.transform;
			gb4.transform.localScale = new Vector3(0f, 0f, 0f);
			gb4.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 ud4 = gb4.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			ud4.SpriteName = "ComboTextBg";
			ud4.Depth = 34;
			ud4.InYOffsetPos = 1;
			ud4.InTime = 0.4f;
			ud4.LastTime = 0.4f;
			GameObject gb7 = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			gb7.transform.parent = _powerPanel.transform;
			gb7.transform.localScale = new Vector3(0f, 0f, 0f);
			gb7.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 ud7 = gb7.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			ud7.SpriteName = "ComboTextGood";
			ud7.Depth = 35;
			ud7.InYOffsetPos = 80;
			ud7.InTime = 0.4f;
			ud7.LastTime = 0.55f;
			matchCombo = 0;
			break;
		case 3:
			MusicManager.GetInstance().PlaySE(33, 100, 2);			
			GameObject gb8 = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			gb8.transform.parent = _powerPanel.transform;
			gb8.transform.localScale = new Vector3(0f, 0f, 0f);
			gb8.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 ud8 = gb8.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			ud8.SpriteName = "ComboTextBg";
			ud8.Depth = 34;
			ud8.InYOffsetPos = 1;
			ud8.InTime = 0.4f;
			ud8.LastTime = 0.4f;
			GameObject gb9 = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			gb9.transform.parent = _powerPanel.transform;
			gb9.transform.localScale = new Vector3(0f, 0f, 0f);
			gb9.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 ud9 = gb9.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			ud9.SpriteName = "ComboTextGreat";
			ud9.Depth = 35;
			ud9.InYOffsetPos = 80;
			ud9.InTime = 0.4f;
			ud9.LastTime = 0.55f;
			matchCombo = 0;
			break;
		case 4:
			MusicManager.GetInstance().PlaySE(34, 100, 2);
			GameObject gba = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			gba.transform.parent = _powerPanel.transform;
			gba.transform.localScale = new Vector3(0f, 0f, 0f);
			gba.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 uda = gba.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			uda.SpriteName = "ComboTextBg";
			uda.Depth = 34;
			uda.InYOffsetPos = 1;
			uda.InTime = 0.4f;
			uda.LastTime = 0.4f;
			GameObject gbb = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			gbb.transform.parent = _powerPanel.transform;
			gbb.transform.localScale = new Vector3(0f, 0f, 0f);
			gbb.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 udb = gbb.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			udb.SpriteName = "ComboTextExcellent";
			udb.Depth = 35;
			udb.InYOffsetPos = 80;
			udb.InTime = 0.4f;
			udb.LastTime = 0.55f;
			matchCombo = 0;
			break;
		case 5:
			MusicManager.GetInstance().PlaySE(35, 100, 2);
			GameObject gbc = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			gbc.transform.parent = _powerPanel.transform;
			gbc.transform.localScale = new Vector3(0f, 0f, 0f);
			gbc.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 udc = gbc.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			udc.SpriteName = "ComboTextBg";
			udc.Depth = 34;
			udc.InYOffsetPos = 1;
			udc.InTime = 0.4f;
			udc.LastTime = 0.4f;
			GameObject gbd = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			gbd.transform.parent = _powerPanel.transform;
			gbd.transform.localScale = new Vector3(0f, 0f, 0f);
			gbd.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 udd = gbd.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			udd.SpriteName = "ComboTextAmazing";
			udd.Depth = 35;
			udd.InYOffsetPos = 80;
			udd.InTime = 0.4f;
			udd.LastTime = 0.55f;
			matchCombo = 0;
			break;
		default:
			break;
		case 6:
			MusicManager.GetInstance().PlaySE(36, 100, 2);		
			GameObject gbe = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			gbe.transform.parent = _powerPanel.transform;
			gbe.transform.localScale = new Vector3(0f, 0f, 0f);
			gbe.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 ude = gbe.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			ude.SpriteName = "ComboTextBg";
			ude.Depth = 34;
			ude.InYOffsetPos = 1;
			ude.InTime = 0.4f;
			ude.LastTime = 0.4f;			
			GameObject gbf = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			gbf.transform.parent = _powerPanel.transform;
			gbf.transform.localScale = new Vector3(0f, 0f, 0f);
			gbf.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 udf = gbf.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			udf.SpriteName = "ComboTextUnblievable";
			udf.Depth = 35;
			udf.InYOffsetPos = 80;
			udf.InTime = 0.4f;
			udf.LastTime = 0.55f;
			matchCombo = 0;
			break;
		}
		
		if (matchCombo > 6)
		{
			MusicManager.GetInstance().PlaySE(36, 100, 2);			
			GameObject gbg = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			gbg.transform.parent = _powerPanel.transform;
			gbg.transform.localScale = new Vector3(0f, 0f, 0f);
			gbg.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 udg = gbg.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			udg.SpriteName = "ComboTextBg";
			udg.Depth = 34;
			udg.InYOffsetPos = 1;
			udg.InTime = 0.4f;
			udg.LastTime = 0.4f;			
			GameObject gbh = GameObject.Instantiate(victorySpritePrefab) as GameObject;
			gbh.transform.parent = _powerPanel.transform;
			gbh.transform.localScale = new Vector3(0f, 0f, 0f);
			gbh.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
			SpriteUpInDownOut1 udh = gbh.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			udh.SpriteName = "ComboTextUnblievable";
			udh.Depth = 35;
			udh.InYOffsetPos = 80;
			udh.InTime = 0.4f;
			udh.LastTime = 0.55f;
			matchCombo = 0;
		}
	}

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
	
	private IEnumerator InvokeBossAttackCo()
	{
		_boostAttackingFlag = true;
		
		Debug.Log("InvokeBossAttackCo  enter  ");
		
		yield return new WaitForSeconds(0.75f);
		
		_boostAttackingFlag = false;
		
		Debug.Log("InvokeBossAttackCo  leave  ");
	}
	
	public void InvokeBossAttack(int targetNum, int targetTypeNum)
	{
		Debug.Log("InvokeBossAttack  enter  " + "targetnum=" + targetNum + ", targetTyepNum=" + targetTypeNum);
		
		GetInstance().CheckDisappearAfterBossAttack();
		
		int t1i, t1j, t2i, t2j, _xc, _yc;
		GameObject gb;
	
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
			
			if (cubesScriptReflection[_xc, _yc] != null)
			{
				gb = GameObject.Instantiate(bossBulletPrefab) as GameObject;
				gb.transform.parent = _powerPanel.transform;
				gb.transform.position = GameTopBannerView.GetInstance().bossCubeTargetAnchor.transform.position;
				gb.transform.localPosition = new Vector3(gb.transform.localPosition.x, gb.transform.localPosition.y - MAX_DRAG_OFF, gb.transform.localPosition.z - 30);
				BossAttackBulletScript script = gb.GetComponent(typeof(BossAttackBulletScript)) as BossAttackBulletScript;
				
				script.SetBulletType(UnityEngine.Random.Range(1, targetTypeNum + 1));
				script.SetTargetCube(cubesScriptReflection[_xc, _yc]);
			}
		}
		
		if (targetNum > 0)
		{
			StartCoroutine("InvokeBossAttackCo");
		}		
	}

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
					
					for (;IsValidStar(i, j);i++);

					colEndIndex = i - 1;
					colEmptyIndex = j - 1;
					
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
	
	private bool HavePowerSplashing()
	{
		return _powerFlyNum > 0;
	}

	public bool HaveMovingCubesExBug()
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

	public void ShowHint2()
	{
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

	public void ShowHint()
	{
		CheckHintCanEliminate(hintX, hintY, _data[hintX, hintY]);
		ClearSelection();
	}

	private void StoreHint2(int x1, int y1, int x2, int y2, int cType)
	{
		hintX1 = x1;
		hintY1 = y1;
		
		hintX2 = x2;
		hintY2 = y2;
		
		hintCubeType = cType;
	}
	
	private void StoreHint(int x, int y, int direction)
	{
		hintX = x;
		hintY = y;
		hintDirection = direction;
	}
	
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
	
	private bool CheckIfCanSwitch()
	{
		GameCube gcScript;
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
				int realType = _data[i,j];
				
				if (i >= (1 + _currentWindowStartRow))
				{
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
	
	private void DebugColum(int c)
	{
		for (int i = 0; i < row; i++)
		{
			Debug.Log("_data[" + i + "," + c + "]=" + _data[i,c]);
			Debug.Log("_cubeData[" + i + "," + c + "]=" + _cubeData[i,c]);
		}
	}

	public void NotifyCubeArrowMoveFinish(int xCo, int yCo, GameCube cubeScript)
	{
		_pendingCheckEmpty = true;
		_pendingCheckEmptyFrameIndex = 0;
	}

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
		else
		{
			CheckEmptyCubeSlide();
		}
	}

	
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
	
	public void NotifyCubeDragSwipeFinished(int lastX, int lastY, GameObject cube)
	{
	}
	
	public void SetSuperBombTargetCube(GameObject c)
	{
		_superBombTargetCube = c;
	}
	
	public void PrintDebugMessage(string m)
	{
	}
	
	public void PringCubePowerDebugMessage(GameCube cubeScript)
	{
		FloatingTextManager.GetInstance().DisplayTextAt(_gamePanel.transform, 320f, 320f, cubeScript.GetPowerDebugMessage());
	}
}
