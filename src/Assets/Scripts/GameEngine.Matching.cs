/*
 * Match detection and cube generation for the game board, covering the rows from
 * _currentWindowStartRow up to nine rows above it. GenerateRandomType picks the type of each new
 * cube and can make special types. CheckDisappearAll scans the window and calls CheckDisappear on
 * each cell. CheckDisappear measures the runs through one cell, starts a power effect for long or
 * crossing runs, and destroys the matched cubes through DestroyCubeByMatch. It also updates the
 * shared magicFactor, scoreFactor and _userDragMatched fields. The remaining methods spawn the
 * flying pieces used by super powers and boosters, and time a power with a coroutine.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour {
	private void GenerateDiamondPos()
	{
		// Random.Range with int arguments excludes the maximum, so this gives a column from 0 to
		// colum - 1. The loop rerolls until the top row's cell in that column passes every
		// background check and the column is not barred from diamonds.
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
		// Linear search of allCubes by grid coordinates. The cost grows with the number of live
		// cubes.
		foreach (GameObject item in allCubes)
		{
			GameCube gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.GetCOX() == xCo && gameCube.GetCOY() == yCo)
			{
				return gameCube.GetCubeType();
			}
		}
		// -1 means no cube is at that cell. IsTheSameType never matches -1 against a generated
		// type, so an empty neighbour never constrains GenerateRandomType.
		return -1;
	}
	
	
	/// <summary>
	/// The test is symmetric. Types 111, 136, 161 and 186 count as the same as 1, 2, 3 and 5.
	/// GenerateRandomType produces exactly these four types from the four stage bomb flags.
	/// </summary>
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
		// Gives 1 to _cubeTypeCount inclusive.
		int cubeType = UnityEngine.Random.Range(1, _cubeTypeCount+1);
		// In the wait state, the type is rerolled until it would not make three in a line with the
		// two cubes at rows xCo-1 and xCo-2, or at columns yCo-1 and yCo-2.
		if (InState(EngineState.STATE_WAIT))
		{
			int belowType1 = -1;
			int belowType2 = -1;
			int leftType1 = -1;
			int leftType2 = -1;
			belowType1 = GetCubeTypeEx1(xCo - 1, yCo);
			if (StageManager.GetInstance().IsGatherBird() && belowType1 == StageManager.GetInstance().GetGatherBirtStartType())
			{
				belowType1 = 4;
			}
			belowType2 = GetCubeTypeEx1(xCo - 2, yCo);
			if (StageManager.GetInstance().IsGatherBird() && belowType2 == StageManager.GetInstance().GetGatherBirtStartType())
			{
				belowType2 = 4;
			}
			leftType1 = GetCubeTypeEx1(xCo, yCo - 1);
			if (StageManager.GetInstance().IsGatherBird() && leftType1 == StageManager.GetInstance().GetGatherBirtStartType())
			{
				leftType1 = 4;
			}
			leftType2 = GetCubeTypeEx1(xCo, yCo - 2);
			if (StageManager.GetInstance().IsGatherBird() && leftType2 == StageManager.GetInstance().GetGatherBirtStartType())
			{
				leftType2 = 4;
			}
			while ((IsTheSameType(cubeType, belowType1) && IsTheSameType(cubeType, belowType2)) || (IsTheSameType(cubeType, leftType1) && IsTheSameType(cubeType, leftType2)))
			{
				cubeType = UnityEngine.Random.Range(1, _cubeTypeCount+1);
			}
		}
		else if (
			StageManager.GetInstance().IsBirthBall()
			&& UnityEngine.Random.Range(1, _cubeTypeCount + 2) == _cubeTypeCount + 1)
		{
			cubeType = 745;
		}
		// A type-64 cube is made only on the top row, in a permitted column, in diamond mode or
		// gather-diamond mode, while _leftDiamondNum is above 0 and fewer than one is counted in
		// _currentDiamondNum. It moves one from the left count to the current count and returns at
		// once.
		if (!InState(EngineState.STATE_WAIT) && xCo == StageManager.GetInstance().GetToppestRow() && !StageManager.GetInstance().IsDiamondForbiddenBirthInColum(yCo) && (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_DIAMOND || StageManager.GetInstance().IsGatherDiamond()) && _leftDiamondNum > 0)
		{
			if (_currentDiamondNum < 1)
			{
				cubeType = 64;
				_currentDiamondNum++;
				_leftDiamondNum--;
				return cubeType;
			}
		}
		if (StageManager.GetInstance().IsGatherBird() && cubeType == 4)
		{
			cubeType = StageManager.GetInstance().GetGatherBirtStartType();
		}
		// Type 64 returns here so that the bomb rolls below cannot replace it.
		if (cubeType == 64)
		{
			return cubeType;
		}
		// Range(1, 30) returns 1 to 29, so each enabled bomb flag has a 1 in 29 chance. They are
		// tried in the order 1, 2, 3, 5, and the first hit returns. None of them apply in the wait
		// state.
		if (!InState(EngineState.STATE_WAIT) && _stageBomb1Flag && UnityEngine.Random.Range(1, 30) == 2)
		{
			cubeType = 111;
			return cubeType;
		}
		if (!InState(EngineState.STATE_WAIT) && _stageBomb2Flag && UnityEngine.Random.Range(1, 30) == 2)
		{
			cubeType = 136;
			return cubeType;
		}
		if (!InState(EngineState.STATE_WAIT) && _stageBomb3Flag && UnityEngine.Random.Range(1, 30) == 2)
		{
			cubeType = 161;
			return cubeType;
		}
		if (!InState(EngineState.STATE_WAIT) && StageManager.GetInstance().cubeTypeCount >= 5 && _stageBomb5Flag && UnityEngine.Random.Range(1, 30) == 2)
		{
			cubeType = 186;
			return cubeType;
		}
		return cubeType;
	}
	
	
	
	public int GetMagicFactor()
	{
		return magicFactor;
	}
	
	
	/// <summary>
	/// Returns true if any cell in the nine-row window produced a match. Each CheckDisappear call
	/// can destroy cubes and mark them destroying, which changes what later cells in the same scan
	/// see.
	/// </summary>
	public bool CheckDisappearAll()
	{
		bool result = false;
		for (int i = _currentWindowStartRow; i < _currentWindowStartRow + 9; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (!ISDestroying(i, j))
				{
					bool matched = CheckDisappear(i, j);
					if (matched)
					{
						result = matched;
					}
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// xCo is the row and yCo is the column. columRun is the vertical run through the cell and
	/// rowRun is the horizontal run, both counting the cell itself. The chosen power and the
	/// destroy passes depend on these two lengths.
	/// </summary>
	private bool CheckDisappear(int xCo, int yCo)
	{
		int count = 0;
		int columBombCount = 0;
		bool result = false;
		GameCube gameCube = null;
		bool keepPowerCube = false;
		int rowBombCount = 0;
		int cubeType = 0;
		int aboveCount = 0;
		int belowCount = 0;
		if (_cubeData[xCo, yCo] == null)
		{
			return result;
		}
		// Rows outside the nine-row window are never matched.
		if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
		{
			return result;
		}
		cubeType = _data[xCo, yCo];
		gameCube = (_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);
		if (gameCube.IsPowerSuperBomb())
		{
			return false;
		}
		// Only types 1 to 6, egg cubes, or cubes whose own type is 7 take part in matching. Super
		// bombs are excluded above.
		if (!gameCube.IsEggCube() && gameCube.GetCubeType() != 7 && (cubeType > 6 || cubeType <= 0))
		{
			return false;
		}
		count = 1;
		// Scans downward from the cell, counting neighbours of the same type. Setting i past the
		// bound ends the scan at the first cell that does not match. belowCount and aboveCount are
		// kept for the column destroy pass.
		for (int i = xCo - 1; i >= _currentWindowStartRow; i--)
		{
			if (IsCubeOfType(i, yCo, _data[xCo, yCo]))
			{
				count++;
				belowCount++;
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
				count++;
				aboveCount++;
			}
			else
			{
				i = 100;
			}
		}
		int columRun = count;
		count = 1;
		for (int i = yCo - 1; i >= 0; i--)
		{
			if (IsCubeOfType(xCo, i, _data[xCo, yCo]))
			{
				count++;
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
				count++;
			}
			else
			{
				i = 100;
			}
		}
		int rowRun = count;
		int powerKind = -1;
		// Power priority: a run of five or more wins first. Two runs of at least three crossing
		// here make powerKind 1. Otherwise a horizontal four gives powerKind 3 and a vertical four
		// gives powerKind 2.
		if (columRun >= 5 || rowRun >= 5)
		{
			powerKind = 5;
			if (columRun >= 5)
			{
				// Checks how far the run reaches below the cell to pick five cells that include
				// it. For example, if xCo-3 matches but xCo-4 does not, the cells passed are xCo-3
				// to xCo+1.
				if (IsCubeOfType(xCo - 4, yCo, cubeType))
				{
					InvokeFishPower5At(xCo, yCo, xCo - 4, yCo, xCo - 3, yCo, xCo - 2, yCo, xCo - 1, yCo, cubeType);
					GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
				}
				else if (IsCubeOfType(xCo - 3, yCo, cubeType))
				{
					InvokeFishPower5At(xCo, yCo, xCo + 1, yCo, xCo - 3, yCo, xCo - 2, yCo, xCo - 1, yCo, cubeType);
					GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
				}
				else if (IsCubeOfType(xCo - 2, yCo, cubeType))
				{
					InvokeFishPower5At(xCo, yCo, xCo + 1, yCo, xCo + 2, yCo, xCo - 2, yCo, xCo - 1, yCo, cubeType);
					GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
				}
				else if (IsCubeOfType(xCo - 1, yCo, cubeType))
				{
					InvokeFishPower5At(xCo, yCo, xCo + 1, yCo, xCo + 2, yCo, xCo + 3, yCo, xCo - 1, yCo, cubeType);
					GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
				}
				else
				{
					InvokeFishPower5At(xCo, yCo, xCo + 4, yCo, xCo + 3, yCo, xCo + 2, yCo, xCo + 1, yCo, cubeType);
					GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
				}
			}
			else if (IsCubeOfType(xCo, yCo - 4, cubeType))
			{
				InvokeFishPower5At(xCo, yCo, xCo, yCo - 4, xCo, yCo - 3, xCo, yCo - 2, xCo, yCo - 1, cubeType);
				GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
			}
			else if (IsCubeOfType(xCo, yCo - 3, cubeType))
			{
				InvokeFishPower5At(xCo, yCo, xCo, yCo + 1, xCo, yCo - 3, xCo, yCo - 2, xCo, yCo - 1, cubeType);
				GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
			}
			else if (IsCubeOfType(xCo, yCo - 2, cubeType))
			{
				InvokeFishPower5At(xCo, yCo, xCo, yCo + 1, xCo, yCo + 2, xCo, yCo - 2, xCo, yCo - 1, cubeType);
				GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
			}
			else if (IsCubeOfType(xCo, yCo - 1, cubeType))
			{
				InvokeFishPower5At(xCo, yCo, xCo, yCo + 1, xCo, yCo + 2, xCo, yCo + 3, xCo, yCo - 1, cubeType);
				GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
			}
			else
			{
				InvokeFishPower5At(xCo, yCo, xCo, yCo + 1, xCo, yCo + 2, xCo, yCo + 3, xCo, yCo + 4, cubeType);
				GetInstance().BirthASuperBlockBulletRandom(xCo, yCo, gameCube.transform.position);
			}
		}
		else if (columRun >= 3 && rowRun >= 3)
		{
			powerKind = 1;
			InvokeFishPowerCrossAt(xCo, yCo, 0, 0, 0, 0, 0, 0, 0, 0);
		}
		else if (rowRun > 3)
		{
			powerKind = 3;
			if (stage2PowerFlag)
			{
				powerKind = 3;
				stage2PowerFlag = false;
			}
			// Same window choice as above for a run of four, with the four cells passed in pairs.
			if (IsCubeOfType(xCo, yCo - 3, cubeType))
			{
				InvokeFishPower4At(xCo, yCo, xCo, yCo - 1, xCo, yCo - 3, xCo, yCo - 2);
			}
			else if (IsCubeOfType(xCo, yCo - 2, cubeType))
			{
				InvokeFishPower4At(xCo, yCo, xCo, yCo - 1, xCo, yCo + 1, xCo, yCo - 2);
			}
			else if (IsCubeOfType(xCo, yCo - 1, cubeType))
			{
				InvokeFishPower4At(xCo, yCo, xCo, yCo - 1, xCo, yCo + 1, xCo, yCo + 2);
			}
			else
			{
				InvokeFishPower4At(xCo, yCo, xCo, yCo + 1, xCo, yCo + 2, xCo, yCo + 3);
			}
		}
		else if (columRun > 3)
		{
			powerKind = 2;
			if (IsCubeOfType(xCo - 3, yCo, cubeType))
			{
				InvokeFishPower4At(xCo, yCo, xCo - 3, yCo, xCo - 2, yCo, xCo - 1, yCo);
			}
			else if (IsCubeOfType(xCo - 2, yCo, cubeType))
			{
				InvokeFishPower4At(xCo, yCo, xCo + 1, yCo, xCo - 2, yCo, xCo - 1, yCo);
			}
			else if (IsCubeOfType(xCo - 1, yCo, cubeType))
			{
				InvokeFishPower4At(xCo, yCo, xCo + 1, yCo, xCo + 2, yCo, xCo - 1, yCo);
			}
			else
			{
				InvokeFishPower4At(xCo, yCo, xCo + 1, yCo, xCo + 2, yCo, xCo + 3, yCo);
			}
		}
		if (columRun >= 3)
		{
			bool columSkillMagic = false;
			int delayFrames = 0;
			// For types 32 to 34 this cube becomes _lastEggScript. Every DestroyCubeByMatch call
			// below receives that value.
			if (cubeType == 32 || cubeType == 33 || cubeType == 34)
			{
				_lastEggScript = gameCube;
			}
			// A match during a swap resets magicFactor to 1. Any other match, such as one in a
			// later scan, raises it by one. Both the column and row branches do this, so a cross
			// match changes it twice.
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
			scoreFactor += columRun;
			if (columSkillMagic)
			{
				InvokeSkillMagic(xCo, yCo, _data[xCo, yCo]);
			}
			// Destroys the column from the top of the run down to the cell, then the cells below.
			// delayFrames increases each time, so the later destroys in the column get larger
			// values. The last argument is true only for a cross match.
			for (int i = xCo + aboveCount; i > xCo; i--)
			{
				if (IsCubeOfTypeExDestroying(i, yCo, cubeType))
				{
					if (columSkillMagic && _data[xCo, yCo] != 4)
					{
						InvokeSkillMagic(i, yCo, _data[xCo, yCo]);
					}
					if (IsTrappedCube(i, yCo))
					{
						StoreTrappedTargetsEx(i, yCo);
					}
					columBombCount += DestroyCubeByMatch(i, yCo, delayFrames++, _lastEggScript, false, (powerKind == 1));
				}
				else
				{
					i = xCo;
				}
			}
			// gameCube is read again because the passes above can change _cubeData.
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
			columBombCount += DestroyCubeByMatch(xCo, yCo, delayFrames++, _lastEggScript, false, (powerKind == 1));
			for (int i = xCo - 1; i >= _currentWindowStartRow; i--)
			{
				if (IsCubeOfTypeExDestroying(i, yCo, cubeType))
				{
					if (columSkillMagic && _data[xCo, yCo] != 4)
					{
						InvokeSkillMagic(i, yCo, _data[xCo, yCo]);
					}
					if (IsTrappedCube(i, yCo))
					{
						StoreTrappedTargetsEx(i, yCo);
					}
					columBombCount += DestroyCubeByMatch(i, yCo, delayFrames++, _lastEggScript, false, (powerKind == 1));
				}
				else
				{
					i = -1;
				}
			}
			result = true;
		}
		if (rowRun >= 3)
		{
			bool rowSkillMagic = false;
			if (cubeType == 32 || cubeType == 33 || cubeType == 34)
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
			scoreFactor += rowRun;
			if (_cubeData[xCo, yCo] == null)
			{
				gameCube = null;
			}
			else
			{
				gameCube = (_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);
			}
			// The cell is destroyed again in the row pass unless it still holds a power cube and
			// keepPowerCube is set.
			if (!(gameCube != null && gameCube.IsPowerCube() && keepPowerCube))
			{
				if (IsTrappedCube(xCo, yCo))
				{
					StoreTrappedTargetsEx(xCo, yCo);
				}
				// Row destroys all pass delay 0 and true as the fifth argument, where the column
				// pass passes false.
				rowBombCount += DestroyCubeByMatch(xCo, yCo, 0, _lastEggScript, true, (powerKind == 1));
			}
			if (rowSkillMagic)
			{
				InvokeSkillMagic(xCo, yCo, _data[xCo, yCo]);
			}
			for (int i = yCo - 1; i >= 0; i--)
			{
				if (IsCubeOfTypeExDestroying(xCo, i, cubeType))
				{
					if (rowSkillMagic && _data[xCo, yCo] != 4)
					{
						InvokeSkillMagic(xCo, i, _data[xCo, yCo]);
					}
					if (IsTrappedCube(xCo, i))
					{
						StoreTrappedTargetsEx(xCo, i);
					}
					rowBombCount += DestroyCubeByMatch(xCo, i, 0, _lastEggScript, true, (powerKind == 1));
				}
				else
				{
					i = -1;
				}
			}
			for (int i = yCo + 1; i < colum; i++)
			{
				if (IsCubeOfTypeExDestroying(xCo, i, cubeType))
				{
					if (rowSkillMagic && _data[xCo, yCo] != 4)
					{
						InvokeSkillMagic(xCo, i, _data[xCo, yCo]);
					}
					if (IsTrappedCube(xCo, i))
					{
						StoreTrappedTargetsEx(xCo, i);
					}
					rowBombCount += DestroyCubeByMatch(xCo, i, 0, _lastEggScript, true, (powerKind == 1));
				}
				else
				{
					i = 100;
				}
			}
			result = true;
		}
		// Records that a match of three or more happened.
		if (columRun >= 3 || rowRun >= 3)
		{
			_userDragMatched = true;
		}
		return result;
	}
	
	
	public bool IsSuperPowerSplashing()
	{
		return _superPowerFlag;
	}
	
	/// <summary>
	/// Spawns a prop-3 bullet at (x1, y1) aimed at the given cube's transform. It is skipped when
	/// the source cell lies outside the window or the column range.
	/// </summary>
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
		GameObject bullet = UnityEngine.Object.Instantiate(prop3BulletPrefab) as GameObject;
		bullet.transform.parent = _gamePanel.transform;
		bullet.name = "SuperPower";
		bullet.transform.localPosition = GetCubePosition(x1, y1);
		bullet.transform.localScale = new Vector3(1f, 1f, 1f);
		Props3PowerScript1 props3PowerScript = bullet.GetComponent(typeof(Props3PowerScript1)) as Props3PowerScript1;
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
		GameObject piece = null;
		GameCube gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
		piece = (UnityEngine.Object.Instantiate(superPowerPiecePrefab) as GameObject);
		piece.transform.parent = _gamePanel.transform;
		piece.name = "SuperPower";
		piece.transform.localPosition = GetCubePosition(x1, y1);
		piece.transform.localScale = new Vector3(1f, 1f, 1f);
		// The vector from the target cell to the source cell sets the rotation. Atan only covers
		// -90 to 90 degrees, so 180 is subtracted when x is negative to give the true direction,
		// as Atan2 would. For example, a vector of (-100, 0) gives Atan(-0) = 0, so the rotation
		// is -180. 3.14159274f is pi as a float.
		Vector3 vector = GetCubePosition(x1, y1) - GetCubePosition(gameCube.GetCOX(), gameCube.GetCOY());
		if (vector.x >= 0f)
		{
			piece.transform.Rotate(new Vector3(0f, 0f, 1f), Mathf.Atan(vector.y / vector.x) * 180f / 3.14159274f);
		}
		else
		{
			piece.transform.Rotate(new Vector3(0f, 0f, 1f), Mathf.Atan(vector.y / vector.x) * 180f / 3.14159274f - 180f);
		}
		SuperPowerScript superPowerScript = piece.GetComponent(typeof(SuperPowerScript)) as SuperPowerScript;
		superPowerScript.TargetPos = GetCubePosition(gameCube.GetCOX(), gameCube.GetCOY());
		superPowerScript.PowerFlag = _superBombTargetPowerType;
		superPowerScript.CubeObj = cube;
		superPowerScript.CubeBaseScript = gameCube;
	}
	
	/// <summary>
	/// Spawns a bullet with CheckDestroyTypeWallFlag set. Both cells must lie inside the window.
	/// The cube's local y must be no higher than row * tileHeight.
	/// </summary>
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
		GameObject bullet = UnityEngine.Object.Instantiate(prop3BulletPrefab) as GameObject;
		bullet.transform.parent = _gamePanel.transform;
		bullet.name = "SuperPower";
		bullet.transform.localPosition = GetCubePosition(x1, y1);
		bullet.transform.localScale = new Vector3(1f, 1f, 1f);
		Props3PowerScript1 props3PowerScript = bullet.GetComponent(typeof(Props3PowerScript1)) as Props3PowerScript1;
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
		// Pieces are only spawned toward occupied cells, and CubeObj is taken from _cubeData at
		// the target.
		if (_cubeData[x2, y2] == null)
		{
			return;
		}
		GameObject piece = UnityEngine.Object.Instantiate(superPowerPiecePrefab) as GameObject;
		piece.transform.parent = _gamePanel.transform;
		piece.name = "SuperPower";
		piece.transform.localPosition = GetCubePosition(x1, y1);
		piece.transform.localScale = new Vector3(1f, 1f, 1f);
		Vector3 vector = GetCubePosition(x1, y1) - GetCubePosition(x2, y2);
		if (vector.x >= 0f)
		{
			piece.transform.Rotate(new Vector3(0f, 0f, 1f), Mathf.Atan(vector.y / vector.x) * 180f / 3.14159274f);
		}
		else
		{
			piece.transform.Rotate(new Vector3(0f, 0f, 1f), Mathf.Atan(vector.y / vector.x) * 180f / 3.14159274f - 180f);
		}
		SuperPowerScript superPowerScript = piece.GetComponent(typeof(SuperPowerScript)) as SuperPowerScript;
		superPowerScript.TargetPos = GetCubePosition(x2, y2);
		superPowerScript.PowerFlag = _superBombTargetPowerType;
		superPowerScript.CubeObj = _cubeData[x2, y2];
	}
	
	/// <summary>
	/// boostIndex chooses the effect. 1 does nothing, 2 spawns a booster on row xCo, 3 targets
	/// cubes of targetType, 4 targets gather cubes and 5 adds moves. Cases 2 to 5 all reset the
	/// bottom banner's boosters. Case 5 does not hide the background particle.
	/// </summary>
	public void InvokeMagicBoosterAt(int boostIndex, int xCo, int yCo, int targetType = 0)
	{
		int x;
		int y;
		GameCube gameCube;
		switch (boostIndex)
		{
		case 1:
			break;
		case 2:
		{
			GameObject booster = UnityEngine.Object.Instantiate(booster2Prefab) as GameObject;
			booster.transform.parent = _gamePanel.transform;
			booster.name = "MagicPower";
			booster.transform.localPosition = new Vector3(200f, -45f, 0f);
			booster.transform.localScale = new Vector3(1f, 1f, 1f);
			// This overrides the fixed position set just above, so the booster starts at column 0
			// of row xCo.
			booster.transform.localPosition = GetCubePosition(xCo, 0);
			GameBottomBannerView.GetInstance().ResetAllBoosters();
			ResetBackgroundBlockFlags();
			GetInstance().HideGameBackgroundParticle();
			break;
		}
		case 3:
			for (x = CurrentWindowStartRow; x < CurrentWindowStartRow + 9; x++)
			{
				for (y = 0; y < colum; y++)
				{
					if (!(_cubeData[x, y] == null))
					{
						gameCube = (_cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube);
						// Super bombs are left out, so only ordinary cubes of targetType in the
						// window get a bullet.
						if (gameCube.GetCubeType() == targetType && !gameCube.IsPowerSuperBomb())
						{
							GameObject boost3Bullet = UnityEngine.Object.Instantiate(boost3BulletPrefab) as GameObject;
							boost3Bullet.transform.parent = _gamePanel.transform;
							boost3Bullet.name = "MagicPower";
							boost3Bullet.transform.localPosition = gameCube.transform.localPosition;
							boost3Bullet.transform.localScale = new Vector3(1f, 1f, 1f);
							(boost3Bullet.GetComponent(typeof(Boost3BulletScript)) as Boost3BulletScript).TargetCube = gameCube;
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
			for (x = CurrentWindowStartRow; x < CurrentWindowStartRow + 9; x++)
			{
				for (y = 0; y < colum; y++)
				{
					if (!(_cubeData[x, y] == null))
					{
						gameCube = (_cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube);
						// Only cubes with type below 7 that are in the stage's gather list are
						// targeted. Each bullet starts at a fixed panel point with PowerFlag -2.
						if (StageManager.GetInstance().CubeTypeInGather(gameCube.GetCubeType()) && gameCube.GetCubeType() < 7)
						{
							GameObject prop3Bullet = UnityEngine.Object.Instantiate(prop3BulletPrefab) as GameObject;
							prop3Bullet.transform.parent = _gamePanel.transform;
							prop3Bullet.name = "MagicPower";
							prop3Bullet.transform.localPosition = new Vector3(430f, -45f, 0f);
							prop3Bullet.transform.localScale = new Vector3(1f, 1f, 1f);
							Props3PowerScript1 props3PowerScript = prop3Bullet.GetComponent(typeof(Props3PowerScript1)) as Props3PowerScript1;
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
		// The coroutine is started by name, so it can also be stopped by name with
		// StopCoroutine("PowerLast").
		base.StartCoroutine("PowerLast", se);
	}
	
	/// <summary>
	/// Calls PowerBirth, waits the given seconds in scaled time, then calls PowerDestroy.
	/// </summary>
	private System.Collections.IEnumerator PowerLast(float seconds)
	{
		PowerBirth();
		yield return new WaitForSeconds(seconds);
		PowerDestroy();
		yield break;
	}
}
