/*
 * Runs the special-cube effects and the row/column "shadow" preview for the board state held in
 * GameEngine. It also keeps trapped-fruit credits for rescue stages, shows the dragged-fruit
 * counter for colour-sequence stages, and handles the Escape key. InvokePowerGemEx fires bombs,
 * rockets and super bombs against _cubeData and allCubes. ShowShadowAt marks rows and columns in
 * shadowRowFlag and shadowColumFlag, spreading the marking through unselected power cubes, then
 * refreshes the trapped-fruit credits. PowerShadowAt later reads those same flags and fires a row
 * or column power on each marked line, so it depends on ShowShadowAt having run first.
 */
using Effect.Spine;
using System;
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Applies the effect of a special cube sitting at (xCo, yCo), chosen by type against
    /// SpecialCubeType values; a type that matches no case does nothing. tScript is the triggering
    /// cube, and its FruitScore is set for the bomb and super-bomb cases. cubeType is used only by
    /// SUPERPOWER, where it is compared with the chosen target type to decide whether the bomb's
    /// own cell is destroyed.
    /// </summary>
    public void InvokePowerGemEx(int xCo, int yCo, int type, GameCube tScript, int cubeType = -1)
    {
        switch (type)
        {
            // Clears the 3x3 block centred on the bomb.
            case (int)SpecialCubeType.BOMB_ONCE:
                tScript.FruitScore = 800;
                MusicManager.GetInstance().PlaySE(42, 100, 4);
                // Both loops run from +1 down to -1. For a bomb at (4,6) this visits rows 5, 4, 3
                // against columns 7, 6, 5, nine calls in all. Edge cells are passed to
                // DestroyCubeByPower as they are, even when they fall outside the board.
                for (int x = xCo + 1; x >= xCo - 1; x--)
                {
                    for (int y = yCo + 1; y >= yCo - 1; y--)
                    {
                        DestroyCubeByPower(x, y);
                    }
                }
                MessageWindow.GetInstance().CloseTrainingBanner();
                // Starts the coroutine by its string name with a 0.3 second argument. Renaming
                // PowerLast breaks this call without a compile error.
                StartCoroutine("PowerLast", 0.3f);
                break;
            case (int)SpecialCubeType.ROCKET_ROW:
                MusicManager.GetInstance().PlaySE(43, 100, 4);
                InvokeRowPowerAt(xCo, yCo);
                break;
            case (int)SpecialCubeType.ROCKET_COL: //竖条
                MusicManager.GetInstance().PlaySE(43, 100, 4);
                InvokeColumPowerAt(xCo, yCo);
                break;
            // A cross rocket has no effect in this method.
            case (int)SpecialCubeType.ROCKET_CROSS:
                break;
            case (int)SpecialCubeType.SUPERPOWER: //相同炸弹
                MusicManager.GetInstance().PlaySE(44, 100, 4);
                {
                    // With int arguments Random.Range excludes its upper bound, so this draws from
                    // 1 to _cubeTypeCount. Both branches below then assign targetCType from a
                    // cube.
                    int targetCType = UnityEngine.Random.Range(1, _cubeTypeCount + 1);
                    tScript.FruitScore = 1500;
                    // When a target cube has already been chosen, its type wins. Otherwise the
                    // bomb clears its own type, and that type is stored in
                    // _superBombTargetCubeType.
                    if (_superBombTargetCube != null)
                    {
                        targetCType = (_superBombTargetCube.GetComponent(typeof(GameCube)) as GameCube).GetCubeType();
                    }
                    else
                    {
                        targetCType = tScript.GetCubeType();
                        _superBombTargetCubeType = targetCType;
                    }
                    foreach (GameObject o in allCubes)
                    {
                        GameCube tCube = o.GetComponent(typeof(GameCube)) as GameCube;
                        if (tCube != null)
                        {
                            int cox = tCube.GetCOX();
                            int coy = tCube.GetCOY();
                            // Only cubes of the target type that are not super bombs themselves,
                            // and whose row lies in the nine-row window, receive a flying piece.
                            // With _currentWindowStartRow = 4, that means rows 4 through 12.
                            if (IsTheSameType(tCube.GetCubeType(), targetCType)
                                && tCube.IsPowerSuperBomb() == false
                                && cox >= _currentWindowStartRow
                                && cox < _currentWindowStartRow + 9)
                            {
                                SuperPowerPieceFlyFromTo1(xCo, yCo, cox, coy, tCube);
                            }
                        }
                    }
                    // The chosen target cube gets its own piece in addition to the matching cubes
                    // reached by the loop above.
                    if (_superBombTargetCube != null)
                    {
                        SuperPowerPieceFlyFromToCube1(xCo, yCo, _superBombTargetCube);
                    }
                    // With cubeType left at its default of -1, the types differ unless the target
                    // type is itself -1, so the cube now in the bomb's cell is destroyed. tScript
                    // is re-pointed at that cell's cube before DestroyMeByPower is called.
                    if (targetCType != cubeType)
                    {
                        if (_cubeData[xCo, yCo] != null)
                        {
                            tScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
                            tScript.DestroyMeByPower(false);
                        }
                    }
                    // Raises the super-power flag and restarts its frame counter at zero.
                    _superPowerFlag = true;
                    _superPowerFrameIndex = 0;
                    MessageWindow.GetInstance().CloseTrainingBanner();
                }
                // Clears the pending target power type once the super bomb has fired.
                _superBombTargetPowerType = -1;
                break;
            case (int)SpecialCubeType.BOMB_FIVE:
                tScript.FruitScore = 800;
                MusicManager.GetInstance().PlaySE(42, 100, 4);
                // Same pattern as BOMB_ONCE with radius 2: a 5x5 block of 25 cells, from (xCo+2,
                // yCo+2) down to (xCo-2, yCo-2).
                for (int x = xCo + 2; x >= xCo - 2; x--)
                {
                    for (int y = yCo + 2; y >= yCo - 2; y--)
                    {
                        DestroyCubeByPower(x, y);
                    }
                }
                MessageWindow.GetInstance().CloseTrainingBanner();
                // The larger blast passes 0.5 seconds instead of 0.3.
                StartCoroutine("PowerLast", 0.5f);
                break;
            case (int)SpecialCubeType.DESTROY_ALL: //超级炸弹
                {
                    MusicManager.GetInstance().PlaySE(44, 100, 4);
                    foreach (GameObject o in allCubes)
                    {
                        GameCube tCube = o.GetComponent(typeof(GameCube)) as GameCube;
                        if (tCube != null)
                        {
                            int cox = tCube.GetCOX();
                            int coy = tCube.GetCOY();
                            // Unlike SUPERPOWER, there is no type test and no row-window test
                            // here. Every cube in allCubes whose IsNonBoosterCanDestroy() is false
                            // receives a flying piece, and no FruitScore is set.
                            if (tCube.IsNonBoosterCanDestroy() == false)
                            {
                                SuperPowerPieceFlyFromTo1(xCo, yCo, cox, coy, tCube);
                            }
                        }
                    }
                    if (_superBombTargetCube != null)
                    {
                        SuperPowerPieceFlyFromToCube1(xCo, yCo, _superBombTargetCube);
                    }
                    _superPowerFlag = true;
                    _superPowerFrameIndex = 0;
                    MessageWindow.GetInstance().CloseTrainingBanner();
                }
                _superBombTargetPowerType = -1;
                break;
        }
    }

    public int TotalJewels
    {
        get
        {
            return totalJewels;
        }
    }

    public int ScoreFactor
    {
        get
        {
            return scoreFactor;
        }
    }

    public void InvokeSkillMagic(int xCo, int yCo, int type)
    {
    }

    /// <summary>
    /// Marks the game as playing and schedules a check for available swaps, restarting the frame
    /// counter that goes with that check.
    /// </summary>
    public void NotifyGamePlayOn()
    {
        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
        _gamePlaying = true;
    }

    /// <summary>
    /// Adds playing time by moving _gameStartTime later, capped at the whole seconds already
    /// elapsed so the start never lands in the future. A negative second is not clamped and moves
    /// the start earlier instead.
    /// </summary>
    public void AddTime(float second)
    {
        // The elapsed time is truncated to whole seconds. If the game started 10.7 s ago,
        // timepassed is 10, so AddTime(15) shifts the start by only 10 s, leaving about 0.7 s
        // elapsed.
        int timepassed = (int)(DateTime.Now.Subtract(_gameStartTime).TotalMilliseconds / 1000);
        if (second > timepassed)
            second = timepassed;

        _gameStartTime = _gameStartTime.AddSeconds(second);
    }

    //检查是否可以移动
    private bool CheckCanMove(int xCo, int yCo)
    {
        // Re-pressing the cube already held is not a move.
        if (_pressedCubeX == xCo && _pressedCubeY == yCo) return false;

        // A move needs a pressed cube (both coordinates non-negative) and a target exactly one
        // step away horizontally or vertically. With the pressed cube at (3,4), the cell (3,5)
        // passes, while (4,5) has distance 2 and fails.
        if (_pressedCubeX >= 0 && _pressedCubeY >= 0 && Mathf.Abs(xCo - _pressedCubeX) + Mathf.Abs(yCo - _pressedCubeY) == 1)
            return true;

        return false;
    }

    /// <summary>
    /// Fires every marked line. Each marked row x gets InvokeRowPowerAt(x, yCo) and each marked
    /// column y gets InvokeColumPowerAt(xCo, y), so the caller's other coordinate is passed along
    /// to every line. The flags must have been set by ShowShadowAt beforehand.
    /// </summary>
    public void PowerShadowAt(int xCo, int yCo)
    {
        for (int x = 0; x < row; x++)
        {
            if (IsRowPower(x))
            {
                InvokeRowPowerAt(x, yCo);
            }
        }
        for (int y = 0; y < colum; y++)
        {
            if (IsColumPower(y))
            {
                InvokeColumPowerAt(xCo, y);
            }
        }
        SetAllCubePowerUnShadow();
    }
    
    /// <summary>
    /// Returns false for an out-of-range index instead of reading outside shadowRowFlag.
    /// IsColumPower does the same for shadowColumFlag.
    /// </summary>
    private bool IsRowPower(int r)
    {
        if (r < 0
            || r >= row)
            return false;
        return shadowRowFlag[r];
    }

    private bool IsColumPower(int c)
    {
        if (c < 0
            || c >= colum)
            return false;
        return shadowColumFlag[c];
    }

    /// <summary>
    /// Only checks that the row index lies on the board; every in-range row returns true whatever
    /// it holds. ShowShadowAt relies on this to choose which side an extra line goes on.
    /// </summary>
    private bool HaveFruitInRow(int r)
    {
        if (r < 0
           || r >= row)
            return false;
        return true;
    }

    private bool HaveFruitInColum(int c)
    {
        if (c < 0
           || c >= colum)
            return false;
        return true;
    }

    /// <summary>
    /// Returns false for every input, in range or not.
    /// </summary>
    private bool IsBackgroundShadow(int xCo, int yCo)
    {
        if (xCo < 0
           || xCo >= row)
            return false;
        return false;
    }

    /// <summary>
    /// Credit for a selected trapped fruit: the selected jewel count, plus 5 for each shadow power,
    /// plus 1. For example, 4 jewels and 2 shadow powers give 4 + 10 + 1 = 15. With no jewels
    /// selected the result is 0, whatever the shadow count.
    /// </summary>
    private int GetSelectedCredits()
    {
        if (_selectedJewels > 0)
        {
            return _selectedJewels + shadowPowerSelectedNum * 5 + 1;
        }
        return 0;
    }

    /// <summary>
    /// Picks a trapped fruit of type cType that was flagged as selected by StoreTrappedTargets or
    /// StoreTrappedTargetsEx, or returns null when none qualifies.
    /// </summary>
    public GameObject GetRandomTrappedTarget(int cType)
    {
        if (_trapped1FruitSelected && _trapped2FruitSelected)
        {
            if (_trappedFruit1Type == cType && _trappedFruit2Type == cType)
            {
                // Range(1, 31) yields 1 to 30, which holds 15 odd and 15 even values, so each
                // trapped fruit is picked with even odds.
                if (UnityEngine.Random.Range(1, 31) % 2 == 1)
                {
                    return _trappedFruit1;
                }
                else
                {
                    return _trappedFruit2;
                }
            }
            else if (_trappedFruit1Type == cType)
            {
                return _trappedFruit1;
            }
            else if (_trappedFruit2Type == cType)
            {
                return _trappedFruit2;
            }
            else
            {
                return null;
            }
        }
        else if (_trapped1FruitSelected)
        {
            if (_trappedFruit1Type == cType)
            {
                return _trappedFruit1;
            }
            else
            {
                return null;
            }
        }
        else if (_trapped2FruitSelected)
        {
            if (_trappedFruit2Type == cType)
            {
                return _trappedFruit2;
            }
            else
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Clears both selection flags. StoreTrappedTargetsEx only ever sets flags to true, so this has
    /// to run before a round of those calls.
    /// </summary>
    private void ResetStoreTrappedTargetsEx()
    {
        _trapped1FruitSelected = false;
        _trapped2FruitSelected = false;
    }

    /// <summary>
    /// Flags a trapped fruit as selected if it occupies (xCo, yCo). Off-board and empty cells are
    /// ignored.
    /// </summary>
    private void StoreTrappedTargetsEx(int xCo, int yCo)
    {
        if (xCo < 0
            || xCo >= row)
            return;
        if (yCo < 0
           || yCo >= colum)
            return;
        if (_cubeData[xCo, yCo] == null)
            return;
        // The two tests are independent, so if both trapped-fruit fields refer to the same object,
        // one cell sets both flags.
        if (_cubeData[xCo, yCo].Equals(_trappedFruit1))
        {
            _trapped1FruitSelected = true;
        }
        if (_cubeData[xCo, yCo].Equals(_trappedFruit2))
        {
            _trapped2FruitSelected = true;
        }
    }

    /// <summary>
    /// Rebuilds both selection flags from each trapped fruit's own Selected state, and sets the
    /// flag false when that fruit is null. A non-null trapped fruit must carry a GameCube
    /// component, because the cast result is dereferenced without a null check.
    /// </summary>
    private void StoreTrappedTargets()
    {
        if (_trappedFruit1 != null)
        {
            if ((_trappedFruit1.GetComponent(typeof(GameCube)) as GameCube).Selected)
            {
                _trapped1FruitSelected = true;
            }
            else
            {
                _trapped1FruitSelected = false;
            }
        }
        else
        {
            _trapped1FruitSelected = false;
        }
        if (_trappedFruit2 != null)
        {
            if ((_trappedFruit2.GetComponent(typeof(GameCube)) as GameCube).Selected)
            {
                _trapped2FruitSelected = true;
            }
            else
            {
                _trapped2FruitSelected = false;
            }
        }
        else
        {
            _trapped2FruitSelected = false;
        }
    }

    /// <summary>
    /// True while either trapped fruit is still moving. A null fruit counts as not moving.
    /// </summary>
    public bool IsTrappedFruitsMoving()
    {
        if (_trappedFruit1 != null && (_trappedFruit1.GetComponent(typeof(GameCube)) as GameCube).IsMoving())
        {
            return true;
        }
        if (_trappedFruit2 != null && (_trappedFruit2.GetComponent(typeof(GameCube)) as GameCube).IsMoving())
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Does nothing outside the four rescue variants. Otherwise each existing trapped fruit
    /// refreshes its own credit.
    /// </summary>
    private void UpdateCubeCredits()
    {
        if (StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_RESCUE
            && StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_RESCUE_FROM_MUD
            && !StageManager.GetInstance().IsGatherRescue()
            && !StageManager.GetInstance().IsGatherRescueInMud())
        {
            return;
        }
        if(_trappedFruit1 != null)
        {
            (_trappedFruit1.GetComponent(typeof(GameCube)) as GameCube).UpdateTrappedCredit();
        }
        if (_trappedFruit2 != null)
        {
            (_trappedFruit2.GetComponent(typeof(GameCube)) as GameCube).UpdateTrappedCredit();
        }
    }

    /// <summary>
    /// Assigns each trapped fruit a credit, only in the rescue variants. A selected fruit gets
    /// GetSelectedCredits(), a shaded one gets 5 per shadow power, and any other gets 0. Because
    /// IsBackgroundShadow always returns false, an unselected fruit ends up with 0.
    /// </summary>
    private void SetCubeCredits()
    {
        if (StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_RESCUE
            && StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_RESCUE_FROM_MUD
            && !StageManager.GetInstance().IsGatherRescue()
            && !StageManager.GetInstance().IsGatherRescueInMud())
        {
            return;
        }

        GameCube tCube;
        if (_trappedFruit1 != null)
        {
            tCube = _trappedFruit1.GetComponent(typeof(GameCube)) as GameCube;
            if (tCube.Selected)
            {
                tCube.TrappedCredit = GetSelectedCredits();
            }
            else if (IsBackgroundShadow(tCube.GetCOX(), tCube.GetCOY()))
            {
                tCube.TrappedCredit = shadowPowerSelectedNum * 5;
            }
            else
            {
                tCube.TrappedCredit = 0;
            }
            Debug.Log("SetCubeCredits  enter 1 " 
                + " TrappedCredit = " + tCube.TrappedCredit);
        }
        if (_trappedFruit2 != null)
        {
            tCube = _trappedFruit2.GetComponent(typeof(GameCube)) as GameCube;
            if (tCube.Selected)
            {
                tCube.TrappedCredit = GetSelectedCredits();
            }
            else if (IsBackgroundShadow(tCube.GetCOX(), tCube.GetCOY()))
            {
                tCube.TrappedCredit = shadowPowerSelectedNum * 5;
            }
            else
            {
                tCube.TrappedCredit = 0;
            }
            Debug.Log("SetCubeCredits  enter 2 " 
                + " TrappedCredit = " + tCube.TrappedCredit);
        }
  
    }

    /// <summary>
    /// Recomputes the shadow preview around a cell, then refreshes the trapped-fruit credits.
    /// shadowPowerSelectedNum sets how many lines are shaded. Values of 0 or less, or above 16,
    /// shade nothing.
    /// </summary>
    public void ShowShadowAt(int xCo = -1, int yCo = -1)
    {
        // An argument of -1, the default, falls back to the last drag position on that axis.
        if (xCo < 0)
            xCo = _lastDragX;
        if (yCo < 0)
            yCo = _lastDragY;
        // Runs before any marking so the new preview is built from a cleared state.
        SetAllCubePowerUnShadow();

        // A single power shades only one line. shadowDirect == 1 chooses the row, and any other
        // value chooses the column.
        if (shadowPowerSelectedNum == 1)
        {
            if (shadowDirect == 1)
            {
                SetCubePowerShadowByRow(xCo);
            }
            else
            {
                SetCubePowerShadowByColum(yCo);
            }
        }
        else if (shadowPowerSelectedNum > 1)
        {
            switch (shadowPowerSelectedNum)
            {
                case 2:
                    {
                        SetCubePowerShadowByRow(xCo);
                        SetCubePowerShadowByColum(yCo);
                    }
                    break;
                // Row plus column, plus one extra line whose axis comes from lastShadowDirect: a
                // row when it is 1, a column otherwise.
                case 3:
                    {
                        SetCubePowerShadowByRow(xCo);
                        SetCubePowerShadowByColum(yCo);
                        if (lastShadowDirect == 1)
                        {
                            // Because HaveFruitInRow only checks bounds, the extra row is xCo+1
                            // unless that is off the board, in which case it is xCo-1. Extra
                            // columns prefer yCo-1 and fall back to yCo+1.
                            if (HaveFruitInRow(xCo + 1))
                            {
                                SetCubePowerShadowByRow(xCo + 1);
                            }
                            else
                            {
                                SetCubePowerShadowByRow(xCo - 1);
                            }
                        }
                        else
                        {
                            if (HaveFruitInColum(yCo - 1))
                            {
                                SetCubePowerShadowByColum(yCo - 1);
                            }
                            else
                            {
                                SetCubePowerShadowByColum(yCo + 1);
                            }
                        }
                    }
                    break;
                // An extra row and an extra column are always added, each placed with the same
                // neighbour rule.
                case 4:
                    {
                        SetCubePowerShadowByRow(xCo);
                        SetCubePowerShadowByColum(yCo);
                        if (HaveFruitInRow(xCo + 1))
                        {
                            SetCubePowerShadowByRow(xCo + 1);
                        }
                        else
                        {
                            SetCubePowerShadowByRow(xCo - 1);
                        }
                        if (HaveFruitInColum(yCo - 1))
                        {
                            SetCubePowerShadowByColum(yCo - 1);
                        }
                        else
                        {
                            SetCubePowerShadowByColum(yCo + 1);
                        }
                    }
                    break;
                // Adds a second extra line on the lastShadowDirect axis. Example at (row-1, 0)
                // with lastShadowDirect = 1: row-1, then row-2 (row is off the board), then row-3;
                // plus column 0 and column 1 (column -1 is off the board).
                case 5:
                    {
                        SetCubePowerShadowByRow(xCo);
                        SetCubePowerShadowByColum(yCo);
                        if (HaveFruitInRow(xCo + 1))
                        {
                            SetCubePowerShadowByRow(xCo + 1);
                        }
                        else
                        {
                            SetCubePowerShadowByRow(xCo - 1);
                        }
                        if (HaveFruitInColum(yCo - 1))
                        {
                            SetCubePowerShadowByColum(yCo - 1);
                        }
                        else
                        {
                            SetCubePowerShadowByColum(yCo + 1);
                        }
                        if (lastShadowDirect == 1)
                        {
                            if (HaveFruitInRow(xCo + 2))
                            {
                                SetCubePowerShadowByRow(xCo + 2);
                            }
                            else
                            {
                                SetCubePowerShadowByRow(xCo - 2);
                            }
                        }
                        else
                        {
                            if (HaveFruitInColum(yCo - 2))
                            {
                                SetCubePowerShadowByColum(yCo - 2);
                            }
                            else
                            {
                                SetCubePowerShadowByColum(yCo + 2);
                            }
                        }
                    }
                    break;
                // Two extra rows and two extra columns, at offsets 1 and 2, each with the same
                // fallback to the other side.
                case 6:
                    {
                        SetCubePowerShadowByRow(xCo);
                        SetCubePowerShadowByColum(yCo);
                        if (HaveFruitInRow(xCo + 1))
                        {
                            SetCubePowerShadowByRow(xCo + 1);
                        }
                        else
                        {
                            SetCubePowerShadowByRow(xCo - 1);
                        }
                        if (HaveFruitInColum(yCo - 1))
                        {
                            SetCubePowerShadowByColum(yCo - 1);
                        }
                        else
                        {
                            SetCubePowerShadowByColum(yCo + 1);
                        }
                        if (HaveFruitInRow(xCo + 2))
                        {
                            SetCubePowerShadowByRow(xCo + 2);
                        }
                        else
                        {
                            SetCubePowerShadowByRow(xCo - 2);
                        }
                        if (HaveFruitInColum(yCo - 2))
                        {
                            SetCubePowerShadowByColum(yCo - 2);
                        }
                        else
                        {
                            SetCubePowerShadowByColum(yCo + 2);
                        }
                    }
                    break;
                // Same as case 6, plus a third extra line at offset 3 on the lastShadowDirect
                // axis.
                case 7:
                    {
                        SetCubePowerShadowByRow(xCo);
                        SetCubePowerShadowByColum(yCo);
                        if (HaveFruitInRow(xCo + 1))
                        {
                            SetCubePowerShadowByRow(xCo + 1);
                        }
                        else
                        {
                            SetCubePowerShadowByRow(xCo - 1);
                        }
                        if (HaveFruitInColum(yCo - 1))
                        {
                            SetCubePowerShadowByColum(yCo - 1);
                        }
                        else
                        {
                            SetCubePowerShadowByColum(yCo + 1);
                        }
                        if (HaveFruitInRow(xCo + 2))
                        {
                            SetCubePowerShadowByRow(xCo + 2);
                        }
                        else
                        {
                            SetCubePowerShadowByRow(xCo - 2);
                        }
                        if (HaveFruitInColum(yCo - 2))
                        {
                            SetCubePowerShadowByColum(yCo - 2);
                        }
                        else
                        {
                            SetCubePowerShadowByColum(yCo + 2);
                        }
                        if (lastShadowDirect == 1)
                        {
                            if (HaveFruitInRow(xCo + 3))
                            {
                                SetCubePowerShadowByRow(xCo + 3);
                            }
                            else
                            {
                                SetCubePowerShadowByRow(xCo - 3);
                            }
                        }
                        else
                        {
                            if (HaveFruitInColum(yCo - 3))
                            {
                                SetCubePowerShadowByColum(yCo - 3);
                            }
                            else
                            {
                                SetCubePowerShadowByColum(yCo + 3);
                            }
                        }
                    }
                    break;
                // Three extra rows and three extra columns, at offsets 1 to 3.
                case 8:
                    {
                        SetCubePowerShadowByRow(xCo);
                        SetCubePowerShadowByColum(yCo);
                        if (HaveFruitInRow(xCo + 1))
                        {
                            SetCubePowerShadowByRow(xCo + 1);
                        }
                        else
                        {
                            SetCubePowerShadowByRow(xCo - 1);
                        }
                        if (HaveFruitInColum(yCo - 1))
                        {
                            SetCubePowerShadowByColum(yCo - 1);
                        }
                        else
                        {
                            SetCubePowerShadowByColum(yCo + 1);
                        }
                        if (HaveFruitInRow(xCo + 2))
                        {
                            SetCubePowerShadowByRow(xCo + 2);
                        }
                        else
                        {
                            SetCubePowerShadowByRow(xCo - 2);
                        }
                        if (HaveFruitInColum(yCo - 2))
                        {
                            SetCubePowerShadowByColum(yCo - 2);
                        }
                        else
                        {
                            SetCubePowerShadowByColum(yCo + 2);
                        }
                        if (HaveFruitInRow(xCo + 3))
                        {
                            SetCubePowerShadowByRow(xCo + 3);
                        }
                        else
                        {
                            SetCubePowerShadowByRow(xCo - 3);
                        }
                        if (HaveFruitInColum(yCo - 3))
                        {
                            SetCubePowerShadowByColum(yCo - 3);
                        }
                        else
                        {
                            SetCubePowerShadowByColum(yCo + 3);
                        }
                    }
                    break;
                // From 9 to 16 powers, every row and column on the board is shaded.
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                    {
                        for (int x = 0; x < row; x++)
                        {
                            SetCubePowerShadowByRow(x);
                        }
                        for (int y = 0; y < colum; y++)
                        {
                            SetCubePowerShadowByColum(y);
                        }
                    }
                    break;
            }
        }
        // Runs after the shading so the credits are computed against the new preview.
        SetCubeCredits();
    }

    /// <summary>
    /// False for off-board or empty cells; otherwise the cube's Selected state.
    /// </summary>
    private bool IsSelectedCube(int xCo, int yCo)
    {
        if (xCo < 0
           || xCo >= row)
            return false;
        if (yCo < 0
           || yCo >= colum)
            return false;
        if (_cubeData[xCo, yCo] == null)
            return false;
        GameCube tCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return tCube.Selected;
    }

    /// <summary>
    /// False for off-board or empty cells; otherwise whether the cube reports itself as a power
    /// cube.
    /// </summary>
    private bool IsPowerCube(int xCo, int yCo)
    {
        if (xCo < 0
           || xCo >= row)
            return false;
        if (yCo < 0
           || yCo >= colum)
            return false;
        if (_cubeData[xCo, yCo] == null)
            return false;
        GameCube tCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return tCube.IsPowerCube();
    }

    /// <summary>
    /// Shades every cell of row r and marks the row in shadowRowFlag. An unselected power cube
    /// found in the row shades its whole column too, through mutual recursion with
    /// SetCubePowerShadowByColum.
    /// </summary>
    public void SetCubePowerShadowByRow(int r)
    {
        if (r < 0
            || r >= row)
            return;
        if (shadowRowFlag[r])
            return;
        
        Debug.Log("SetCubePowerShadowByRow  r=" + r);
        // The flag is set before the loop, and the guard above returns early on marked rows.
        // Together these stop the row/column recursion, since each line is handled once until the
        // flags are cleared, keeping the depth within row + colum.
        shadowRowFlag[r] = true;
        for (int c = 0; c < colum; c++)
        {
            SetCubePowerShadow(r, c, true);

            // Chain example: row 2 has an unselected power cube in column 5, so column 5 is
            // shaded. An unselected power cube at (7,5) then shades row 7, and so on.
            if (IsPowerCube(r, c) && !IsSelectedCube(r, c))
            {
                SetCubePowerShadowByColum(c);
            }
        }
    }

    /// <summary>
    /// Column counterpart of SetCubePowerShadowByRow, with the same early flagging and the same
    /// cascade through unselected power cubes into rows.
    /// </summary>
    public void SetCubePowerShadowByColum(int c)
    {
        if (c < 0
            || c >= colum)
            return;
        if (shadowColumFlag[c])
            return;

        Debug.Log("SetCubePowerShadowByColum  c=" + c);
        shadowColumFlag[c] = true;
        for (int r = 0; r < row; r++)
        {
            SetCubePowerShadow(r, c, true);

            if (IsPowerCube(r, c) && !IsSelectedCube(r, c))
            {
                SetCubePowerShadowByRow(r);
            }
        }
    }

    /// <summary>
    /// Tints the shadow sprite of one board cell green. Off-board coordinates are ignored.
    /// </summary>
    public void SetCubePowerShadow(int xCo, int yCo, bool _enable)
    {
        if (xCo < 0
            || xCo >= row)
            return;
        if (yCo < 0
           || yCo >= colum)
            return;
        // The test reads _backgroundBlock but the write goes to _backgroundShadowBlock, so a
        // shadow block must exist wherever a background block does. The 0.75 alpha is above the
        // 0.7 cut that GetFruitNumDraggedSelected uses to treat a cell as shaded.
        if (_backgroundBlock[xCo, yCo] != null)
            _backgroundShadowBlock[xCo, yCo].color = new Color(0, 0.5f, 0.1f, 0.75f);
    }

    public void SetAllCubePowerUnShadow()
    {
    }

    public int SelectedJewels
    {
        get
        {
            return _selectedJewels;
        }
    }

    public bool Stage3PowerFlag
    {
        get
        {
            return stage3PowerFlag;
        }
    }

    public bool Stage2PowerFlag
    {
        get
        {
            return stage2PowerFlag;
        }
    }

    /// <summary>
    /// Counts power pieces in flight. Each call must be matched by one call to
    /// NotifyCubePowerFlyStopped.
    /// </summary>
    public void NotifyCubePowerFlyStarted()
    {
        flyingCubePowerCount++;
    }

    /// <summary>
    /// When the last piece lands (count at or below 0) on stage 3, advances the stage-3 training
    /// step.
    /// </summary>
    public void NotifyCubePowerFlyStopped()
    {
        flyingCubePowerCount--;

        if (flyingCubePowerCount <= 0 && UserManager.GetInstance().Stage == 3)
        {
            MessageWindow.GetInstance().CheckNextTrainingStepForStage3();
        }
        // This flag is cleared on every landing, not only on the last.
        stage3PowerFlag = false;
    }

    /// <summary>
    /// Shows or hides one power button. bomb == 1 selects bombButton, and any other value selects
    /// brushButton. The button must have children named "Background" and "Foreground" with the
    /// sprite components used below.
    /// </summary>
    public void EnableButton(int bomb, bool enable)
    {
        if (bomb == 1)
        {
            UISlicedSprite backgroundBtn = bombButton.transform.Find("Background").GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
            UISprite foregroundBtn = bombButton.transform.Find("Foreground").GetComponent(typeof(UISprite)) as UISprite;

            // Activation follows enable, and the tint below is reset each time.
            bombButton.gameObject.SetActive(enable);

            if (enable)
            {
                backgroundBtn.color = Color.white;
                foregroundBtn.color = Color.white;
            }
            else
            {
                // Disabled buttons are tinted 40% grey; enabled ones are reset to white.
                backgroundBtn.color = new Color(0.4f, 0.4f, 0.4f);
                foregroundBtn.color = new Color(0.4f, 0.4f, 0.4f);
            }
        }
        else
        {
            UISlicedSprite backgroundBtn = brushButton.transform.Find("Background").GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
            UISprite foregroundBtn = brushButton.transform.Find("Foreground").GetComponent(typeof(UISprite)) as UISprite;

            brushButton.gameObject.SetActive(enable);

            if (enable)
            {
                backgroundBtn.color = Color.white;
                foregroundBtn.color = Color.white;
            }
            else
            {
                backgroundBtn.color = new Color(0.4f, 0.4f, 0.4f);
                foregroundBtn.color = new Color(0.4f, 0.4f, 0.4f);
            }
        }
    }

    private void FixedUpdate()
    {
    }

#region CHEATER

    /// <summary>
    /// Resets all five per-type power counters to zero.
    /// </summary>
    private void ReinitPowerAmtType()
    {
        powerAmtType1 = 0;
        powerAmtType2 = 0;
        powerAmtType3 = 0;
        powerAmtType4 = 0;
        powerAmtType5 = 0;
    }

    /// <summary>
    /// Maps power types 1 to 5 to their counters. Any other type reads as 0.
    /// </summary>
    private int GetPowerAmtType(int pType)
    {
        switch (pType)
        {
            case 1:
                return powerAmtType1;
            case 2:
                return powerAmtType2;
            case 3:
                return powerAmtType3;
            case 4:
                return powerAmtType4;
            case 5:
                return powerAmtType5;
            default:
                return 0;
        }
    }

#endregion

#region DRAGGED

    /// <summary>
    /// Totals OutputNum over cubes of the selected jewel type that count toward the colour-sequence
    /// goal. Every object in allCubes must carry a GameCube, because this pass has no null check.
    /// </summary>
    private int GetFruitNumDraggedSelected()
    {
        int num = 0;

        GameCube tCube;
        foreach (GameObject o in allCubes)
        {
            tCube = o.GetComponent(typeof(GameCube)) as GameCube;
            // First pass: selected cubes from the window's first row to the end of the board.
            if (tCube.GetCOX() >= _currentWindowStartRow
            && tCube.GetCOX() < row
            && tCube.Selected
            && IsTheSameType(tCube.GetCubeType(),_selectedJewelType))
            {
                num += tCube.OutputNum;
            }
        }
        // Second pass: unselected cubes on cells whose shadow alpha exceeds 0.7, that is, cells
        // shaded by SetCubePowerShadow.
        for (int x = _currentWindowStartRow; x < row; x++)
        {
            for (int y = 0; y < colum; y++)
            {
                if (_backgroundShadowBlock[x, y] != null
                    && _backgroundShadowBlock[x, y].alpha > 0.7f
                    && _cubeData[x, y] != null)
                {
                    tCube = _cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube;
                    // Selected cubes were already counted in the first pass, so skipping them here
                    // keeps a selected cube on a shaded cell from being counted twice.
                    if (!tCube.Selected
                       && IsTheSameType(tCube.GetCubeType(), _selectedJewelType))
                    {
                        num += tCube.OutputNum;
                    }
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Colour-sequence stages only. Advances the sequence index when the dragged total reaches the
    /// current goal.
    /// </summary>
    private void UpdateFruitNumDragged(int count)
    {
        if (StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_COLOR_SQE)
        {
            return;
        }
        // At most one step per call. With a goal of 6 and 9 fruit dragged, ColorSeqCount rises
        // once, and the next goal is checked only on a later call.
        if (StageManager.GetInstance().GetColorSeq(StageManager.GetInstance().ColorSeqCount) <= GetFruitNumDraggedSelected()) 
        {
            StageManager.GetInstance().ColorSeqCount++;
        }
    }

    /// <summary>
    /// Colour-sequence stages only. Shows the "dragged / goal" label beside the last dragged cell,
    /// or hides it when nothing counts.
    /// </summary>
    private void ShowFruitNumDragged(float x11, float y11)
    {
        if (StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_COLOR_SQE)
        {
            return;
        }

        Vector3 vec = GetCubePosition(_lastDragX, _lastDragY);
        int _selectedNum = GetFruitNumDraggedSelected();
        if (_selectedNum <= 0)
        {
            HideFruitNumDragged();
            return;
        }
        _fruitsNumDraggedLabel.alpha = 1;
        _fruitNumDraggedBgSprite.alpha = 1;
        // For example, 7 fruit against a goal of 10 reads "7/10".
        _fruitsNumDraggedLabel.text = (_selectedNum).ToString()  + "/" + StageManager.GetInstance().GetColorSeq(StageManager.GetInstance().ColorSeqCount);

        // The label sits half a tile in +y from the cell, except on the last row index, where it
        // goes half a tile in -y. The background sprite reuses the label's z.
        if (_lastDragX == row - 1)
        {
            _fruitsNumDraggedLabel.transform.localPosition = new Vector3(vec.x, vec.y - tileHeight / 2, _fruitsNumDraggedLabel.transform.localPosition.z);
            _fruitNumDraggedBgSprite.transform.localPosition = new Vector3(vec.x, vec.y - tileHeight / 2, _fruitsNumDraggedLabel.transform.localPosition.z);
        } else
        {
            _fruitsNumDraggedLabel.transform.localPosition = new Vector3(vec.x, vec.y + tileHeight / 2, _fruitsNumDraggedLabel.transform.localPosition.z);
            _fruitNumDraggedBgSprite.transform.localPosition = new Vector3(vec.x, vec.y + tileHeight / 2, _fruitsNumDraggedLabel.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Hides the counter by fading the label and its background to zero alpha instead of
    /// deactivating them.
    /// </summary>
    private void HideFruitNumDragged()
    {
        _fruitsNumDraggedLabel.alpha = 0;
        _fruitNumDraggedBgSprite.alpha = 0;
    }

#endregion

    /// <summary>
    /// Handles the Escape key as a back button. The press is recorded on key-down and acted on at
    /// key-up.
    /// </summary>
    void OnGUI()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            escPressed = true;
        }

        if (Input.GetKeyUp(KeyCode.Escape)
            && escPressed)
        {
            // Unity can call OnGUI several times in one frame while GetKeyUp stays true for that
            // frame. Clearing the flag before acting means one release triggers one action.
            escPressed = false;
            // The first open overlay is closed, in this order: message window, stage-pass view,
            // boost training window, stage target banner, stage view. The current view is
            // consulted only when none of them is shown.
            if (MessageWindow.GetInstance().IsMessageWindowOn())
            {
                if (SettingManager.GetInstance().IsSEEnable())
                {
                    MusicManager.GetInstance().PlayButtonClickSound();
                }
                MessageWindow.GetInstance().Hide();
            }
            else if (MainView.GetInstance().IsStagePassViewShow())
            {
                if (SettingManager.GetInstance().IsSEEnable())
                {
                    MusicManager.GetInstance().PlayButtonClickSound();
                }
                MainView.GetInstance().HideStagePassView();
            }
            else if (MessageWindow.GetInstance().IsBoostTrainingWindowShow())
            {
                MessageWindow.GetInstance().CloseBoostTrainingWindow();
            }
            else if (MessageWindow.GetInstance().IsShowStargetTargetBanner())
            {
                MessageWindow.GetInstance().CloseStageTargetBannerIm();
            }
            else if (MainView.GetInstance().IsStageViewShow())
            {
                if (SettingManager.GetInstance().IsSEEnable())
                {
                    MusicManager.GetInstance().PlayButtonClickSound();
                }
                MainView.GetInstance().HideStageView();
            }
            else
            {
                switch (UIManager.GetInstance().CurrentView())
                {
                    // In view 2, the pause window opens only when no splash is playing, the game
                    // is not ending, the timer is running and the view window is not moving.
                    case 2:
                        {
                            if (GetInstance().Splashing)
                            {
                                break;
                            }
                            if (GetInstance().GamePendingEnd())
                            {
                                break;
                            }
                            if (!GetInstance().GameTimePlaying())
                            {
                                break;
                            }
                            if (GetInstance().IsViewWindowMoving())
                            {
                                break;
                            }
                            if (SettingManager.GetInstance().IsSEEnable())
                            {
                                MusicManager.GetInstance().PlayButtonClickSound();
                            }
                            MessageWindow.GetInstance().ShowPauseWindow();
                        }
                        break;
                    // These views return to view 1.
                    case 3:
                    case 4:
                    case 5:                    
                    case 7:
                    case 8:
                        {
                            if (SettingManager.GetInstance().IsSEEnable())
                            {
                                MusicManager.GetInstance().PlayButtonClickSound();
                            }
                            UIManager.GetInstance().ShowView(1);
                        }
                        break;
                    // Views 1 and 13 close the stage view if it is shown; otherwise they ask to
                    // quit with message type 8.
                    case 1:
                    case 13:
                        {
                            if (SettingManager.GetInstance().IsSEEnable())
                            {
                                MusicManager.GetInstance().PlayButtonClickSound();
                            }
                            if (MainView.GetInstance().IsStageViewShow())
                            {
                                MainView.GetInstance().HideStageView();
                            }
                            else
                            {
                                MessageWindow.GetInstance().ShowMessage("Quit game?", "确认要退出游戏吗？", 8);
                            }
                        }
                        break;

                    // Escape does nothing in these views or in any unlisted view.
                    case 6:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                        break;
                    default:
                        break;
                }
            }
        }
    }

#region DIRECT_ACTION

    /// <summary>
    /// Records the time of the most recent cube release in lastMatchTime.
    /// </summary>
    public void NotifyCubeRelease(int xCo, int yCo)
    {
        lastMatchTime = System.DateTime.Now;
    }

#endregion

}
