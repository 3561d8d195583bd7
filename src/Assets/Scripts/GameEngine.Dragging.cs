/*
 * Handles a player's drag of a board cube and the engine's responses when special cubes or frame
 * borders are destroyed or changed. NotifyCubeDragged runs a long chain of guards over game state,
 * the view window and both cells. It then records super-bomb and power-combo context, writes the
 * dragged cube into the grids and hands off to Switch. The destroy notifications clear a cell in
 * _data, sometimes remove the cube from allCubes, and call FallOneLevel for the cleared cell or a
 * run of empty cells above it; several also set _pendingCheckIfCanSwitch with its frame index
 * reset. Cell queries either scan allCubes or, when _userCubesReflection is set, read the
 * cubesTypeReflection and cubesScriptReflection grids.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Starts a swap between the pressed cube at (xCo, yCo) and its neighbour in the drag
	/// direction. Every blocking condition returns early without changing any state, so a rejected
	/// drag leaves the board untouched. Only a drag that passes every check writes to the grids and
	/// calls Switch.
	/// </summary>
	public void NotifyCubeDragged(int xCo, int yCo, int direction, GameObject cube)
	{
		// The target cell starts at the stored pressed cell, and the direction switch below moves
		// exactly one coordinate by one step.
		int tx = _pressedCubeX;
		int ty = _pressedCubeY;
		// logFlag is a local set to false, so none of the Debug.Log calls it guards run unless
		// this line is changed.
		bool logFlag = false;
		if (!_gamePlaying || _loseAnimingFlag)
		{
			return;
		}
		// With no moves left, a drag can only trigger the lose check, and only when one is not
		// already pending; the drag itself is always refused.
		if (StageManager.GetInstance().StageMoves <= 0)
		{
			if (!StageManager.GetInstance().IsPendingCheckLose() && StageManager.GetInstance().CheckLose())
			{
				GameLosePending();
			}
			return;
		}
		// The playable view spans 9 rows starting at _currentWindowStartRow. For example, with a
		// start row of 4, rows 4 to 12 accept drags.
		if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged out ViewWindow");
			}
			return;
		}
		if (victoryAnimingFlag || _victoryDialogAniming)
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged victoryAnimingFlag");
			}
			return;
		}
		if (BossAtttacking)
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged  BossAtttacking");
			}
			return;
		}
		if (BossManager.GetInstance().Attacking)
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged  Attacking");
			}
			return;
		}
		if (IsViewWindowMoving())
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged ViewWindow moving");
			}
			return;
		}
		if (_pendingGameLose || _pendingGameVictory || _gamePendingV)
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged _pendingGameVictory");
			}
			return;
		}
		if (HaveMovingCubes())
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged HaveMovingCubes");
			}
			return;
		}
		if (DestroyingCubes)
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged DestroyingCubes");
			}
			return;
		}
		if (ISDestroying(xCo, yCo))
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged ISDestroying(xCo,yCo)");
			}
			return;
		}
		if (IsCubeChained(xCo, yCo))
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged BackgroundBlockDChain");
			}
			return;
		}
		if (_switching)
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged _switching");
			}
			return;
		}
		// Even with moves remaining, the board is checked for a lose state before any swap is
		// attempted.
		if (StageManager.GetInstance().CheckLose())
		{
			GameLosePending();
			return;
		}
		// Direction 0 means no drag. 3 and 4 move the target one column left or right, and 2 and 1
		// move it one row up or down. From pressed cell (5, 3), direction 4 gives target (5, 4).
		// Any other value leaves the target at the pressed cell.
		switch (direction)
		{
		case 0:
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged TOUCH_DIRECTION_NONE");
			}
			return;
		case 3:
			ty = _pressedCubeY - 1;
			break;
		case 4:
			ty = _pressedCubeY + 1;
			break;
		case 2:
			tx = _pressedCubeX - 1;
			break;
		case 1:
			tx = _pressedCubeX + 1;
			break;
		}
		// The target row must also lie inside the 9-row window, and the target column must lie in
		// 0 to colum-1.
		if (tx < _currentWindowStartRow || tx >= _currentWindowStartRow + 9)
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged tx=" + tx + ",_currentWindowStartRow");
			}
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged _pressedCubeX=" + _pressedCubeX + ",_pressedCubeY=" + _pressedCubeY);
			}
			return;
		}
		if (ty < 0 || ty >= colum)
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged tx<0");
			}
			return;
		}
		// A negative type in _data or an empty _cubeData entry means there is no cube to swap with
		// at the target.
		if (_data[tx, ty] < 0)
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged _data[tx,ty]<0");
			}
			return;
		}
		if (_cubeData[tx, ty] == null)
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged _cubeData[tx,ty]==null");
			}
			return;
		}
		if (IsCubeChained(tx, ty))
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged BackgroundBlockDChain(tx,ty)");
			}
			return;
		}
		GameCube targetCubeScript = (GameCube)this._cubeData[tx, ty].GetComponent(typeof(GameCube));
		if (targetCubeScript.IsMoving() || targetCubeScript.IsFalling() || targetCubeScript.IsDestroying() || targetCubeScript.Covered)
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged targetCubeScript.Covered");
			}
			return;
		}
		if (targetCubeScript.IsNonDraggableCube())
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged targetCubeScript.IsEnemyCube()");
			}
			return;
		}
		GameCube cubeScript = (GameCube)cube.GetComponent(typeof(GameCube));
		// A frame border on the dragged cell's side blocks the move and plays a hint on the
		// dragged cube. The border side codes differ from the direction codes: direction 3 checks
		// side 1, 4 checks 2, 2 checks 4, and 1 checks 3.
		switch (direction)
		{
		case 3:
			if (CheckFrameBorder(xCo, yCo, 1))
			{
				cubeScript.ShowHintSniff(1, 1);
				return;
			}
			break;
		case 4:
			if (CheckFrameBorder(xCo, yCo, 2))
			{
				cubeScript.ShowHintSniff(2, 1);
				return;
			}
			break;
		case 2:
			if (CheckFrameBorder(xCo, yCo, 4))
			{
				cubeScript.ShowHintSniff(4, 1);
				return;
			}
			break;
		case 1:
			if (CheckFrameBorder(xCo, yCo, 3))
			{
				cubeScript.ShowHintSniff(3, 1);
				return;
			}
			break;
		}
		if (cubeScript.IsNonDraggableCube())
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged cubeScript.IsEnemyCube()");
			}
			return;
		}
		if (ISDestroying(tx, ty))
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged ISDestroying(tx,ty)");
			}
			return;
		}
		// Stored trapped-target state is reset before the super-bomb checks below may set the
		// trapped-fruit flags again.
		ResetStoreTrappedTargetsEx();
		// A super bomb paired with a diamond cube is refused in either order.
		if (cubeScript.IsPowerSuperBomb() && targetCubeScript.IsDiamondCube())
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged targetCubeScript.IsDiamondCube()");
			}
			return;
		}
		if (targetCubeScript.IsPowerSuperBomb() && cubeScript.IsDiamondCube())
		{
			if (logFlag)
			{
				Debug.Log("GameEngine NotifyCubeDragged cubeScript.IsDiamondCube()");
			}
			return;
		}
		// When the dragged cube is the super bomb, the target's object, type, script and power
		// type are stored as the bomb's target. A target whose type equals either trapped fruit
		// type also sets that fruit's selected flag.
		if (cubeScript.IsPowerSuperBomb())
		{
			_superBombTargetCube = _cubeData[tx, ty];
			_superBombTargetCubeType = targetCubeScript.GetCubeType();
			_superTargetCubeScript = targetCubeScript;
			if (_superBombTargetCubeType == _trappedFruit1Type)
			{
				_trapped1FruitSelected = true;
			}
			if (_superBombTargetCubeType == _trappedFruit2Type)
			{
				_trapped2FruitSelected = true;
			}
			_superBombTargetPowerType = targetCubeScript.GetPowerType();
		}
		GameCube lastcubeScript = cubeScript;
		// cubeScript is temporarily pointed at the target so the mirror case is handled: a target
		// super bomb stores the dragged cube as its target. It is restored to the dragged cube's
		// script right after.
		cubeScript = (GameCube)this._cubeData[tx, ty].GetComponent(typeof(GameCube));
		if (cubeScript.IsPowerSuperBomb())
		{
			_superBombTargetCube = cube;
			Debug.Log("GameEngine   NotfiyCubeDragged   store target cube 2");
			_superBombTargetCubeType = lastcubeScript.GetCubeType();
			_superTargetCubeScript = lastcubeScript;
			if (_superBombTargetCubeType == _trappedFruit1Type)
			{
				_trapped1FruitSelected = true;
			}
			if (_superBombTargetCubeType == _trappedFruit2Type)
			{
				_trapped2FruitSelected = true;
			}
			_superBombTargetPowerType = lastcubeScript.GetPowerType();
			Debug.Log("NotifycubeDragged 1   store targetcube  enter   power type=" + lastcubeScript.GetPowerType());
		}
		cubeScript = (GameCube)cube.GetComponent(typeof(GameCube));
		// The dragged cube and its current type are written into its own cell before Switch(tx,
		// ty) runs.
		_data[xCo, yCo] = cubeScript.GetCubeType();
		_cubeData[xCo, yCo] = cube;
		// A combo is flagged only when both cubes are power cubes. Their power types are stored,
		// and the two scripts are kept only for a super bomb paired with a super bomb; otherwise
		// they are cleared.
		if (cubeScript.IsPowerCube() && targetCubeScript.IsPowerCube())
		{
			_powerCubesCombine = true;
			_powerCubeType1 = cubeScript.GetPowerType();
			_powerCubeType2 = targetCubeScript.GetPowerType();
			if (cubeScript.IsPowerSuperBomb() && targetCubeScript.IsPowerSuperBomb())
			{
				_powerCubeScript1 = cubeScript;
				_powerCubeScript2 = targetCubeScript;
			}
			else
			{
				_powerCubeScript1 = null;
				_powerCubeScript2 = null;
			}
		}
		else
		{
			_powerCubesCombine = false;
		}
		_draggedCubeX = xCo;
		_draggedCubeY = yCo;
		ResetBackgroundBlockFlags();
		GameHint.GetInstance().Hide();
		// Per-move state is reset here: the match timer, the score multiplier back to 1, the
		// user-drag flags, and the bug and spread-ice destroyed flags.
		lastMatchTime = DateTime.Now;
		scoreFactor = 1;
		_userDragFlag = true;
		_userDragMatched = false;
		if (logFlag)
		{
			Debug.Log("NotifyCubeDragged swich cueb leave  playing=" + _gamePlaying + ", pause=" + _gamePause);
		}
		BugDestroyed = false;
		SpreadIceDestroyed = false;
		Switch(tx, ty);
	}

	/// <summary>
	/// Clears the cell and makes the column fall. If the cell above (xCo-1) is open, the cleared
	/// cell falls and then each consecutive open cell above it falls too, stopping at the window's
	/// top row. For example, with a start row of 2, xCo 5, and rows 4 and 3 empty but row 2 filled,
	/// FallOneLevel runs for rows 5, 4 and 3. Otherwise only the cleared cell falls.
	/// </summary>
	public void NotifyMushroomDestroyed(int xCo, int yCo, int lastX, int lastY)
	{
		_data[xCo, yCo] = 0;
		// A cell counts as open when it is not a wall, not fixed, holds no targeted normal cube,
		// and has type 0 in _data.
		if (xCo > _currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) && !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0)
		{
			_data[xCo, yCo] = 0;
			FallOneLevel(xCo, yCo);
			for (int i = xCo - 1; i >= _currentWindowStartRow && _data[i, yCo] == 0 && !StageManager.GetInstance().BackgroundBlockWall(i, yCo) && !IsCubeFixed(i, yCo) && !HaveCubeWithTarget(i, yCo); i--)
			{
				FallOneLevel(i, yCo);
			}
		}
		else
		{
			FallOneLevel(xCo, yCo);
		}
	}

	/// <summary>
	/// Uses the same column-fall rule as the four-argument NotifyMushroomDestroyed.
	/// </summary>
	public void NotifyWallDestroyed(int xCo, int yCo, int lastX, int lastY)
	{
		_data[xCo, yCo] = 0;
		if (xCo > _currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) && !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0)
		{
			_data[xCo, yCo] = 0;
			FallOneLevel(xCo, yCo);
			for (int i = xCo - 1; i >= _currentWindowStartRow && _data[i, yCo] == 0 && !StageManager.GetInstance().BackgroundBlockWall(i, yCo) && !IsCubeFixed(i, yCo) && !HaveCubeWithTarget(i, yCo); i--)
			{
				FallOneLevel(i, yCo);
			}
		}
		else
		{
			FallOneLevel(xCo, yCo);
		}
	}

	/// <summary>
	/// Each Get...Num method scans every GameObject in allCubes and counts those whose GameCube
	/// matches one predicate, so the cost grows with the cube count.
	/// </summary>
	public int GetFlowerNum()
	{
		int num = 0;
		foreach (GameObject item in allCubes)
		{
			if (((GameCube)item.GetComponent(typeof(GameCube))).IsFlowerCube())
			{
				num++;
			}
		}
		return num;
	}

	public int GetMuskNum()
	{
		int num = 0;
		foreach (GameObject item in allCubes)
		{
			if (((GameCube)item.GetComponent(typeof(GameCube))).IsMusked())
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// A cube is counted once if it has any of the five chain levels.
	/// </summary>
	public int GetChainedNum()
	{
		int num = 0;
		foreach (GameObject item in allCubes)
		{
			GameCube cube = (GameCube)item.GetComponent(typeof(GameCube));
			if (cube.IsChain1() || cube.IsChain2() || cube.IsChain3() || cube.IsChain4() || cube.IsChain5())
			{
				num++;
			}
		}
		return num;
	}

	public int GetMushroomNum()
	{
		int num = 0;
		foreach (GameObject item in allCubes)
		{
			if (((GameCube)item.GetComponent(typeof(GameCube))).IsMushroomCube())
			{
				num++;
			}
		}
		return num;
	}

	public int GetFoamNum()
	{
		int num = 0;
		foreach (GameObject item in allCubes)
		{
			if (((GameCube)item.GetComponent(typeof(GameCube))).IsFoamCube())
			{
				num++;
			}
		}
		return num;
	}

	public int GetFoamFixNum()
	{
		int num = 0;
		foreach (GameObject item in allCubes)
		{
			if (((GameCube)item.GetComponent(typeof(GameCube))).IsFoamCubeFix())
			{
				num++;
			}
		}
		return num;
	}

	public int GetCloudWallNum()
	{
		int num = 0;
		foreach (GameObject item in allCubes)
		{
			if (((GameCube)item.GetComponent(typeof(GameCube))).IsCloudWallCube())
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Reports whether a cell holds a normal cube that is not chained and not musked. Without
	/// reflection it scans allCubes by coordinates, where out-of-range coordinates simply match
	/// nothing.
	/// </summary>
	private bool HaveCubeWithTargetExChained(int xCo, int yCo)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject item in allCubes)
			{
				GameCube cube = (GameCube)item.GetComponent(typeof(GameCube));
				if (!cube.IsNonNormalCubeWithTarget() && !cube.IsChained() && !cube.IsMusked() && cube.GetCOX() == xCo && cube.GetCOY() == yCo)
				{
					return true;
				}
			}
			return false;
		}
		// In reflection mode the bounds are checked first, and a positive cubesTypeReflection
		// entry marks the cell as occupied.
		if (xCo < 0 || xCo >= row || yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] > 0)
		{
			GameCube cube2 = cubesScriptReflection[xCo, yCo];
			if (cube2.IsNonNormalCubeWithTarget())
			{
				return false;
			}
			if (cube2.IsChained())
			{
				return false;
			}
			if (cube2.IsMusked())
			{
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the local y of the cube at the cell, or -1 when none is found.
	/// </summary>
	private float GetCubePosYWithTarget(int xCo, int yCo)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject item in allCubes)
			{
				GameCube cube = (GameCube)item.GetComponent(typeof(GameCube));
				if (cube.GetCOX() == xCo && cube.GetCOY() == yCo)
				{
					// The result is raised to at least row * tileHeight - tileHeight / 2. With row
					// 9 and tileHeight 80, that floor is 680, so a cube at y 600 reports 680.
					if (cube.transform.localPosition.y < (float)row * tileHeight - tileHeight / 2f)
					{
						return (float)row * tileHeight - tileHeight / 2f;
					}
					return cube.transform.localPosition.y;
				}
			}
			return -1f;
		}
		if (xCo < 0 || xCo >= row || yCo < 0 || yCo >= colum)
		{
			return -1f;
		}
		if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
		{
			if (cubesScriptReflection[xCo, yCo].transform.localPosition.y < (float)row * tileHeight - tileHeight / 2f)
			{
				return (float)row * tileHeight - tileHeight / 2f;
			}
			return cubesScriptReflection[xCo, yCo].transform.localPosition.y;
		}
		return -1f;
	}

	/// <summary>
	/// Like HaveCubeWithTargetExChained, but it excludes cubes that are being destroyed instead of
	/// chained or musked ones.
	/// </summary>
	private bool HaveCubeWithTargetExDestroying(int xCo, int yCo)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject item in allCubes)
			{
				GameCube cube = (GameCube)item.GetComponent(typeof(GameCube));
				if (!cube.IsNonNormalCubeWithTarget() && !cube.IsDestroying() && cube.GetCOX() == xCo && cube.GetCOY() == yCo)
				{
					return true;
				}
			}
			return false;
		}
		if (xCo < 0 || xCo >= row || yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
		{
			GameCube cube2 = cubesScriptReflection[xCo, yCo];
			if (cube2.IsNonNormalCubeWithTarget())
			{
				return false;
			}
			if (cube2.IsDestroying())
			{
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// The same lookup as GetCubePosYWithTarget but unclamped: it returns the cube's raw local y,
	/// or -1 when the cell is empty or out of range.
	/// </summary>
	public float GetCubePosYWithTargetEx(int xCo, int yCo)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject item in allCubes)
			{
				GameCube cube = (GameCube)item.GetComponent(typeof(GameCube));
				if (cube.GetCOX() == xCo && cube.GetCOY() == yCo)
				{
					return cube.transform.localPosition.y;
				}
			}
			return -1f;
		}
		if (xCo < 0 || xCo >= row || yCo < 0 || yCo >= colum)
		{
			return -1f;
		}
		if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
		{
			return cubesScriptReflection[xCo, yCo].transform.localPosition.y;
		}
		return -1f;
	}

	/// <summary>
	/// The base occupancy test used by the fall loops: true only for a normal cube at the cell.
	/// </summary>
	private bool HaveCubeWithTarget(int xCo, int yCo)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject item in allCubes)
			{
				GameCube cube = (GameCube)item.GetComponent(typeof(GameCube));
				if (!cube.IsNonNormalCubeWithTarget() && cube.GetCOX() == xCo && cube.GetCOY() == yCo)
				{
					return true;
				}
			}
			return false;
		}
		if (xCo < 0 || xCo >= row || yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] > 0)
		{
			if (cubesScriptReflection[xCo, yCo].IsNonNormalCubeWithTarget())
			{
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// The flag and its frame index are always set together, as every notification in this file
	/// that requests a switch check does.
	/// </summary>
	public void NotifyPendingCheckIfCanSwitch()
	{
		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
	}

	/// <summary>
	/// Clears the cell, removes the cube from allCubes, reports the destruction, drops the column
	/// by one level, and requests a switch check.
	/// </summary>
	public void NotifyBallDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY)
	{
		_data[xCo, yCo] = 0;
		allCubes.Remove(cube);
		GetInstance().NotifyDestroyCubes(xCo, yCo, cube);
		FallOneLevel(xCo, yCo);
		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
	}

	/// <summary>
	/// Like the four-argument overload, but it also removes the cube and reports its destruction
	/// before the column fall. It does not request a switch check.
	/// </summary>
	public void NotifyMushroomDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY)
	{
		_data[xCo, yCo] = 0;
		allCubes.Remove(cube);
		GetInstance().NotifyDestroyCubes(xCo, yCo, cube);
		if (xCo > _currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) && !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0)
		{
			_data[xCo, yCo] = 0;
			FallOneLevel(xCo, yCo);
			for (int i = xCo - 1; i >= _currentWindowStartRow && _data[i, yCo] == 0 && !StageManager.GetInstance().BackgroundBlockWall(i, yCo) && !IsCubeFixed(i, yCo) && !HaveCubeWithTarget(i, yCo); i--)
			{
				FallOneLevel(i, yCo);
			}
		}
		else
		{
			FallOneLevel(xCo, yCo);
		}
	}

	/// <summary>
	/// Uses the same remove-and-fall sequence as the five-argument NotifyMushroomDestroyed.
	/// </summary>
	public void NotifyBugDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY)
	{
		_data[xCo, yCo] = 0;
		allCubes.Remove(cube);
		GetInstance().NotifyDestroyCubes(xCo, yCo, cube);
		if (xCo > _currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) && !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0)
		{
			_data[xCo, yCo] = 0;
			FallOneLevel(xCo, yCo);
			for (int i = xCo - 1; i >= _currentWindowStartRow && _data[i, yCo] == 0 && !StageManager.GetInstance().BackgroundBlockWall(i, yCo) && !IsCubeFixed(i, yCo) && !HaveCubeWithTarget(i, yCo); i--)
			{
				FallOneLevel(i, yCo);
			}
		}
		else
		{
			FallOneLevel(xCo, yCo);
		}
	}

	public void NotifyEnemyDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY)
	{
		_data[xCo, yCo] = 0;
		allCubes.Remove(cube);
		GetInstance().NotifyDestroyCubes(xCo, yCo, cube);
		FallOneLevel(xCo, yCo);
		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
	}

	/// <summary>
	/// A last position outside 0 to row or 0 to colum falls back to the current cell, and the mud
	/// at that position is then destroyed.
	/// </summary>
	public void NotifyEggGrowedAt(int xCo, int yCo, GameObject cube, int lastX, int lastY)
	{
		if (lastX < 0 || lastX > row)
		{
			lastX = xCo;
			lastY = yCo;
		}
		if (lastY < 0 || lastY > colum)
		{
			lastX = xCo;
			lastY = yCo;
		}
		NotifyMudDestroyed(lastX, lastY);
	}

	/// <summary>
	/// Checks the four orthogonal neighbours of the cube's last position with its type through
	/// CheckDestroyTypeWall.
	/// </summary>
	public void NotifyTrappedCubeDestroyed(int xCo, int yCo, GameCube cube, int lastX, int lastY)
	{
		CheckDestroyTypeWall(lastX - 1, lastY, cube.GetCubeType());
		CheckDestroyTypeWall(lastX + 1, lastY, cube.GetCubeType());
		CheckDestroyTypeWall(lastX, lastY - 1, cube.GetCubeType());
		CheckDestroyTypeWall(lastX, lastY + 1, cube.GetCubeType());
	}

	/// <summary>
	/// Coordinates outside 0 to row or 0 to colum are ignored. Otherwise the cell takes the cube's
	/// new type, the type change is reported, and a switch check is requested.
	/// </summary>
	public void NotifyCubeChangeToMushroom(int xCo, int yCo, GameObject cube)
	{
		if (xCo < 0 || xCo > row)
		{
			return;
		}
		if (yCo < 0 || yCo > colum)
		{
			return;
		}
		GameCube cubeScript = (GameCube)cube.GetComponent(typeof(GameCube));
		_data[xCo, yCo] = cubeScript.GetCubeType();
		NotifyCubeTypeChange(xCo, yCo, cube, cubeScript.GetCubeType());
		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
	}

	public void NotifyCubeChangeToPowerCube(int xCo, int yCo, GameCube cube, int lastX, int lastY, bool checkWall = true)
	{
		if (lastX < 0 || lastX > row)
		{
			lastX = xCo;
			lastY = yCo;
		}
		if (lastY < 0 || lastY > colum)
		{
			lastX = xCo;
			lastY = yCo;
		}
		// When there is no mud to destroy at the last position, that cell is set to gold instead,
		// and its background sprite is marked changed so NGUI redraws it.
		if (!NotifyMudDestroyed(lastX, lastY))
		{
			StageManager.GetInstance().SetBackgroundGold(lastX, lastY);
			if (_backgroundBlock[lastX, lastY] != null)
			{
				((UISprite)_backgroundBlock[lastX, lastY].GetComponent(typeof(UISprite))).MarkAsChanged();
			}
		}
		// checkWall defaults to true, so callers must pass false to skip the four-neighbour
		// type-wall checks.
		if (checkWall)
		{
			CheckDestroyTypeWall(lastX - 1, lastY, cube.GetCubeType());
			CheckDestroyTypeWall(lastX + 1, lastY, cube.GetCubeType());
			CheckDestroyTypeWall(lastX, lastY - 1, cube.GetCubeType());
			CheckDestroyTypeWall(lastX, lastY + 1, cube.GetCubeType());
		}
		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
	}

	/// <summary>
	/// Lowers the bottom border at a cell by exactly one level, with a destroy effect. Level 1
	/// drops to 0 and its sprite object is destroyed, while levels 2 to 4 drop one level and swap
	/// to the matching "-A" sprite.
	/// </summary>
	public void NotifyBorderDestroyedBottom(int xCo, int yCo)
	{
		if (xCo >= 0 && xCo <= row && yCo >= 0 && yCo <= colum && !_backgroundFrameBorderBottomDestroyFlag[xCo, yCo])
		{
			_backgroundFrameBorderBottomDestroyFlag[xCo, yCo] = true;
			if (StageManager.GetInstance().BackgroundFrameBorderBottom1(xCo, yCo))
			{
				StageManager.GetInstance().SetBackgroundFrameBorderBottom0(xCo, yCo);
				UISprite sprite = (UISprite)this._backgroundFrameBorderBottom[xCo, yCo].GetComponent(typeof(UISprite));
				PlayBorderDowngradeEffect(sprite.transform.position);
				UnityEngine.Object.Destroy(sprite.gameObject);
			}
			else if (StageManager.GetInstance().BackgroundFrameBorderBottom2(xCo, yCo))
			{
				StageManager.GetInstance().SetBackgroundFrameBorderBottom1(xCo, yCo);
				UISprite sprite2 = (UISprite)this._backgroundFrameBorderBottom[xCo, yCo].GetComponent(typeof(UISprite));
				sprite2.spriteName = "CubeBlockBorder1-A";
				PlayBorderDowngradeEffect(sprite2.transform.position);
			}
			else if (StageManager.GetInstance().BackgroundFrameBorderBottom3(xCo, yCo))
			{
				StageManager.GetInstance().SetBackgroundFrameBorderBottom2(xCo, yCo);
				UISprite sprite3 = (UISprite)this._backgroundFrameBorderBottom[xCo, yCo].GetComponent(typeof(UISprite));
				sprite3.spriteName = "CubeBlockBorder2-A";
				PlayBorderDowngradeEffect(sprite3.transform.position);
			}
			else if (StageManager.GetInstance().BackgroundFrameBorderBottom4(xCo, yCo))
			{
				StageManager.GetInstance().SetBackgroundFrameBorderBottom3(xCo, yCo);
				UISprite sprite4 = (UISprite)this._backgroundFrameBorderBottom[xCo, yCo].GetComponent(typeof(UISprite));
				sprite4.spriteName = "CubeBlockBorder3-A";
				PlayBorderDowngradeEffect(sprite4.transform.position);
			}
		}
	}

	/// <summary>
	/// Uses the same one-level downgrade and flag rule as the bottom border, but for the right
	/// border, with sprite names that have no "-A" suffix.
	/// </summary>
	public void NotifyBorderDestroyedRight(int xCo, int yCo)
	{
		if (xCo >= 0 && xCo <= row && yCo >= 0 && yCo <= colum && !_backgroundFrameBorderRightDestroyFlag[xCo, yCo])
		{
			_backgroundFrameBorderRightDestroyFlag[xCo, yCo] = true;
			if (StageManager.GetInstance().BackgroundFrameBorderRight1(xCo, yCo))
			{
				StageManager.GetInstance().SetBackgroundFrameBorderRight0(xCo, yCo);
				UISprite sprite = (UISprite)this._backgroundFrameBorderRight[xCo, yCo].GetComponent(typeof(UISprite));
				PlayBorderDowngradeEffect(sprite.transform.position);
				UnityEngine.Object.Destroy(sprite.gameObject);
			}
			else if (StageManager.GetInstance().BackgroundFrameBorderRight2(xCo, yCo))
			{
				StageManager.GetInstance().SetBackgroundFrameBorderRight1(xCo, yCo);
				UISprite sprite2 = (UISprite)this._backgroundFrameBorderRight[xCo, yCo].GetComponent(typeof(UISprite));
				sprite2.spriteName = "CubeBlockBorder1";
				PlayBorderDowngradeEffect(sprite2.transform.position);
			}
			else if (StageManager.GetInstance().BackgroundFrameBorderRight3(xCo, yCo))
			{
				StageManager.GetInstance().SetBackgroundFrameBorderRight2(xCo, yCo);
				UISprite sprite3 = (UISprite)this._backgroundFrameBorderRight[xCo, yCo].GetComponent(typeof(UISprite));
				sprite3.spriteName = "CubeBlockBorder2";
				PlayBorderDowngradeEffect(sprite3.transform.position);
			}
			else if (StageManager.GetInstance().BackgroundFrameBorderRight4(xCo, yCo))
			{
				StageManager.GetInstance().SetBackgroundFrameBorderRight3(xCo, yCo);
				UISprite sprite4 = (UISprite)this._backgroundFrameBorderRight[xCo, yCo].GetComponent(typeof(UISprite));
				sprite4.spriteName = "CubeBlockBorder3";
				PlayBorderDowngradeEffect(sprite4.transform.position);
			}
		}
	}
}
