/*
 * Picks random target cubes from the grid for bosses, pumpkins, powers and general effects, and
 * starts splash time and fish power sequences. Each picker samples random cells in a nine-row
 * window of _cubeData and keeps the first occupied cell whose GameCube passes its filter. If that
 * fails, it falls back to a linear scan of allCubes. The chosen GameObject is returned and its
 * grid position is reported through the out parameters.
 */
using System;
using UnityEngine;

public partial class GameEngine: MonoBehaviour
{
	/// <summary>
	/// Uses IsNonBossTargetCube as its filter, unlike the other pickers, and returns null only when
	/// neither the random tries nor the scan finds a match.
	/// </summary>
	public GameObject GetARandomFruitForBoss(out int xCo, out int yCo)
	{
		bool f = false;
		var k = 0;
		xCo = yCo = 0;
		// Makes up to 1000 random tries. The integer Random.Range excludes its upper bound, so
		// with _currentWindowStartRow at 4 it samples rows 4 to 12 and columns 0 to colum-1.
		while (k < 1000) {
			++k;
			xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 9);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] != null)
			{
				GameCube gc = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
				if (!gc.IsNonBossTargetCube())
				{
					f = true;
					break;
				}
			}
		}
		// After 1000 misses, the first qualifying cube in allCubes order wins, and its coordinates
		// are taken from the cube itself.
		if (!f) {
			foreach (GameObject go in allCubes)
			{
				GameCube gc = go.GetComponent(typeof(GameCube)) as GameCube;
				if (!gc.IsNonBossTargetCube())
				{
					xCo = gc.GetCOX();
					yCo = gc.GetCOY();
					return go;
				}
			}
		} else {
			// On stage 3 with stage3PowerFlag set, a successful random pick is replaced by the
			// cell at row 1, column 3.
			if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
			{
				xCo = 0 + 1;
				yCo = 1 + 2;
			}
			return _cubeData[xCo, yCo];
		}
		return null;
	}
	
	/// <summary>
	/// Samples the same way as the boss picker but filters with IsNonNormalTargetCube, and keeps
	/// the same stage 3 override to cell (1, 3).
	/// </summary>
	public GameObject GetARandomFruitForPumpkin(out int xCo, out int yCo)
	{
		bool f = false;
		var k = 0;
		xCo = yCo = 0;
		while (k < 1000) {
			++k;
			xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 9);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] != null)
			{
				GameCube gc = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
				if (!gc.IsNonNormalTargetCube())
				{
					f = true;
					break;
				}
			}
		}
		if (!f) {
			foreach (GameObject go in allCubes)
			{
				GameCube gc = go.GetComponent(typeof(GameCube)) as GameCube;
				if (!gc.IsNonNormalTargetCube())
				{
					xCo = gc.GetCOX();
					yCo = gc.GetCOY();
					return go;
				}
			}
		} else {
			if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
			{
				xCo = 1;
				yCo = 1 + 2;
			}
			return _cubeData[xCo, yCo];
		}
		return null;
	}
	
	/// <summary>
	/// Filters with IsNonNormalTargetCube and has no stage override.
	/// </summary>
	public GameObject GetARandomFruit(out int xCo, out int yCo)
	{
		bool f = false;
		var k = 0;
		xCo = yCo = 0;
		while (k < 1000) {
			++k;
			xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 9);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] != null)
			{
				GameCube gc = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
				if (!gc.IsNonNormalTargetCube())
				{
					f = true;
					break;
				}
			}
		}
		if (!f) {
			foreach (GameObject go in allCubes)
			{
				GameCube gc = go.GetComponent(typeof(GameCube)) as GameCube;
				if (!gc.IsNonNormalTargetCube())
				{
					xCo = gc.GetCOX();
					yCo = gc.GetCOY();
					return go;
				}
			}
		} else {
			return _cubeData[xCo, yCo];
		}
		return null;
	}
	
	public GameObject GetARandomFruitForPower(out int xCo, out int yCo)
	{
		bool f = false;
		var k = 0;
		xCo = yCo = 0;
		while (k < 1000) {
			++k;
			xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 9);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] != null)
			{
				GameCube gc = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
				if (!gc.IsNonNormalTargetCube())
				{
					f = true;
					break;
				}
			}
		}
		if (!f) {
			foreach (GameObject go in allCubes)
			{
				GameCube gc = go.GetComponent(typeof(GameCube)) as GameCube;
				if (!gc.IsNonNormalTargetCube())
				{
					xCo = gc.GetCOX();
					yCo = gc.GetCOY();
					return go;
				}
			}
		} else {
			return _cubeData[xCo, yCo];
		}
		return null;
	}
	
	/// <summary>
	/// Resets the splash step counter and caps the splash at the stage's move count.
	/// </summary>
	public void NotifySplashTimeStart()
	{
		_splashTime = true;
		_splashTimeIndex = 0;
		_splashMaxStep = StageManager.GetInstance().StageMoves;
	}

	/// <summary>
	/// The getter is true while fishPowerDisplayCount is above zero.
	/// </summary>
	public bool FishPowerDisplaying
	{
		get { return fishPowerDisplayCount > 0; }
		set { fishPowerDisplaying = value; }
	}

	// for testing
	public void TestFishPower(int t)
	{
		switch (t) {
		case 1:
			InvokeFishPower4At(3, 3, 2, 3, 4, 3, 5, 3);
			break;
		case 2:
			InvokeFishPowerCrossAt(3, 3, 3, 4, 3, 5, 2, 3, 1, 3);
			break;
		case 3:
			InvokeFishPower5At(3, 4, 3, 3, 3, 5, 3, 6, 3, 2, 1);
			break;
		}
	}

	/// <summary>
	/// The coordinate pairs go into fields because the coroutine is started by name with no
	/// arguments.
	/// </summary>
	public void InvokeFishPower4At(int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4)
	{
		fpx1 = x1;
		fpx2 = x2;
		fpx3 = x3;
		fpx4 = x4;
		fpy1 = y1;
		fpy2 = y2;
		fpy3 = y3;
		fpy4 = y4;
		StartCoroutine("InvokeFishPower4AtCo");
	}
}
