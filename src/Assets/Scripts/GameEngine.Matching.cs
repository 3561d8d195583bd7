using UnityEngine;

public partial class GameEngine : MonoBehaviour {
	private void GenerateDiamondPos()
	{
		_nextDiamondPos = UnityEngine.Random.Range(0, colum);
		while (
			StageManager.GetInstance().BackgroundBlankFruitBug(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
			|| StageManager.GetInstance().BackgroundCube6ChainAll(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
			|| StageManager.GetInstance().BackgroundMushroomAll(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
			|| StageManager.GetInstance().BackgroundFlower1(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
			|| StageManager.GetInstance().BackgroundBlockEnemyAll(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
			|| StageManager.GetInstance().BackgroundCloudWallAll(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
			|| StageManager.GetInstance().IsDiamondForbiddenBirthInColum(_nextDiamondPos)
			|| StageManager.GetInstance().BackgroundBlockWall(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos))
		{
			_nextDiamondPos = UnityEngine.Random.Range(0, colum);
		}
		
		Debug.Log("GenerateDiamondPos IIIIIIIIIII  pos="+_nextDiamondPos);
	}
	
	private int GetCubeTypeEx1(int xCo, int yCo)
	{
		foreach (GameObject item in allCubes)
		{
			GameCube gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.GetCOX() == xCo && gameCube.GetCOY() == yCo)
			{
				return gameCube.GetCubeType();
			}
		}
		return -1;
	}
	
	
	public bool IsTheSameType(int t1, int t2)
	{
		if (t1 == t2)
		{
			return true;
		}
		if (t1 == 111 && t2 == 1)
		{
			return true;
		}
		if (t1 == 136 && t2 == 2)
		{
			return true;
		}
		if (t1 == 161 && t2 == 3)
		{
			return true;
		}
		if (t1 == 186 && t2 == 5)
		{
			return true;
		}
		if (t2 == 111 && t1 == 1)
		{
			return true;
		}
		if (t2 == 136 && t1 == 2)
		{
			return true;
		}
		if (t2 == 161 && t1 == 3)
		{
			return true;
		}
		if (t2 == 186 && t1 == 5)
		{
			return true;
		}
		return false;
	}
	
	private int GenerateRandomType(int xCo, int yCo)
	{
		int num = UnityEngine.Random.Range(1, _cubeTypeCount+1);
		if (InState(EngineState.STATE_WAIT))
		{
			int num2 = -1;
			int num3 = -1;
			int num4 = -1;
			int num5 = -1;
			num2 = GetCubeTypeEx1(xCo - 1, yCo);
			if (StageManager.GetInstance().IsGatherBird() && num2 == StageManager.GetInstance().GetGatherBirtStartType())
			{
				num2 = 4;
			}
			num3 = GetCubeTypeEx1(xCo - 2, yCo);
			if (StageManager.GetInstance().IsGatherBird() && num3 == StageManager.GetInstance().GetGatherBirtStartType())
			{
				num3 = 4;
			}
			num4 = GetCubeTypeEx1(xCo, yCo - 1);
			if (StageManager.GetInstance().IsGatherBird() && num4 == StageManager.GetInstance().GetGatherBirtStartType())
			{
				num4 = 4;
			}
			num5 = GetCubeTypeEx1(xCo, yCo - 2);
			if (StageManager.GetInstance().IsGatherBird() && num5 == StageManager.GetInstance().GetGatherBirtStartType())
			{
				num5 = 4;
			}
			while ((IsTheSameType(num, num2) && IsTheSameType(num, num3)) || (IsTheSameType(num, num4) && IsTheSameType(num, num5)))
			{
				num = UnityEngine.Random.Range(1, _cubeTypeCount+1);
			}
		}
		else if (
			StageManager.GetInstance().IsBirthBall()
			&& UnityEngine.Random.Range(1, _cubeTypeCount + 2) == _cubeTypeCount + 1)
		{
			num = 745;
		}
		if (!InState(EngineState.STATE_WAIT) && xCo == StageManager.GetInstance().GetToppestRow() && !StageManager.GetInstance().IsDiamondForbiddenBirthInColum(yCo) && (StageManager.GetInstance().StageMode == 4 || StageManager.GetInstance().IsGatherDiamond()) && _leftDiamondNum > 0)
		{
			if (_currentDiamondNum < 1)
			{
				num = 64;
				_currentDiamondNum++;
				_leftDiamondNum--;
				return num;
			}
		}
		if (StageManager.GetInstance().IsGatherBird() && num == 4)
		{
			num = StageManager.GetInstance().GetGatherBirtStartType();
		}
		if (num == 64)
		{
			return num;
		}
		if (!InState(EngineState.STATE_WAIT) && _stageBomb1Flag && UnityEngine.Random.Range(1, 30) == 2)
		{
			num = 111;
			return num;
		}
		if (!InState(EngineState.STATE_WAIT) && _stageBomb2Flag && UnityEngine.Random.Range(1, 30) == 2)
		{
			num = 136;
			return num;
		}
		if (!InState(EngineState.STATE_WAIT) && _stageBomb3Flag && UnityEngine.Random.Range(1, 30) == 2)
		{
			num = 161;
			return num;
		}
		if (!InState(EngineState.STATE_WAIT) && StageManager.GetInstance().cubeTypeCount >= 5 && _stageBomb5Flag && UnityEngine.Random.Range(1, 30) == 2)
		{
			num = 186;
			return num;
		}
		return num;
	}
	
	
	
	public int GetMagicFactor()
	{
		return magicFactor;
	}
	
	
	public bool CheckDisappearAll()
	{
		bool result = false;
		for (int i = _currentWindowStartRow; i < _currentWindowStartRow + 9; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (!ISDestroying(i, j))
				{
					bool flag = CheckDisappear(i, j);
					if (flag)
					{
						result = flag;
					}
				}
			}
		}
		return result;
	}
	
	private bool CheckDisappear(int xCo, int yCo)
	{
		int num = 0;
		int j = 0;
		bool result = false;
		GameCube gameCube = null;
		bool flag = false;
		int num2 = 0;
		int num4 = 0;
		int num5 = 0;
		int num6 = 0;
		if (_cubeData[xCo, yCo] == null)
		{
			return result;
		}
		if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
		{
			return result;
		}
		num4 = _data[xCo, yCo];
		gameCube = (_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);
		if (gameCube.IsPowerSuperBomb())
		{
			return false;
		}
		if (!gameCube.IsEggCube() && gameCube.GetCubeType() != 7 && (num4 > 6 || num4 <= 0))
		{
			return false;
		}
		num = 1;
		for (int i = xCo - 1; i >= _currentWindowStartRow; i--)
		{
			if (IsCubeOfType(i, yCo, _data[xCo, yCo]))
			{
				num++;
				num6++;
			}
			else
			{
				i = -1;
			}
		}
		for (int i = xCo + 1; i < _currentWindowStartRow + 9; i++)
		{
			if (IsCubeOfType(i, yCo, _data[xCo, yCo]))
			{
				num++;
				num5++;
			}
			else
			{
				i = 100;
			}
		}
		int num7 = num;
		num = 1;
		for (int i = yCo - 1; i >= 0; i--)
		{
			if (IsCubeOfType(xCo, i, _data[xCo, yCo]))
			{
				num++;
			}
			else
			{
				i = -1;
			}
		}
		for (int i = yCo + 1; i < colum; i++)
		{
			if (IsCubeOfType(xCo, i, _data[xCo, yCo]))
			{
				num++;
			}
			else
			{
				i = 100;
			}
		}
		int num8 = num;
		int num9 = -1;
		if (num7 >= 5 || num8 >= 5)
		{
			num9 = 5;
			if (num7 >= 5)
			{
				if (IsCubeOfType(xCo - 4, yCo, num4))
				{
					InvokeFishPower5At(xCo, yCo, xCo - 4, yCo, xCo - 3, yCo, xCo - 2, yCo, xCo - 1, yCo, num4);
					GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
				}
				else if (IsCubeOfType(xCo - 3, yCo, num4))
				{
					InvokeFishPower5At(xCo, yCo, xCo + 1, yCo, xCo - 3, yCo, xCo - 2, yCo, xCo - 1, yCo, num4);
					GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
				}
				else if (IsCubeOfType(xCo - 2, yCo, num4))
				{
					InvokeFishPower5At(xCo, yCo, xCo + 1, yCo, xCo + 2, yCo, xCo - 2, yCo, xCo - 1, yCo, num4);
					GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
				}
				else if (IsCubeOfType(xCo - 1, yCo, num4))
				{
					InvokeFishPower5At(xCo, yCo, xCo + 1, yCo, xCo + 2, yCo, xCo + 3, yCo, xCo - 1, yCo, num4);
					GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
				}
				else
				{
					InvokeFishPower5At(xCo, yCo, xCo + 4, yCo, xCo + 3, yCo, xCo + 2, yCo, xCo + 1, yCo, num4);
					GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
				}
			}
			else if (IsCubeOfType(xCo, yCo - 4, num4))
			{
				InvokeFishPower5At(xCo, yCo, xCo, yCo - 4, xCo, yCo - 3, xCo, yCo - 2, xCo, yCo - 1, num4);
				GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
			}
			else if (IsCubeOfType(xCo, yCo - 3, num4))
			{
				InvokeFishPower5At(xCo, yCo, xCo, yCo + 1, xCo, yCo - 3, xCo, yCo - 2, xCo, yCo - 1, num4);
				GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
			}
			else if (IsCubeOfType(xCo, yCo - 2, num4))
			{
				InvokeFishPower5At(xCo, yCo, xCo, yCo + 1, xCo, yCo + 2, xCo, yCo - 2, xCo, yCo - 1, num4);
				GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
			}
			else if (IsCubeOfType(xCo, yCo - 1, num4))
			{
				InvokeFishPower5At(xCo, yCo, xCo, yCo + 1, xCo, yCo + 2, xCo, yCo + 3, xCo, yCo - 1, num4);
				GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
			}
			else
			{
				InvokeFishPower5At(xCo, yCo, xCo, yCo + 1, xCo, yCo + 2, xCo, yCo + 3, xCo, yCo + 4, num4);
				GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
			}
		}
		else if (num7 >= 3 && num8 >= 3)
		{
			num9 = 1;
			InvokeFishPowerCrossAt(xCo, yCo, 0, 0, 0, 0, 0, 0, 0, 0);
		}
		else if (num8 > 3)
		{
			num9 = 3;
			if (stage2PowerFlag)
			{
				num9 = 3;
				stage2PowerFlag = false;
			}
			if (IsCubeOfType(xCo, yCo - 3, num4))
			{
				InvokeFishPower4At(xCo, yCo, xCo, yCo - 1, xCo, yCo - 3, xCo, yCo - 2);
			}
			else if (IsCubeOfType(xCo, yCo - 2, num4))
			{
				InvokeFishPower4At(xCo, yCo, xCo, yCo - 1, xCo, yCo + 1, xCo, yCo - 2);
			}
			else if (IsCubeOfType(xCo, yCo - 1, num4))
			{
				InvokeFishPower4At(xCo, yCo, xCo, yCo - 1, xCo, yCo + 1, xCo, yCo + 2);
			}
			else
			{
				InvokeFishPower4At(xCo, yCo, xCo, yCo + 1, xCo, yCo + 2, xCo, yCo + 3);
			}
		}
		else if (num7 > 3)
		{
			num9 = 2;
			if (IsCubeOfType(xCo - 3, yCo, num4))
			{
				InvokeFishPower4At(xCo, yCo, xCo - 3, yCo, xCo - 2, yCo, xCo - 1, yCo);
			}
			else if (IsCubeOfType(xCo - 2, yCo, num4))
			{
				InvokeFishPower4At(xCo, yCo, xCo + 1, yCo, xCo - 2, yCo, xCo - 1, yCo);
			}
			else if (IsCubeOfType(xCo - 1, yCo, num4))
			{
				InvokeFishPower4At(xCo, yCo, xCo + 1, yCo, xCo + 2, yCo, xCo - 1, yCo);
			}
			else
			{
				InvokeFishPower4At(xCo, yCo, xCo + 1, yCo, xCo + 2, yCo, xCo + 3, yCo);
			}
		}
		if (num7 >= 3)
		{
			bool flag2 = false;
			int num10 = 0;
			if (num4 == 32 || num4 == 33 || num4 == 34)
			{
				_lastEggScript = gameCube;
			}
			if (_switching)
			{
				magicFactor = 1;
				MessageWindow.GetInstance().CloseTrainingBanner();
				GameTopBannerView.GetInstance().UpdateMoves();
			}
			else
			{
				magicFactor++;
			}
			scoreFactor += num7;
			if (flag2)
			{
				InvokeSkillMagic(xCo, yCo, _data[xCo, yCo]);
			}
			for (int i = xCo + num5; i > xCo; i--)
			{
				if (IsCubeOfTypeExDestroying(i, yCo, num4))
				{
					if (flag2 && _data[xCo, yCo] != 4)
					{
						InvokeSkillMagic(i, yCo, _data[xCo, yCo]);
					}
					if (IsTrappedCube(i, yCo))
					{
						StoreTrappedTargetsEx(i, yCo);
					}
					j += DestroyCubeByMatch(i, yCo, num10++, _lastEggScript, false, (num9 == 1));
				}
				else
				{
					i = xCo;
				}
			}
			if (_cubeData[xCo, yCo] == null)
			{
				gameCube = null;
			}
			else
			{
				gameCube = (_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);
			}
			if (IsTrappedCube(xCo, yCo))
			{
				StoreTrappedTargetsEx(xCo, yCo);
			}
			j += DestroyCubeByMatch(xCo, yCo, num10++, _lastEggScript, false, (num9 == 1));
			for (int i = xCo - 1; i >= _currentWindowStartRow; i--)
			{
				if (IsCubeOfTypeExDestroying(i, yCo, num4))
				{
					if (flag2 && _data[xCo, yCo] != 4)
					{
						InvokeSkillMagic(i, yCo, _data[xCo, yCo]);
					}
					if (IsTrappedCube(i, yCo))
					{
						StoreTrappedTargetsEx(i, yCo);
					}
					j += DestroyCubeByMatch(i, yCo, num10++, _lastEggScript, false, (num9 == 1));
				}
				else
				{
					i = -1;
				}
			}
			result = true;
		}
		if (num8 >= 3)
		{
			bool flag3 = false;
			if (num4 == 32 || num4 == 33 || num4 == 34)
			{
				_lastEggScript = gameCube;
			}
			if (_switching)
			{
				magicFactor = 1;
				MessageWindow.GetInstance().CloseTrainingBanner();
				GameTopBannerView.GetInstance().UpdateMoves();
			}
			else
			{
				magicFactor++;
			}
			scoreFactor += num8;
			if (_cubeData[xCo, yCo] == null)
			{
				gameCube = null;
			}
			else
			{
				gameCube = (_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);
			}
			if (!(gameCube != null && gameCube.IsPowerCube() && flag))
			{
				if (IsTrappedCube(xCo, yCo))
				{
					StoreTrappedTargetsEx(xCo, yCo);
				}
				num2 += DestroyCubeByMatch(xCo, yCo, 0, _lastEggScript, true, (num9 == 1));
			}
			if (flag3)
			{
				InvokeSkillMagic(xCo, yCo, _data[xCo, yCo]);
			}
			for (int i = yCo - 1; i >= 0; i--)
			{
				if (IsCubeOfTypeExDestroying(xCo, i, num4))
				{
					if (flag3 && _data[xCo, yCo] != 4)
					{
						InvokeSkillMagic(xCo, i, _data[xCo, yCo]);
					}
					if (IsTrappedCube(xCo, i))
					{
						StoreTrappedTargetsEx(xCo, i);
					}
					num2 += DestroyCubeByMatch(xCo, i, 0, _lastEggScript, true, (num9 == 1));
				}
				else
				{
					i = -1;
				}
			}
			for (int i = yCo + 1; i < colum; i++)
			{
				if (IsCubeOfTypeExDestroying(xCo, i, num4))
				{
					if (flag3 && _data[xCo, yCo] != 4)
					{
						InvokeSkillMagic(xCo, i, _data[xCo, yCo]);
					}
					if (IsTrappedCube(xCo, i))
					{
						StoreTrappedTargetsEx(xCo, i);
					}
					num2 += DestroyCubeByMatch(xCo, i, 0, _lastEggScript, true, (num9 == 1));
				}
				else
				{
					i = 100;
				}
			}
			result = true;
		}
		if (num7 >= 3 || num8 >= 3)
		{
			_userDragMatched = true;
		}
		return result;
	}
	
	
	public bool IsSuperPowerSplashing()
	{
		return _superPowerFlag;
	}
	
	private void SuperPowerPieceFlyFromToCube1(int x1, int y1, GameObject cube)
	{
		if (x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + 9)
		{
			return;
		}
		if (y1 < 0 || y1 >= colum)
		{
			return;
		}
		GameCube gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
		GameObject gameObject = UnityEngine.Object.Instantiate(prop3BulletPrefab) as GameObject;
		gameObject.transform.parent = _gamePanel.transform;
		gameObject.name = "SuperPower";
		gameObject.transform.localPosition = GetCubePosition(x1, y1);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		Props3PowerScript1 props3PowerScript = gameObject.GetComponent(typeof(Props3PowerScript1)) as Props3PowerScript1;
		props3PowerScript.targetTransform = gameCube.transform;
		props3PowerScript.PowerFlag = _superBombTargetPowerType;
		props3PowerScript.cubeScript = gameCube;
	}
	
	
	private void SuperPowerPieceFlyFromToCube(int x1, int y1, GameObject cube)
	{
		if (x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + 9)
		{
			return;
		}
		if (y1 < 0 || y1 >= colum)
		{
			return;
		}
		GameObject gameObject = null;
		GameCube gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
		gameObject = (UnityEngine.Object.Instantiate(superPowerPiecePrefab) as GameObject);
		gameObject.transform.parent = _gamePanel.transform;
		gameObject.name = "SuperPower";
		gameObject.transform.localPosition = GetCubePosition(x1, y1);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		Vector3 vector = GetCubePosition(x1, y1) - GetCubePosition(gameCube.GetCOX(), gameCube.GetCOY());
		if (vector.x >= 0f)
		{
			gameObject.transform.Rotate(new Vector3(0f, 0f, 1f), Mathf.Atan(vector.y / vector.x) * 180f / 3.14159274f);
		}
		else
		{
			gameObject.transform.Rotate(new Vector3(0f, 0f, 1f), Mathf.Atan(vector.y / vector.x) * 180f / 3.14159274f - 180f);
		}
		SuperPowerScript superPowerScript = gameObject.GetComponent(typeof(SuperPowerScript)) as SuperPowerScript;
		superPowerScript.TargetPos = GetCubePosition(gameCube.GetCOX(), gameCube.GetCOY());
		superPowerScript.PowerFlag = _superBombTargetPowerType;
		superPowerScript.CubeObj = cube;
		superPowerScript.CubeBaseScript = gameCube;
	}
	
	private void SuperPowerPieceFlyFromTo1(int x1, int y1, int x2, int y2, GameCube cubeScript)
	{
		if (x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + 9)
		{
			return;
		}
		if (x2 < _currentWindowStartRow || x2 >= _currentWindowStartRow + 9)
		{
			return;
		}
		if (y1 < 0 || y1 >= colum)
		{
			return;
		}
		if (y2 < 0 || y2 >= colum)
		{
			return;
		}
		if (cubeScript.transform.localPosition.y > (float)row * tileHeight)
		{
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(prop3BulletPrefab) as GameObject;
		gameObject.transform.parent = _gamePanel.transform;
		gameObject.name = "SuperPower";
		gameObject.transform.localPosition = GetCubePosition(x1, y1);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		Props3PowerScript1 props3PowerScript = gameObject.GetComponent(typeof(Props3PowerScript1)) as Props3PowerScript1;
		props3PowerScript.targetTransform = cubeScript.transform;
		props3PowerScript.PowerFlag = _superBombTargetPowerType;
		props3PowerScript.cubeScript = cubeScript;
		props3PowerScript.CheckDestroyTypeWallFlag = true;
	}
	
	
	private void SuperPowerPieceFlyFromTo(int x1, int y1, int x2, int y2)
	{
		if (x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + 9)
		{
			return;
		}
		if (x2 < _currentWindowStartRow || x2 >= _currentWindowStartRow + 9)
		{
			return;
		}
		if (y1 < 0 || y1 >= colum)
		{
			return;
		}
		if (y2 < 0 || y2 >= colum)
		{
			return;
		}
		if (_cubeData[x2, y2] == null)
		{
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(superPowerPiecePrefab) as GameObject;
		gameObject.transform.parent = _gamePanel.transform;
		gameObject.name = "SuperPower";
		gameObject.transform.localPosition = GetCubePosition(x1, y1);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		Vector3 vector = GetCubePosition(x1, y1) - GetCubePosition(x2, y2);
		if (vector.x >= 0f)
		{
			gameObject.transform.Rotate(new Vector3(0f, 0f, 1f), Mathf.Atan(vector.y / vector.x) * 180f / 3.14159274f);
		}
		else
		{
			gameObject.transform.Rotate(new Vector3(0f, 0f, 1f), Mathf.Atan(vector.y / vector.x) * 180f / 3.14159274f - 180f);
		}
		SuperPowerScript superPowerScript = gameObject.GetComponent(typeof(SuperPowerScript)) as SuperPowerScript;
		superPowerScript.TargetPos = GetCubePosition(x2, y2);
		superPowerScript.PowerFlag = _superBombTargetPowerType;
		superPowerScript.CubeObj = _cubeData[x2, y2];
	}
	
	public void InvokeMagicBoosterAt(int boostIndex, int xCo, int yCo, int targetType = 0)
	{
		int num;
		int num2;
		GameCube gameCube;
		switch (boostIndex)
		{
		case 1:
			break;
		case 2:
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(booster2Prefab) as GameObject;
			gameObject.transform.parent = _gamePanel.transform;
			gameObject.name = "MagicPower";
			gameObject.transform.localPosition = new Vector3(200f, -45f, 0f);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.transform.localPosition = GetCubePosition(xCo, 0);
			GameBottomBannerView.GetInstance().ResetAllBoosters();
			ResetBackgroundBlockFlags();
			GetInstance().HideGameBackgroundParticle();
			break;
		}
		case 3:
			for (num = CurrentWindowStartRow; num < CurrentWindowStartRow + 9; num++)
			{
				for (num2 = 0; num2 < colum; num2++)
				{
					if (!(_cubeData[num, num2] == null))
					{
						gameCube = (_cubeData[num, num2].GetComponent(typeof(GameCube)) as GameCube);
						if (gameCube.GetCubeType() == targetType && !gameCube.IsPowerSuperBomb())
						{
							GameObject gameObject2 = UnityEngine.Object.Instantiate(boost3BulletPrefab) as GameObject;
							gameObject2.transform.parent = _gamePanel.transform;
							gameObject2.name = "MagicPower";
							gameObject2.transform.localPosition = gameCube.transform.localPosition;
							gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
							(gameObject2.GetComponent(typeof(Boost3BulletScript)) as Boost3BulletScript).TargetCube = gameCube;
						}
					}
				}
			}
			GameBottomBannerView.GetInstance().ResetAllBoosters();
			GameBottomBannerView.GetInstance().UseBoost(3);
			ResetBackgroundBlockFlags();
			GetInstance().HideGameBackgroundParticle();
			break;
		case 4:
			for (num = CurrentWindowStartRow; num < CurrentWindowStartRow + 9; num++)
			{
				for (num2 = 0; num2 < colum; num2++)
				{
					if (!(_cubeData[num, num2] == null))
					{
						gameCube = (_cubeData[num, num2].GetComponent(typeof(GameCube)) as GameCube);
						if (StageManager.GetInstance().CubeTypeInGather(gameCube.GetCubeType()) && gameCube.GetCubeType() < 7)
						{
							GameObject gameObject3 = UnityEngine.Object.Instantiate(prop3BulletPrefab) as GameObject;
							gameObject3.transform.parent = _gamePanel.transform;
							gameObject3.name = "MagicPower";
							gameObject3.transform.localPosition = new Vector3(430f, -45f, 0f);
							gameObject3.transform.localScale = new Vector3(1f, 1f, 1f);
							Props3PowerScript1 props3PowerScript = gameObject3.GetComponent(typeof(Props3PowerScript1)) as Props3PowerScript1;
							props3PowerScript.targetTransform = gameCube.transform;
							props3PowerScript.PowerFlag = -2;
							props3PowerScript.cubeScript = gameCube;
						}
					}
				}
			}
			GameBottomBannerView.GetInstance().ResetAllBoosters();
			GameBottomBannerView.GetInstance().UseBoost(4);
			ResetBackgroundBlockFlags();
			GetInstance().HideGameBackgroundParticle();
			break;
		case 5:
			StageManager.GetInstance().StageMoves += 2;
			GameBottomBannerView.GetInstance().ResetAllBoosters();
			ShowGameText("+2 Moves");
			ResetBackgroundBlockFlags();
			break;
		}
	}
	
	public void StartPowerLastForSeconds(float se)
	{
		base.StartCoroutine("PowerLast", se);
	}
	
	private System.Collections.IEnumerator PowerLast(float seconds)
	{
		PowerBirth();
		yield return new WaitForSeconds(seconds);
		PowerDestroy();
		yield break;
	}
}
