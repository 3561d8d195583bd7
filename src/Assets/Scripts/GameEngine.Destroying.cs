/*
 * Decides whether a press on a cube may start a move, answers grid queries about which cells can
 * move, fall or count as empty, and finds and destroys groups of same-type cubes.
 * CheckCanEliminate flood-fills a group and marks each member with Focus. DoElimination then picks
 * a power reward from the group size and the user's stage, and drains the focused cubes one by one
 * through DoEliminationOneCube. Most lookups are limited to a nine-row window that starts at
 * _currentWindowStartRow, though some scan every row. Switch and ReSwitch swap two cubes through
 * shared _switching fields, and the last methods tear down the background and refresh the power
 * tips shown on cubes.
 */
using UnityEngine;
using System;


public partial class GameEngine : MonoBehaviour
{

	/// <summary>
	/// Stores the pressed coordinates and then runs a chain of guards, any of which ends the press
	/// silently. A press that clears every guard only stamps lastMatchTime.
	/// </summary>
	public void NotifyCubePress(int xCo, int yCo, GameCube cubeS, Vector3 startP)
	{
		bool debugUi = false;

		if (debugUi)
		{
			Debug.Log("NotifyCubePress  [" + xCo + "," + yCo + "]");
		}

		// Stored before any guard, so even a rejected press leaves these fields pointing at this
		// cell.
		_pressedCubeX = xCo;
		_pressedCubeY = yCo;

		if (!_gamePlaying || _loseAnimingFlag)
		{
			return;
		}

		// With no moves left, a press can only trigger the lose check; IsPendingCheckLose keeps
		// GameLosePending from firing a second time.
		if (StageManager.GetInstance().StageMoves <= 0)
		{
			if (!StageManager.GetInstance().IsPendingCheckLose() && StageManager.GetInstance().CheckLose())
			{
				GameLosePending();
			}
			return;
		}

		// Only rows inside the nine-row view window are accepted; with a start row of 4, rows 4 to
		// 12 pass.
		if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
		{
			return;
		}

		if (victoryAnimingFlag || _victoryDialogAniming)
		{
			return;
		}

		if(BossAtttacking)
		{
			return;
		}

		if(BossManager.GetInstance().Attacking)
		{
			return;
		}

		if (IsViewWindowMoving())
		{
			PrintDebugMessage("GameEngine NotifyCubePress ViewWindow moving");
			return;
		}


		if (_pendingGameLose || _pendingGameVictory || _gamePendingV)
		{
			PrintDebugMessage("GameEngine NotifyCubePress _pendingGameVictory");
			return;
		}

		if (HaveMovingCubesEx())
		{
			PrintDebugMessage("GameEngine NotifyCubePress HaveMovingCubes");
			return;
		}

		if (DestroyingCubes)
		{
			PrintDebugMessage("GameEngine NotifyCubePress DestroyingCubes");
			return;
		}

		if (ISDestroying(xCo, yCo))
		{
			PrintDebugMessage("GameEngine NotifyCubePress ISDestroying(xCo,yCo)");
			return;
		}

		if (IsCubeChained(xCo, yCo))
		{
			PrintDebugMessage("GameEngine NotifyCubePress BackgroundBlockDChain");
			return;
		}

		// The lose check also runs while moves remain, so a board with no playable group ends the
		// game on the next valid press.
		if (StageManager.GetInstance().CheckLose())
		{
			GameLosePending();
			return;
		}

		if (debugUi)
		{
			Debug.Log("NotifyCubePressed  pressed xy=[" + _pressedCubeX + "," + _pressedCubeY + "]");
		}

		lastMatchTime = System.DateTime.Now;

		return;
	}




	/// <summary>
	/// Scans every column of row r and stops at the first cube that IsMovableCube accepts.
	/// </summary>
	public bool HaveMovableCubeRow(int r)
	{
		for (int i = 0; i < colum; i++)
		{
			if (IsMovableCube(r, i))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Scans every row of column c, not only the view window, and stops at the first movable cube.
	/// </summary>
	public bool HaveMovableCubeColum(int c)
	{
		for (int i = 0; i < row; i++)
		{
			if (IsMovableCube(i, c))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// A cell counts as fallable only when both _cubeData and cubesScriptReflection hold an entry
	/// for it and the cube is not fixed.
	/// </summary>
	public bool IsFallableCube(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return false;
		}

		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}

		if (_cubeData[xCo, yCo] == null)
		{
			return false;
		}

		if (cubesScriptReflection[xCo, yCo] == null)
		{
			return false;
		}

		if ((_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube).IsFixedCube())
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// A cell counts as empty when it is neither a wall nor occupied according to
	/// HaveCubeWithTarget; negative coordinates count as not empty.
	/// </summary>
	public bool IsEmptyCube(int xCo, int yCo)
    {
        if (xCo < 0 || xCo > row)
        {
            return false;
        }

        if (yCo < 0 || yCo > colum)
        {
            return false;
        }

        if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo))
        {
            return false;
        }

        if (HaveCubeWithTarget(xCo, yCo))
        {
            return false;
        }

        return true;
	}

	/// <summary>
	/// Out-of-range or vacant cells are not movable, nor are fixed, diamond, enemy, piggy, eggy,
	/// UFO and ball cubes; any other cube is.
	/// </summary>
	public bool IsMovableCube(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
        {
            return false;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }

        if (_cubeData[xCo, yCo] == null)
		{
			return false;
		}
		GameCube cubeScript1 = (_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);

		if (cubeScript1.IsFixedCube())
		{
			return false;
		}

		if (cubeScript1.IsDiamondCube())
		{
			return false;
		}

		if (cubeScript1.IsEnemyCube())
		{
			return false;
		}

		if (cubeScript1.IsPiggyCube())
		{
			return false;
		}

		if (cubeScript1.IsEggyCube())
		{
			return false;
		}

		if (cubeScript1.IsUFOCube())
		{
			return false;
		}

		if (cubeScript1.IsBallCube())
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Looks at the other draggable cubes in the same row, found through GetCOX, and compares their
	/// local x positions. It returns false as soon as one lies further left. If the tested cube is
	/// a diamond, every comparison is skipped and the result is true.
	/// </summary>
	private bool IsMostLeftCube(GameCube cubeScript)
	{
		for(int c = 0;c < colum;c++)
		{
			GameCube cubeScript2 = GetCubeScriptWithTarget(cubeScript.GetCOX(), c);
			if(cubeScript2 == null)
			{
				continue;
			}
			if (cubeScript2.Equals (cubeScript))
			{
				continue;
			}

			if (cubeScript2.IsNonDraggingCube ())
			{
				continue;
			}


			if(cubeScript.IsDiamondCube())
			{
				continue;
			}

			Vector3 p2 = cubeScript2.transform.localPosition;
			Vector3 p1 = cubeScript.transform.localPosition;
			if(p2.x < p1.x)
			{
				return false;
			}
		}
		return true;
	}
		
	/// <summary>
	/// Mirror of IsMostLeftCube that returns false when a draggable cube in the same row sits
	/// further right.
	/// </summary>
	private bool IsMostRightCube(GameCube cubeScript)
	{
		for(int c = 0;c < colum;c++)
		{
			GameCube cubeScript2 = GetCubeScriptWithTarget(cubeScript.GetCOX(), c);
			if(cubeScript2 == null)
			{
				continue;
			}
			if (cubeScript2.Equals (cubeScript))
			{
				continue;
			}

			if (cubeScript2.IsNonDraggingCube ())
			{
				continue;
			}


			if(cubeScript.IsDiamondCube())
			{
				continue;
			}

			Vector3 p2 = cubeScript2.transform.localPosition;
			Vector3 p1 = cubeScript.transform.localPosition;
			if(p2.x > p1.x)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Scans only the view-window rows of the cube's column and returns false if any draggable cube
	/// has a greater local y.
	/// </summary>
	private bool IsMostTopCube(GameCube cubeScript)
	{
		for(int r = _currentWindowStartRow ;r < _currentWindowStartRow + 9;r++)
		{
			GameCube cubeScript2 = GetCubeScriptWithTarget(r, cubeScript.GetCOY());
			if(cubeScript2 == null)
			{
				continue;
			}
			if (cubeScript2.Equals (cubeScript))
			{
				continue;
			}

			if (cubeScript2.IsNonDraggingCube ())
			{
				continue;
			}


			if(cubeScript.IsDiamondCube())
			{
				continue;
			}

			Vector3 p2 = cubeScript2.transform.localPosition;
			Vector3 p1 = cubeScript.transform.localPosition;
			if(p2.y > p1.y)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Same scan as IsMostTopCube, but returns false when another draggable cube has a smaller
	/// local y.
	/// </summary>
	private bool IsMostBottomCube(GameCube cubeScript)
	{
		for(int r = _currentWindowStartRow;r < _currentWindowStartRow + 9;r++)
		{
			GameCube cubeScript2 = GetCubeScriptWithTarget(r, cubeScript.GetCOY());
			if(cubeScript2 == null)
			{
				continue;
			}
			if (cubeScript2.Equals (cubeScript))
			{
				continue;
			}

			if (cubeScript2.IsNonDraggingCube ())
			{
				continue;
			}


			if(cubeScript.IsDiamondCube())
			{
				continue;
			}

			Vector3 p2 = cubeScript2.transform.localPosition;
			Vector3 p1 = cubeScript.transform.localPosition;
			if(p2.y < p1.y)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Directions 1 and 2 test the five right-border flags of the cell to the left and of the cell
	/// itself. Directions 3 and 4 test the five bottom-border flags of the cell below and of the
	/// cell itself. Any other direction returns false.
	/// </summary>
	public bool CheckFrameBorder(int xCo, int yCo, int direction)
    {
        switch (direction)
        {
            case 1:
                if (StageManager.GetInstance().BackgroundFrameBorderRight1(xCo, yCo - 1) || StageManager.GetInstance().BackgroundFrameBorderRight2(xCo, yCo - 1) || StageManager.GetInstance().BackgroundFrameBorderRight3(xCo, yCo - 1) || StageManager.GetInstance().BackgroundFrameBorderRight4(xCo, yCo - 1) || StageManager.GetInstance().BackgroundFrameBorderRightFix(xCo, yCo - 1))
                {
                    return true;
                }
                break;
            case 2:
                if (StageManager.GetInstance().BackgroundFrameBorderRight1(xCo, yCo) || StageManager.GetInstance().BackgroundFrameBorderRight2(xCo, yCo) || StageManager.GetInstance().BackgroundFrameBorderRight3(xCo, yCo) || StageManager.GetInstance().BackgroundFrameBorderRight4(xCo, yCo) || StageManager.GetInstance().BackgroundFrameBorderRightFix(xCo, yCo))
                {
                    return true;
                }
                break;
            case 3:
                if (StageManager.GetInstance().BackgroundFrameBorderBottom1(xCo+1, yCo) || StageManager.GetInstance().BackgroundFrameBorderBottom2(xCo+1, yCo) || StageManager.GetInstance().BackgroundFrameBorderBottom3(xCo+1, yCo) || StageManager.GetInstance().BackgroundFrameBorderBottom4(xCo+1, yCo) || StageManager.GetInstance().BackgroundFrameBorderBottomFix(xCo+1, yCo))
                {
                    return true;
                }
                break;
            case 4:
                if (StageManager.GetInstance().BackgroundFrameBorderBottom1(xCo, yCo) || StageManager.GetInstance().BackgroundFrameBorderBottom2(xCo, yCo) || StageManager.GetInstance().BackgroundFrameBorderBottom3(xCo, yCo) || StageManager.GetInstance().BackgroundFrameBorderBottom4(xCo, yCo) || StageManager.GetInstance().BackgroundFrameBorderBottomFix(xCo, yCo))
                {
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// True if any cell of row r, across all columns, carries one of the right-border flags.
    /// </summary>
    public bool CheckFrameBorderRow(int r)
    {
        for (int c = 0; c < colum; c++)
        {
            if (StageManager.GetInstance().BackgroundFrameBorderRight1(r, c) || StageManager.GetInstance().BackgroundFrameBorderRight2(r, c) || StageManager.GetInstance().BackgroundFrameBorderRight3(r, c) || StageManager.GetInstance().BackgroundFrameBorderRight4(r, c) || StageManager.GetInstance().BackgroundFrameBorderRightFix(r, c))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike the row version, this checks only the view-window rows of column c.
    /// </summary>
    public bool CheckFrameBorderColum(int c)
    {
        for (int r = _currentWindowStartRow; r < _currentWindowStartRow + 9; r++)
        {
            if (StageManager.GetInstance().BackgroundFrameBorderBottom1(r, c) || StageManager.GetInstance().BackgroundFrameBorderBottom2(r, c) || StageManager.GetInstance().BackgroundFrameBorderBottom3(r, c) || StageManager.GetInstance().BackgroundFrameBorderBottom4(r, c) || StageManager.GetInstance().BackgroundFrameBorderBottomFix(r, c))
            {
                return true;
            }
        }
        return false;
    }


	/// <summary>
	/// When a power reward is pending, every destroyed group member except the clicked cube
	/// launches a translucent bullet sprite from its own position. The bullet carries the clicked
	/// cube as target and the power type. The group member is then destroyed normally.
	/// </summary>
	private void DestroyCubePopStone(int xCo,int yCo,int index,int resPower,GameCube clickedCubeScript)
	{
		GameCube cubeScript = (_cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube);
		if(resPower > 0 && !cubeScript.Equals(clickedCubeScript))
		{
			GameObject bullet = Instantiate(cubePowerGenBulletPrefab) as GameObject;
			bullet.transform.parent = _gamePanel.transform; 
			bullet.transform.localPosition = cubeScript.transform.localPosition; 
			bullet.transform.localScale = new Vector3(tileWidth,tileHeight,1f);
			(bullet.GetComponent(typeof(UISprite)) as UISprite).alpha = 0.7f;
			CubePowerGenBulletScript script1 = (bullet.GetComponent(typeof(CubePowerGenBulletScript))as CubePowerGenBulletScript);
			script1.TargetCubeScript = clickedCubeScript;
			script1.PowerType = resPower;
		}
		cubeScript.DestroyMeNormal(0);
	}

	/// <summary>
	/// Handles the first focused cube found from the window start down to the last row. Clearing
	/// Focus before acting means each call consumes exactly one cube, so the caller's loop ends
	/// once no focused cube is left. When a power is due, the clicked cube is kept and flagged to
	/// become the power instead of being destroyed.
	/// </summary>
	public bool DoEliminationOneCube(int resPower,GameCube clickedCubeScript)
	{
		for(int r = _currentWindowStartRow;r <= row - 1;r++)
		{
			for(int c = 0;c < colum;c++)
			{
				if(_cubeData[r,c] == null)
				{
					continue;
				}
				GameCube cubeScript = (_cubeData[r,c].GetComponent(typeof(GameCube)) as GameCube);
				if(cubeScript.Focus)
				{

					if(resPower > 0 && cubeScript.Equals(clickedCubeScript))
					{
						cubeScript.Focus = false;
						cubeScript.PowerToBeFlag = true;
						return true;
					}

					cubeScript.Focus = false;
					DestroyCubePopStone(r,c,0,resPower,clickedCubeScript);
					return true;
				}
			}
		}
		return false;
	}



	/// <summary>
	/// Turns the group size into a power type, larger groups needing a higher user stage, and then
	/// destroys the focused group. For example, 8 blocks at stage 6 fail the 11 and 9 thresholds
	/// and pass the 7 threshold, giving BLOCKS_POWER_BOMB3. Fewer than 5 blocks, or too low a
	/// stage, leaves resPower at 0, and no bullets or power cube result.
	/// </summary>
	private void DoElimination(int blocksNum,GameCube clickedCubeScript)
	{

		int upNum = 0;
		for(int r = _currentWindowStartRow;r < row;r++)
		{
			for(int c = 0;c < colum;c++)
			{
				if(_cubeData[r,c] != null)
				{
					GameCube cubeScript = (_cubeData[r,c].GetComponent(typeof(GameCube)) as GameCube);
					if(cubeScript.Focus)
					{
						upNum++;
					}
				}
			}
		}

		int resPower = 0;

		if(blocksNum >= 11 && UserManager.GetInstance().Stage >= 5)
		{
			resPower = 14;
		}
        else if (blocksNum >= 9 && UserManager.GetInstance().Stage >= 4)
        {
			resPower = 15;
        }
		else if(blocksNum >= 7 && UserManager.GetInstance().Stage >= 3)
		{
			resPower = BLOCKS_POWER_BOMB3;
		}
		else if(blocksNum >= 5 && UserManager.GetInstance().Stage >= 2)
		{
			// For a five or six block group, the clicked cube's tip type decides between type 11
			// and BLOCKS_POWER_COLUM.
			if(clickedCubeScript.PowerTipsType == (int)SpecialCubeType.ROCKET_COL)
			{
				resPower = 11;
			}
			else
			{
				resPower = BLOCKS_POWER_COLUM;
			}
		}

		// The empty body is deliberate: each call clears one Focus flag, and the loop stops once
		// the method finds none.
		while (DoEliminationOneCube(resPower,clickedCubeScript))
		{
		}

        // The coroutine is started by its name string, so the name must match the method exactly.
        destroyingTime = System.DateTime.Now;
        StartCoroutine("DestroyingCubesStopCo");
	}

	/// <summary>
	/// Recursive four-neighbour flood fill over the view window that counts connected cubes of the
	/// given _data type. Power and masked cubes are skipped. Focus is set before recursing so that
	/// no cell is counted twice and the recursion stops. For example, an L of three same-type cubes
	/// returns 3. The Focus marks stay set afterwards, so the caller must consume them through
	/// elimination or clear them with ClearSelection.
	/// </summary>
	private int CheckCanEliminate(int xCo, int yCo, int type)
	{
		int num = 0;

		if(xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
		{
			return num;
		}

		if(yCo < 0 || yCo >= colum)
		{
			return num;
		}

        if (_cubeData[xCo, yCo] == null)
        {
			return num;
		}

		GameCube cubeScript1 = (_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);


		if(cubeScript1.IsPowerCube())
		{
			return num;
		
		}

		if(cubeScript1.IsMusked())
		{
			return num;
		
		}

		if (_data[xCo, yCo] != type)
        {
			return num;
		}

		if (cubeScript1.Focus)
        {
			return num;
		}

		num++;

		cubeScript1.Focus = true;

		num += CheckCanEliminate(xCo - 1, yCo, type); 
		num += CheckCanEliminate(xCo + 1, yCo, type);
		num += CheckCanEliminate(xCo, yCo - 1, type);
		num += CheckCanEliminate(xCo, yCo + 1, type); 
		
		return num;
	}

	/// <summary>
	/// Same flood fill as CheckCanEliminate, but it covers every board row, does not skip masked
	/// cubes, and calls ShowHint on each cube it counts.
	/// </summary>
	private int CheckHintCanEliminate(int xCo, int yCo, int type)
	{
		int num = 0;

		if(xCo < 0 || xCo >= row)
		{
			return num;
		}

		if(yCo < 0 || yCo >= colum)
		{
			return num;
		}

		if (_cubeData[xCo, yCo] == null)
		{
			return num;
		}

		GameCube cubeScript1 = (_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);

		if(cubeScript1.IsPowerCube())
		{
			return num;

		}

		if (_data[xCo, yCo] != type)
		{
			return num;
		}

		if (cubeScript1.Focus)
		{
			return num;
		}

		num++;

		cubeScript1.Focus = true;

		cubeScript1.ShowHint();

		num += CheckHintCanEliminate(xCo - 1, yCo, type); 
		num += CheckHintCanEliminate(xCo + 1, yCo, type);
		num += CheckHintCanEliminate(xCo, yCo - 1, type);
		num += CheckHintCanEliminate(xCo, yCo + 1, type); 

		return num;
	}

	/// <summary>
	/// Type test over the whole board that treats masked cubes as never matching.
	/// </summary>
	private bool CubeOfType(int xCo, int yCo, int type)
	{
		if(xCo < 0 || xCo >= row)
		{
			return false;
		}

		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}

		if(_cubeData[xCo, yCo] == null)
		{
			return false;
		}

		if((_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube).IsMusked())
		{
			return false;
		}

		return _data[xCo, yCo] == type;
	}

    /// <summary>
    /// Stricter variant limited to the view window that also rejects power cubes.
    /// </summary>
    private bool CubeOfType1(int xCo, int yCo, int type)
    {
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
        {
            return false;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }

        if (_cubeData[xCo, yCo] == null)
        {
            return false;
        }

        GameCube cubeScript1 = (_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);


        if (cubeScript1.IsMusked())
        {
            return false;
        }


        if (cubeScript1.IsPowerCube())
        {
            return false;

        }

        return _data[xCo, yCo] == type;
    }

	/// <summary>
	/// Every path returns false. Clearing all the guards only records the pressed coordinates.
	/// Before initialisation finishes, clicks pass only while the training banner is shown.
	/// </summary>
	public bool NotifyClickCube(int xCo, int yCo,GameObject cube)
	{
		if (_switching)
		{
			return false;
		}

		if (!(gameInitFinished) && !MessageWindow.GetInstance().IsShowTrainingBanner())
		{
			return false;
		}

        if (StageManager.GetInstance().StageMoves <= 0)
        {
			return false;
        }

        if (_pendingGameLose || _pendingGameVictory)
        {
			return false;
		}

		if(victoryAnimingFlag || _gamePendingV)
		{
			return false;
		}

		if (!_gamePlaying)
        {
			return false;
		}

		if (ISDestroying(xCo, yCo))
        {
			return false;
		}

		_pressedCubeX = xCo;
		_pressedCubeY = yCo;
		
		return false;
	}

	/// <summary>
	/// Clears Focus over the whole board, undoing marks left by CheckCanEliminate or
	/// CheckHintCanEliminate.
	/// </summary>
	public void ClearSelection()
    {
        for (int r = 0; r < row; r++)
        {
            for (int c = 0; c < colum; c++)
            {
                if (_cubeData[r, c] != null)
                {
					(_cubeData[r, c].GetComponent(typeof(GameCube)) as GameCube).Focus = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Sends the two cubes of the last swap back to their own cells and reports a wrong move to the
	/// combo manager. The switching flags are set before the null checks, so they change even when
	/// one cell is empty and nothing moves.
	/// </summary>
	private void ReSwitch()
    {
		_switching = true;
		_switchingPass = true;
		_switchingCount = 0;

		if(_cubeData[_switchingCube1X, _switchingCube1Y] == null)
		{
			return;
		}

		if(_cubeData[_switchingCube2X, _switchingCube2Y] == null)
		{
			return;
		}
		GameCube cube1S = (_cubeData[_switchingCube1X, _switchingCube1Y].GetComponent(typeof(GameCube)) as GameCube);
		cube1S.SetGameCoordinate(_switchingCube2X, _switchingCube2Y);
		cube1S.StartMoveSwitch();
		_data[_switchingCube1X, _switchingCube1Y] = -2;

		GameCube cube2S = (_cubeData[_switchingCube2X, _switchingCube2Y].GetComponent(typeof(GameCube)) as GameCube);
		cube2S.SetGameCoordinate(_switchingCube1X, _switchingCube1Y);
		cube2S.StartMoveSwitch();
		_data[_switchingCube2X, _switchingCube2Y] = -2;

		ComboManager.GetInstance().Wrong();
	}

	/// <summary>
	/// Starts a swap between the pressed cell and the target cell and records both positions so
	/// that ReSwitch can undo it. Each cube is handed the other's coordinates, and both old _data
	/// entries are overwritten with -2. If either cell is empty, nothing changes.
	/// </summary>
	private void Switch(int xCo, int yCo)
	{
		if(_cubeData[_pressedCubeX,_pressedCubeY] == null || _cubeData[xCo, yCo] == null)
		{
			Debug.Log("Switch   one null");
			return;
		}

		matchCombo = 0;

		_switching = true;
		_switchingPass = false;
		_switchingCube1X = _pressedCubeX;
		_switchingCube1Y = _pressedCubeY;
		_switchingCube2X = xCo;
		_switchingCube2Y = yCo;
		_switchingCount = 0;
		GameCube cube1S = (_cubeData[_pressedCubeX, _pressedCubeY].GetComponent(typeof(GameCube)) as GameCube);
		cube1S.SetGameCoordinate(xCo, yCo);
		cube1S.StartMoveSwitch();
		_data[_pressedCubeX, _pressedCubeY] = -2;

		GameCube cube2S = (_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);
		cube2S.SetGameCoordinate(_pressedCubeX, _pressedCubeY);
		cube2S.StartMoveSwitch();
		_data[xCo,yCo] = -2;

	}
		

	/// <summary>
	/// Rejects cells outside the board or the view window. An empty cell on a blank background
	/// becomes gold instead. Non-power cubes are scored at 100 + 10 * scoreFactor, so a scoreFactor
	/// of 3 gives 130.
	/// </summary>
	private void DestroyCubeEx(int xCo, int yCo,GameCube lastEggScript,int delayFrames = 0)
    {
        if (xCo < 0 || xCo >= row)
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

		if(xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
        {
			return;
		}

		if (_cubeData[xCo, yCo] == null)
		{
			if(StageManager.GetInstance().BackgroundBlockBlank(xCo, yCo))
			{
				StageManager.GetInstance().SetBackgroundGold(xCo,yCo);
			}
			return;
		}
		GameCube cubeS = (_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);

		if(!cubeS.IsPowerCube())
		{
			cubeS.FruitScore = 100 + 10*scoreFactor;
		}

		cubeS.LastEggScript = lastEggScript;

		cubeS.DestroyMe(delayFrames,true);
	}

	/// <summary>
	/// Destroys one cube of a row or column match and records which direction matched it. When a
	/// cube already matched in the other direction is hit again, the cross effect plays once. For
	/// example, a row match sets MatchRowFlag, a later column match sees it, plays the effect and
	/// sets MatchColumFlag, and a third hit finds both flags set and plays nothing.
	/// </summary>
	private int DestroyCubeByMatch(int xCo, int yCo, int delayFrames,GameCube lastScript,bool rowMatch,bool crossed = false)
    {
		int bombCount = 0;
		GameCube cubeS;
        if (xCo < 0 || xCo >= row)
        {
            return 0;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return 0;
        }

		if(xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
        {
			return 0;
		}

		//横列检查
		int num = 1;
		// Each scan stops at the first cell of a different type by pushing i past its loop bound.
		for(int i=xCo-1;i>=_currentWindowStartRow;i--)
		{
			if(IsCubeOfType(i,yCo,_data[xCo,yCo]))
			{
				num++;
			}
			else
			{
				i = -1;
			}
		}

		for(int i=xCo+1;i<_currentWindowStartRow + 9;i++)
		{
			if(IsCubeOfType(i,yCo, _data[xCo,yCo]))
			{
				num++;
			}
			else
			{
				i = 100;
			}
		}

		//横列结束

		//竖列开始

		num = 1;
		for(int i=yCo-1;i>=0;i--)
		{
			if(IsCubeOfType(xCo,i, _data[xCo,yCo]))
			{
				num++;
			}
			else
			{
				i = -1;
			}
		}

		for (int i=yCo+1;i<colum;i++)
		{
			if(IsCubeOfType(xCo,i, _data[xCo,yCo]))
			{
				num++;
			}
			else
			{
				i = 100;
			}
		}
		//竖列结束

		if (_cubeData[xCo, yCo] == null)
        {
			if(StageManager.GetInstance().BackgroundBlockBlank(xCo, yCo))
            {
				StageManager.GetInstance().SetBackgroundGold(xCo,yCo);
			}
			return bombCount;
		}
        else
        {
			cubeS = (_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);

			if(!cubeS.IsPowerCube())
			{
				cubeS.FruitScore = 100 + 10 * scoreFactor;
			}

			cubeS.LastEggScript = lastScript;

			// rowMatch true with MatchColumFlag already set means this cube sits where a row match
			// and a column match cross.
			if((rowMatch && cubeS.MatchColumFlag) || (!rowMatch && cubeS.MatchRowFlag))
			{
				if(!crossed)
				{
					//显示横竖十字消除特效
					if(!cubeS.MatchRowFlag || !cubeS.MatchColumFlag)
					{
						InvokeFishPowerCrossAt(cubeS.GetCOX(), cubeS.GetCOY(), 0, 0, 0, 0, 0, 0, 0, 0);
					}
				}

			}

			// When crossed is true, the flags are left alone, so the call cannot set up another
			// cross effect.
			if(!crossed)
			{
				if(rowMatch)
				{
					cubeS.MatchRowFlag = true;
				}
				else
				{
					cubeS.MatchColumFlag = true;
				}
			}


			cubeS.DestroyMeNormal(delayFrames);
		}

		return bombCount;
	}

	/// <summary>
	/// Same as DestroyCubeEx, except that no last-egg reference is passed on.
	/// </summary>
	private void DestroyCube(int xCo, int yCo,int delayFrames = 0)
	{
        if (xCo < 0 || xCo >= row)
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

		if(xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
        {
			return;
		}

		if (_cubeData[xCo, yCo] == null)
		{
			if(StageManager.GetInstance().BackgroundBlockBlank(xCo, yCo))
			{
				StageManager.GetInstance().SetBackgroundGold(xCo,yCo);
			}
			return;
		}

		GameCube cubeS = (_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);

		if(!cubeS.IsPowerCube())
		{
			cubeS.FruitScore = 100 + 10*scoreFactor;
		}
		cubeS.DestroyMe(delayFrames,true);
	}

	/// <summary>
	/// Reads the cached cubesScriptReflection and cubesTypeReflection arrays rather than the
	/// GameObjects. Moving cubes, super bombs, masked cubes and non-positive types never match. A
	/// bomb counts as a match when it belongs to the requested cube type.
	/// </summary>
	private bool IsCubeOfTypeExDestroying(int xCo, int yCo, int type)
	{
		if(xCo < 0 || xCo >= row)
		{
			return false;
		}

		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}

		if(cubesScriptReflection[xCo, yCo] == null)
		{
			return false;
		}

        if (cubesTypeReflection[xCo, yCo] <= 0)
        {
            return false;
        }

		if(cubesScriptReflection[xCo, yCo].IsMoving())
		{
			return false;
		}


		if(cubesScriptReflection[xCo, yCo].IsPowerSuperBomb())
		{
			return false;
		}


		if(cubesScriptReflection[xCo, yCo].IsMusked())
		{
			return false;
		}
			

		return _data[xCo, yCo] == type || cubesScriptReflection[xCo, yCo].IsBombOfCubeType(type);
	}

	/// <summary>
	/// Same test as IsCubeOfTypeExDestroying, except that an egg cube that is already being
	/// destroyed no longer matches.
	/// </summary>
	private bool IsCubeOfType(int xCo, int yCo, int type)
	{
		if(xCo < 0 || xCo >= row)
		{
			return false;
		}

		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}

		if(cubesScriptReflection[xCo, yCo] == null)
		{
			return false;
		}

		if(cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;
		}

		if(cubesScriptReflection[xCo, yCo].IsMoving())
		{
			return false;
		}


		if(cubesScriptReflection[xCo, yCo].IsPowerSuperBomb())
		{
			return false;
		}


		if(cubesScriptReflection[xCo, yCo].IsEggCube() && cubesScriptReflection[xCo, yCo].IsDestroying())
		{
			return false;
		}

		if(cubesScriptReflection[xCo, yCo].IsMusked())
		{
			return false;
		}
			
			

		return _data[xCo, yCo] == type || cubesScriptReflection[xCo, yCo].IsBombOfCubeType(type);
	}

	private bool IsTrappedCube(int xCo, int yCo)
	{
		if(xCo < 0 || xCo >= row)
		{
			return false;
		}

		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}

		if(_cubeData[xCo, yCo] == null)
		{
			return false;
		}

        if ((_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube).Trapped)
        {
			return true;
        }
        return false;
    }
		
	/// <summary>
	/// Hides the two background panels, both only when _background1Panel exists. It then destroys
	/// every child of _backgroundPanel except the four named hint and label objects. The child
	/// count is read once, and Unity's Destroy takes effect only at the end of the frame, so
	/// GetChild indices stay valid during the loop.
	/// </summary>
	private void DestroyGameBackground()
    {

        if (_background1Panel != null)
        {
			_background1Panel.gameObject.SetActive(false);
			_backgroundTilePanel.gameObject.SetActive(false);
		}


        int count = _backgroundPanel.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            if (!_backgroundPanel.transform.GetChild(i).name.Equals("NOTHint") &&
                !_backgroundPanel.transform.GetChild(i).name.Equals("NOTHintDrag") &&
                !_backgroundPanel.transform.GetChild(i).name.Equals("NOTLabel") &&
                !_backgroundPanel.transform.GetChild(i).name.Equals("NOTLabelBg"))
            {
                Destroy(_backgroundPanel.transform.GetChild(i).gameObject);
            }

        }

        DestroyGameTileBackground();
	}

	/// <summary>
	/// Returns "F" for an empty cell, otherwise the cube's type as text.
	/// </summary>
	private string GetCubeTypeStringEx(int xCo, int yCo)
	{

        if (_cubeData[xCo, yCo] == null)
        {
            return "F";
        }

		GameCube cube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		return cube.GetCubeType() + "";
	}
	

	
	/// <summary>
	/// Joins the three views of a cell's type with colons; _data 2, cube type 2 and reflection 2
	/// would give "2:2:2".
	/// </summary>
	public string GetCubeType(int x, int y)
	{
		return _data[x, y] + ":" +GetCubeTypeStringEx(x, y) + ":" + cubesTypeReflection[x,y]; 
	}

	public bool HasCubeObject(int x,int y)
	{
		return cubesScriptReflection[x,y] != null;
	}


    /// <summary>
    /// Clears the tip flag and tip target of every cube in the view window.
    /// </summary>
    public void ResetAllCubesPowerTipsFlag()
    {
        for (int r = _currentWindowStartRow + 9 - 1; r >= _currentWindowStartRow; r--)
        {
            for (int c = 0; c < colum; c++)
            {
                if (_cubeData[r, c] != null)
                {
                    GameCube cubeScript = (_cubeData[r, c].GetComponent(typeof(GameCube)) as GameCube);
                    cubeScript.PowerTipsFlag = false;
                    cubeScript.PowerTipsTargetCube = null;
                }
            }
        }
    }

    public void HideAllCubesPowerTips()
    {
        for (int r = _currentWindowStartRow + 9 - 1; r >= _currentWindowStartRow; r--)
        {
            for (int c = 0; c < colum; c++)
            {
                if (_cubeData[r, c] != null)
                {
                    GameCube cubeScript = (_cubeData[r, c].GetComponent(typeof(GameCube)) as GameCube);
                    cubeScript.HidePowerTips();
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the power tips of every cube whose type is 6 or below in the view window. A cube
    /// that already has a target shows that target's tip type, or hides its tip when the type is 0
    /// or below. Otherwise CheckPowerTips sizes its group, and the same thresholds as DoElimination
    /// choose the tip.
    /// </summary>
    public void UpdateAllCubesPowerTips()
    {

        ResetAllCubesPowerTipsFlag();

        GameCube cubeScript;
        for (int r = _currentWindowStartRow + 9 - 1; r >= _currentWindowStartRow; r--)
        {
            for (int c = 0; c < colum; c++)
            {
                if (_cubeData[r, c] != null)
                {
                    cubeScript = (_cubeData[r, c].GetComponent(typeof(GameCube)) as GameCube);
                    if (cubeScript.GetCubeType() <= 6)
                    {

                        // The reset above cleared every target in this range, so any target found
                        // here was assigned earlier in this same pass.
                        if (cubeScript.PowerTipsTargetCube != null)
                        {
                            cubeScript.PowerTipsFlag = true;
                            if(cubeScript.PowerTipsTargetCube.PowerTipsType > 0)
                            {
                                cubeScript.ShowPowerTips(cubeScript.PowerTipsTargetCube.PowerTipsType);
                            }
                            else
                            {
                                cubeScript.HidePowerTips();
                            }
                        }
                        else
                        {
                            int num = CheckPowerTips(r, c, _data[r, c], cubeScript);

                            cubeScript.PowerTipsTargetBlockNum = num;

                            if (num >= 11 && UserManager.GetInstance().Stage >= 5)
                            {
                                cubeScript.PowerTipsFlag = true;
                                cubeScript.ShowPowerTips(6);
                            }
                            else if (num >= 9 && UserManager.GetInstance().Stage >= 4)
                            {
                                cubeScript.PowerTipsFlag = true;
                                cubeScript.ShowPowerTips(5);
                            }
                            else if (num >= 7 && UserManager.GetInstance().Stage >= 3)
                            {
                                cubeScript.PowerTipsFlag = true;
                                cubeScript.ShowPowerTips(1);
                            }
                            else if (num >= 5 && UserManager.GetInstance().Stage >= 2)
                            {
                                // Random.Range with integer bounds excludes the upper bound, so
                                // this returns 1 or 2, giving even odds between tip 3 and tip 2.
                                if (UnityEngine.Random.Range(1, 3) == 1)
                                {
                                    cubeScript.PowerTipsFlag = true;
                                    cubeScript.ShowPowerTips(3);
                                }
                                else
                                {
                                    cubeScript.PowerTipsFlag = true;
                                    cubeScript.ShowPowerTips(2);
                                }
                            }
                            else
                            {
                                // A small group still gets PowerTipsFlag set, but its tip stays
                                // hidden.
                                cubeScript.PowerTipsFlag = true;
                                cubeScript.HidePowerTips();
                            }
                        }
                    }
                }
            }
        }
    }






}
