/*
 * Runs the board's per-turn obstacle rules: arrow floor tiles, colour-change tiles, UFO lives and
 * reverting, spreading ice, bug duplication, musk and sand movement, musk and piggy jumps, and pig
 * spawning. Most routines scan the parallel grids _cubeData (cube GameObjects) and _data (cell
 * values), ask the StageManager singleton what background tile lies under a cell, and change cubes
 * through their GameCube component. Many scans cover only the nine-row window from
 * _currentWindowStartRow to _currentWindowStartRow + 8. The spread, duplicate, move and jump
 * checks share one pattern: collect candidates, try the four neighbours (or a random cell) and
 * hand each try to a ...ToCube helper. Each helper bounds-checks the source and target, rejects a
 * missing, excluded, moving, destroying or falling target, and only then changes state.
 * CheckArrowMove builds its result in copies and writes them back at the end, so all arrow moves
 * in one pass take effect together.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 游戏实体类.
/// </summary>
public partial class GameEngine : MonoBehaviour
{
    /// <summary>
    /// 光标移动判定
    /// </summary>
    public void CheckArrowMove()
    {
        // These receive the out coordinates of every Start/End query. Only an End query that
        // returns true uses them, as the destination cell; a Start query only supplies its
        // boolean.
        var coordinateRow = 0;
        var coordinateColom = 0;
            
        // The copies start as an exact image of the board, and arrow tiles then overwrite their
        // destination cells. Every read comes from the unchanged _data/_cubeData, so a cube pushed
        // one cell is not pushed again when the loop reaches its new cell in the same pass.
        var dataTmp = new int[row,colum]; //临时背景
        var cubeDataTmp = new GameObject[row,colum];//临时多维数据组

            
        // 数据存储
        for (var i = 0; i < row; i++)
        {
            for (var j = 0; j < colum; j++)
            {
                dataTmp[i, j] = _data[i, j];
                cubeDataTmp[i, j] = _cubeData[i, j];
            }
        }
            
        for (var i = 0; i < row; i++)
        {
            for (var j = 0; j < colum; j++)
            {
                // An arrow cell with no cube still passes its empty contents to its destination,
                // so that destination gets the empty state instead of keeping what was in it
                // before.
                if (_cubeData[i, j] == null)	//不存在宝石的地板上
                {
                    // A plain left arrow and a left Start arrow both send the cell one column left
                    // (j - 1); the Start query's out coordinates are not used for this case.
                    if (StageManager.GetInstance().BackgroundFrameArrowLeft(i, j)
                        || StageManager.GetInstance().BackgroundFrameArrowLeftStart(i, j, out coordinateRow, out coordinateColom))
                    {
                        dataTmp[i, j - 1] = _data[i, j];
                        cubeDataTmp[i, j - 1] = _cubeData[i, j];
                    }

                    // An End tile sends the cell to whatever row and column StageManager reports,
                    // which may be far from (i, j). This lets an arrow path jump to its other end.
                    if (StageManager.GetInstance().BackgroundFrameArrowLeftEnd(i, j, out coordinateRow, out coordinateColom))
                    {
                        dataTmp[coordinateRow, coordinateColom] = _data[i, j];
                        cubeDataTmp[coordinateRow, coordinateColom] = _cubeData[i, j];
                    }
                    // Right arrows send the cell to column j + 1.
                    if (StageManager.GetInstance().BackgroundFrameArrowRight(i, j)
                        || StageManager.GetInstance().BackgroundFrameArrowRightStart(i, j, out coordinateRow, out coordinateColom))
                    {
                        dataTmp[i, j + 1] = _data[i, j];
                        cubeDataTmp[i, j + 1] = _cubeData[i, j];
                    }
                    if (StageManager.GetInstance().BackgroundFrameArrowRightEnd(i, j, out coordinateRow, out coordinateColom))
                    {
                        dataTmp[coordinateRow, coordinateColom] = _data[i, j];
                        cubeDataTmp[coordinateRow, coordinateColom] = _cubeData[i, j];
                    }
                    // In this grid "up" raises the row index (i + 1) and "down" lowers it (i - 1).
                    if (StageManager.GetInstance().BackgroundFrameArrowUp(i, j)
                        || StageManager.GetInstance().BackgroundFrameArrowUpStart(i, j, out coordinateRow, out coordinateColom))
                    {
                        dataTmp[i + 1, j] = _data[i, j];
                        cubeDataTmp[i + 1, j] = _cubeData[i, j];
                    }
                    if (StageManager.GetInstance().BackgroundFrameArrowUpEnd(i, j, out coordinateRow, out coordinateColom))
                    {
                        dataTmp[coordinateRow, coordinateColom] = _data[i, j];
                        cubeDataTmp[coordinateRow, coordinateColom] = _cubeData[i, j];
                    }
                    if (StageManager.GetInstance().BackgroundFrameArrowDown(i, j)
                        || StageManager.GetInstance().BackgroundFrameArrowDownStart(i, j, out coordinateRow, out coordinateColom))
                    {
                        dataTmp[i - 1, j] = _data[i, j];
                        cubeDataTmp[i - 1, j] = _cubeData[i, j];
                    }
                    if (StageManager.GetInstance().BackgroundFrameArrowDownEnd(i, j, out coordinateRow, out coordinateColom))
                    {
                        dataTmp[coordinateRow, coordinateColom] = _data[i, j];
                        cubeDataTmp[coordinateRow, coordinateColom] = _cubeData[i, j];
                    }

                }
                else
                {						//存在宝石的地板上
                    // An occupied cell uses the same destinations as an empty one. In addition,
                    // its GameCube is given the new grid coordinate and an arrow animation. The
                    // direction codes are 1 left, 2 right, 3 up and 4 down, and the second
                    // argument is 1 in every call.
                    if (StageManager.GetInstance().BackgroundFrameArrowLeft(i, j)
                        || StageManager.GetInstance().BackgroundFrameArrowLeftStart(i, j, out coordinateRow, out coordinateColom))
                    {
                        GameCube cube = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                        dataTmp[i, j - 1] = _data[i, j];
                        cubeDataTmp[i, j - 1] = _cubeData[i, j];
                        cube.SetGameCoordinate(i, j - 1);
                        cube.StartMoveArrow(1, 1);
                    }

                    // The cube takes the End destination reported by StageManager as its grid
                    // coordinate, and the animation keeps the left code 1.
                    if (StageManager.GetInstance().BackgroundFrameArrowLeftEnd(i, j, out coordinateRow, out coordinateColom))
                    {
                        GameCube cube = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                        dataTmp[coordinateRow, coordinateColom] = _data[i, j];
                        cubeDataTmp[coordinateRow, coordinateColom] = _cubeData[i, j];
                        cube.SetGameCoordinate(coordinateRow, coordinateColom);
                        cube.StartMoveArrow(1, 1);
                    }
                    if (StageManager.GetInstance().BackgroundFrameArrowRight(i, j)
                        || StageManager.GetInstance().BackgroundFrameArrowRightStart(i, j, out coordinateRow, out coordinateColom))
                    {
                        // Right move: the cube's coordinate becomes (i, j + 1) with direction code
                        // 2.
                        GameCube cube = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                        dataTmp[i, j + 1] = _data[i, j];
                        cubeDataTmp[i, j + 1] = _cubeData[i, j];
                        cube.SetGameCoordinate(i, j + 1);
                        cube.StartMoveArrow(2, 1);
                    }
                    if (StageManager.GetInstance().BackgroundFrameArrowRightEnd(i, j, out coordinateRow, out coordinateColom))
                    {
                        GameCube cube = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                        dataTmp[coordinateRow, coordinateColom] = _data[i, j];
                        cubeDataTmp[coordinateRow, coordinateColom] = _cubeData[i, j];
                        cube.SetGameCoordinate(coordinateRow, coordinateColom);
                        cube.StartMoveArrow(2, 1);
                    }
                    if (StageManager.GetInstance().BackgroundFrameArrowUp(i, j)
                        || StageManager.GetInstance().BackgroundFrameArrowUpStart(i, j, out coordinateRow, out coordinateColom))
                    {
                        // Up move: the cube's coordinate becomes (i + 1, j) with direction code 3.
                        GameCube cube = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                        dataTmp[i + 1, j] = _data[i, j];
                        cubeDataTmp[i + 1, j] = _cubeData[i, j];
                        cube.SetGameCoordinate(i + 1, j);
                        cube.StartMoveArrow(3, 1);
                    }
                    if (StageManager.GetInstance().BackgroundFrameArrowUpEnd(i, j, out coordinateRow, out coordinateColom))
                    {
                        GameCube cube = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                        dataTmp[coordinateRow, coordinateColom] = _data[i, j];
                        cubeDataTmp[coordinateRow, coordinateColom] = _cubeData[i, j];
                        cube.SetGameCoordinate(coordinateRow, coordinateColom);
                        cube.StartMoveArrow(3, 1);
                    }
                    if (StageManager.GetInstance().BackgroundFrameArrowDown(i, j)
                        || StageManager.GetInstance().BackgroundFrameArrowDownStart(i, j, out coordinateRow, out coordinateColom))
                    {
                        // Down move: the cube's coordinate becomes (i - 1, j) with direction code
                        // 4.
                        GameCube cube = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                        dataTmp[i - 1, j] = _data[i, j];
                        cubeDataTmp[i - 1, j] = _cubeData[i, j];
                        cube.SetGameCoordinate(i - 1, j);
                        cube.StartMoveArrow(4, 1);
                    }
                    if (StageManager.GetInstance().BackgroundFrameArrowDownEnd(i, j, out coordinateRow, out coordinateColom))
                    {
                        GameCube cube = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                        dataTmp[coordinateRow, coordinateColom] = _data[i, j];
                        cubeDataTmp[coordinateRow, coordinateColom] = _cubeData[i, j];
                        cube.SetGameCoordinate(coordinateRow, coordinateColom);
                        cube.StartMoveArrow(4, 1);
                    }
                }
            }
        }

        // 二回目の数据存储
        for (var i = 0; i < row; i++)
        {
            for (var j = 0; j < colum; j++)
            {
                // The board is only updated after the whole scan, so every arrow move lands at
                // once.
                _data[i, j] = dataTmp[i, j];
                _cubeData[i, j] = cubeDataTmp[i, j];
            }
        }
    }
	
    public int CubeColorTypeChangingNum
    {
        get { return _cubeColorTypeChangingNum; }
        set { _cubeColorTypeChangingNum = value; }
    }

    /// <summary>
    /// Counter read by IsCubeColorChanging; the code that raises and lowers it lies outside this
    /// method group.
    /// </summary>
    public int CubeColorChangingNum
    {
        get { return _cubeColorChangingNum; }
        set { _cubeColorChangingNum = value; }
    }

    /// <summary>
    /// 執行中不定期実行アニメラベル
    /// </summary>
    public bool IsCubeColorChanging()
    {
        // Any value above zero counts as "changing"; zero or a negative value both count as idle.
        return _cubeColorChangingNum > 0;
    }
        
    /// <summary>
    /// 背景情報判断，カラーへ変更
    /// </summary>
    public void CheckColorTypeChange()
    {
        for (var i = 0; i < row; i++)
        {
            for (var j = 0; j < colum; j++)
            {
                // Empty cells are skipped. Only a cube standing on a colour tile gets a random new
                // type.
                if (_cubeData[i, j] == null) continue;
                if (StageManager.GetInstance().BackgroundFrameColor(i, j))
                {
                    // 色チェンジボード
                    (_cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube).ChangeToRandomType();
                }
            }
        }
        // The frame colours are refreshed once, after every cube has been changed, instead of once
        // per cube.
        UpdateGameFrameColors();
    }

    /// <summary>
    /// UFO方块的生命数增加
    /// </summary>
    public void UpdateUFOLives()
    {
        GameCube cube;
        // The loop walks the nine-row window from its highest row index down to
        // _currentWindowStartRow. It assumes _currentWindowStartRow + 8 is still inside row.
        for (var i = _currentWindowStartRow + 9 - 1; i >= _currentWindowStartRow; i--)
        {
            for (var j = 0; j < colum; j++)
            {
                if (_cubeData[i, j] == null)
                    continue;
                cube = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                // Each call gives one life to every UFO cube in the window that was not destroyed
                // by a power.
                if (cube.IsUFOCube() && !cube.HaveDestroyedByPower)
                {
                    cube.LiveLives++;
                }
            }
        }
    }

    /// <summary>
    /// 執行方块还原
    /// </summary>
    public void CheckUFORevert()
    {
        GameCube cube;
        // Matching cubes are gathered first and changed afterwards, so a type change cannot affect
        // which cells the scan picks. This scan uses IsUFOCube2, a different test from the
        // IsUFOCube check in UpdateUFOLives.
        var list = new ArrayList();
        for (var i = _currentWindowStartRow + 9 - 1; i >= _currentWindowStartRow; i--)
        {
            for (var j = 0; j < colum; j++)
            {
                if (_cubeData[i, j] == null)
                    continue;
                cube = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                if (cube.IsUFOCube2())
                {
                    list.Add(_cubeData[i, j]);
                }
            }
        }
		
        if(list.Count <= 0)		//なしの場合
            return;
		
        for (var i = 0; i < list.Count; i++)
        {
            cube = ((GameObject) list[i]).GetComponent(typeof(GameCube)) as GameCube;
            // A collected cube with at least one life becomes type 750. Listeners are told its
            // coordinates and new type, and then SniffSelectJump runs. A cube with zero lives is
            // left unchanged.
            if (cube.LiveLives >= 1)
            {
                cube.ChangeCubeType(750);
                NotifyCubeTypeChanged(cube.GetCOX(), cube.GetCOY(), 750, cube);
                cube.SniffSelectJump();
            }
        }
    }
	
    /// <summary>
    /// Once set, this flag stops CheckSpreadIceSpread from doing anything.
    /// </summary>
    public bool SpreadIceDestroyed
    {
        get { return _spreadIceDestroyed; }
        set { _spreadIceDestroyed = value; }
    }

    /// <summary>
    /// 执行アイス拡散判定
    /// </summary>
    public void CheckSpreadIceSpread()
    {
        GameCube cube;
        int x, y;
        ArrayList list = new ArrayList();
		
        // 破壊されなかった場合のみ判定可
        if (SpreadIceDestroyed)
            return;
		
        // Candidates come from allCubes rather than the window scan. A candidate below the window
        // is still rejected later by the row check in SpreadIceSpreadToCube.
        foreach (GameObject cubeObj in allCubes)
        {
            cube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            if (cube.IsMuskSpreadIce())
            {
                list.Add(cubeObj);
            }
        }
        if (list.Count <= 0)		//なしの場合
            return;
		
        int startX;
        // UnityEngine.Random.Range for ints excludes its maximum, so startX is in [0, Count). The
        // outer loop visits each candidate once in wrap-around order; for example, with Count 3
        // and startX 2 it visits 2, 0, 1.
        startX = UnityEngine.Random.Range(0, list.Count);
        for (var i = 0; i < list.Count; i++)
        {
            cube = ((GameObject) list[startX]).GetComponent(typeof(GameCube)) as GameCube;
            x = cube.GetCOX();
            y = cube.GetCOY();

            // Direction codes: 0 is column - 1, 1 is column + 1, 2 is row + 1 and 3 is row - 1.
            // The random start rotates through all four; a start of 3 tries 3, 0, 1, 2.
            var startY = UnityEngine.Random.Range(0, 4);		   //四方向検索して対象を探す
            for (var j = 0; j < 4; j++)
            {
                switch (startY)
                {
                    case 0:
                        // Returning on the first success means at most one cube is frozen per
                        // call.
                        if (SpreadIceSpreadToCube(x, y, x, y - 1, cube))
                            return;
                        break;
                    case 1:
                        if (SpreadIceSpreadToCube(x, y, x, y + 1, cube))
                            return;
                        break;
                    case 2:
                        if (SpreadIceSpreadToCube(x, y, x + 1, y, cube))
                            return;
                        break;
                    case 3:
                        if (SpreadIceSpreadToCube(x, y, x - 1, y, cube))
                            return;
                        break;
                }

                startY++;
                if (startY >= 4)
                    startY = 0;
            }
			
            // If none of a candidate's four neighbours could take ice, the next candidate is
            // tried, wrapping past the end of the list.
            startX++;
            if (startX >= list.Count)
                startX = 0;
        }
    }

    /// <summary>
    /// Spreadices the spread to cube.
    /// </summary>
    /// <returns><c>true</c>, if ice spread to cube was spreadiced, <c>false</c> otherwise.</returns>
    /// <param name="xCo">X co.</param>
    /// <param name="yCo">Y co.</param>
    /// <param name="tX">T x.</param>
    /// <param name="tY">T y.</param>
    /// <param name="srcCube">Source cube.</param>
    public bool SpreadIceSpreadToCube(int xCo, int yCo, int tX, int tY, GameCube srcCube)
    {
        // 判断着源/標的左面是否超檢索範圍內
        if (xCo < _currentWindowStartRow || xCo >= row)
            return false;
        // With the row check above, both cells must be in rows _currentWindowStartRow to row - 1
        // and columns 0 to colum - 1. This is a wider range than the nine-row window used by the
        // scans.
        if (yCo < 0 || yCo >= colum)
            return false;
        if (tX < _currentWindowStartRow || tX >= row)
            return false;
        if (tY < 0 || tY >= colum)
            return false;

        // 判定的鑽石存在
        if (_cubeData[tX, tY] == null)	
            return false;
        // 判斷擴散，判斷目標是否可以擴展
        var tCube = _cubeData[tX, tY].GetComponent(typeof(GameCube)) as GameCube;
        // Cubes that IsNonSpreadIceCanSpreadCube reports are excluded from receiving ice.
        if (tCube.IsNonSpreadIceCanSpreadCube())
            return false;
        // 判斷目標是否移動、消除狀態中
        if(tCube.IsMoving() || tCube.IsDestroying() || tCube.IsFalling())
            return false;

        // 目標设为扩散冰状态
        tCube.EnableMuskSpreadIce();
		
        // アニメーション表示
        GameTopBannerView.GetInstance().UpdateTargetObj();

        //　アイスエフェクトアニメーション
        var spreadIce = (GameObject)Instantiate(spreadIceBulletPrefab);
        // The ice state is set on the target immediately. The bullet object created here is only
        // the visual: it is a child of the game panel, starts at the source cube's position
        // shifted 0.1 in z, and is given the target's position.
        spreadIce.transform.parent = _gamePanel.transform;
        spreadIce.transform.localScale = new Vector3(1, 1, 1);//设定大小,1是原始图片大小
        spreadIce.transform.position = new Vector3(srcCube.transform.position.x,
            srcCube.transform.position.y,
            srcCube.transform.position.z - 0.1f);
        (spreadIce.GetComponent(typeof(SpreadIceBulletScript)) as SpreadIceBulletScript).TargetPos = tCube.transform.position;
        // Power tips are recalculated because the board just changed. Returning true tells the
        // caller to stop looking.
        UpdateAllCubesPowerTips();
        return true;
    }

    /// <summary>
    /// 臭虫复制判定
    /// </summary>
    public void CheckBugDuplicate()
    {
        // Same search as CheckSpreadIceSpread: a random start candidate, a random start direction,
        // and the first success ends the call. The neighbour test is BugDuplicateToCube, and the
        // guard is BugDestroyed.
        int x, y;
        ArrayList list = new ArrayList();

        // 破壊されなかった場合のみ判定可
        if (BugDestroyed)
            return;
		
        foreach (GameObject cubeObj in allCubes)
        {
            if ((cubeObj.GetComponent(typeof(GameCube)) as GameCube).IsBugCube())
            {
                list.Add(cubeObj);
            }
        }
        if (list.Count <= 0)		//なしの場合
            return;
		
        int startX;
        startX = UnityEngine.Random.Range(0, list.Count);
        // Each bug is tried once in wrap-around order from startX. If no bug has a usable
        // neighbour, nothing duplicates this call.
        for (var i = 0; i < list.Count; i++)
        {
            var cube = ((GameObject) list[startX]).GetComponent(typeof(GameCube)) as GameCube;
            x = cube.GetCOX();
            y = cube.GetCOY();

            var startY = UnityEngine.Random.Range(0, 4);		   //四方向検索して対象を探す
            for (var j = 0; j < 4; j++)
            {
                switch (startY)
                {
                    case 0:
                        // One duplication per call at most; the first accepted neighbour ends the
                        // method.
                        if (BugDuplicateToCube(x, y, x, y - 1))
                            return;
                        break;
                    case 1:
                        if (BugDuplicateToCube(x, y, x, y + 1))
                            return;
                        break;
                    case 2:
                        if (BugDuplicateToCube(x, y, x + 1, y))
                            return;
                        break;
                    case 3:
                        if (BugDuplicateToCube(x, y, x - 1, y))
                            return;
                        break;
                }

                startY++;
                if (startY >= 4)
                    startY = 0;
            }

            startX++;
            if (startX >= list.Count)
                startX = 0;
        }
    }
	
    public int MoveMuskNum
    {
        get
        {
            return _moveMuskNum;
        }
        // When the count reaches zero or below, the board is reinitialised only if both
        // CheckDisappearAll and CheckIfCanSwitch return false. Because of short-circuiting,
        // CheckIfCanSwitch is not called when CheckDisappearAll returns true.
        set	
        {
            _moveMuskNum = value;
            if (_moveMuskNum <= 0)
            {
                if (CheckDisappearAll() || CheckIfCanSwitch())
                {
					
                }
                else
                {
                    GameReinit();
                }
            }
        }
    }

    /// <summary>
    /// 移动执行
    /// </summary>
    public bool HaveMuskMoving()
    {
        // Any count above zero means musk moves are still in progress.
        return _moveMuskNum > 0;
    }
	
    /// <summary>
    /// 側面方向が移動ノームか判断を行います
    /// </summary>
    /// <param name="srcScript">Source script.</param>
    /// <param name="xCo">X co.</param>
    /// <param name="yCo">Y co.</param>
    /// <param name="tX">T x.</param>
    /// <param name="tY">T y.</param>
    public bool MuskMoveToCube(GameCube srcScript, int xCo, int yCo, int tX, int tY)
    {
        // 判断着源/標的左面是否超檢索範圍內
        if (xCo < _currentWindowStartRow || xCo >= row)
            return false;
        // The bounds rules match SpreadIceSpreadToCube: rows from _currentWindowStartRow to row -
        // 1 and columns 0 to colum - 1.
        if (yCo < 0 || yCo >= colum)
            return false;
        if (tX < _currentWindowStartRow || tX >= row)
            return false;
        if (tY < 0 || tY >= colum)
            return false;
		
        // 判定的鑽石存在
        if (_cubeData[tX, tY] == null)
            return false;

        // 判斷目標是否可以停留在這裡
        var tCube = _cubeData[tX, tY].GetComponent(typeof(GameCube)) as GameCube;
        // A cube reported by IsNonMuskCanMoveCube cannot take the musk, and neither can a cube
        // that is moving, being destroyed or falling.
        if (tCube.IsNonMuskCanMoveCube())
            return false;
        if (tCube.IsMoving() || tCube.IsDestroying() || tCube.IsFalling())
            return false;
		
        // This method only validates; the source cube's MoveMuskToCube does the move itself.
        srcScript.MoveMuskToCube(tCube);
        return true;
    }
	
    /// <summary>
    /// 側から方向の砂が移動できるかどうかを判断します
    /// </summary>
    /// <param name="srcScript">Source script.</param>
    /// <param name="xCo">X co.</param>
    /// <param name="yCo">Y co.</param>
    /// <param name="tX">T x.</param>
    /// <param name="tY">T y.</param>
    public bool SandMoveToCube(GameCubeBackgroundFrame srcScript, int xCo, int yCo, int tX, int tY)
    {
        // 判断着源/標的左面是否超檢索範圍內
        if (xCo < _currentWindowStartRow || xCo >= row)
            return false;
        if (yCo < 0 || yCo >= colum)
            return false;
        if (tX < _currentWindowStartRow || tX >= row)
            return false;
        if (tY < 0 || tY >= colum)
            return false;
		
        // 判断目标砂不存在
        if (StageManager.GetInstance().BackgroundFrameSand2(tX, tY) || StageManager.GetInstance().BackgroundFrameSand1(tX, tY))
            return false;
        // 判定是否砖块、世界树
        if (StageManager.GetInstance().BackgroundWallSingle(tX, tY) || StageManager.GetInstance().BackgroundSun(tX, tY))
            return false;
        // 判定目标砂存在
        if (_backgroundFrameSand[tX, tY] != null)
            return false;
		
        // At this point the target has no sand tile, is not a single wall or a sun tile, and holds
        // no sand object. The sand object reference moves from the source cell to the target cell,
        // and the source cell is cleared.
        _backgroundFrameSand[tX, tY] = _backgroundFrameSand[xCo, yCo];
        _backgroundFrameSand[xCo, yCo] = null;
        // The sand level is copied from the source tile to the target tile: Sand2 gives frame type
        // 665 and Sand1 gives 664. Both checks read the source before the SetBackgroundFrameSand0
        // call below resets it; reversing that order would lose the level.
        if (StageManager.GetInstance().BackgroundFrameSand2(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameSand2(tX, tY);
            srcScript.SetType(665);
        }
        if (StageManager.GetInstance().BackgroundFrameSand1(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameSand1(tX, tY);
            srcScript.SetType(664);
        }
        StageManager.GetInstance().SetBackgroundFrameSand0(xCo, yCo);
        // The frame object takes its new grid coordinate before its move animation starts.
        srcScript.SetCordinate(tX, tY);
        srcScript.StartMove();
        return true;
    }

    /// <summary>
    /// Musk移动判定
    /// </summary>
    public void CheckMuskMove()
    {
        GameCube cube;
        int x, y;
        ArrayList list = new ArrayList();
        // Musk1, Musk2 and Musk3 cubes in the nine-row window are all collected before any of them
        // moves.
        for (var i = _currentWindowStartRow + 9 - 1; i >= _currentWindowStartRow; i--)
        {
            for (var j = 0; j < colum; j++)
            {
                if (_cubeData[i, j] == null)
                    continue;
                cube = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                if (cube.IsMusk1() || cube.IsMusk2() || cube.IsMusk3())
                {
                    list.Add(_cubeData[i, j]);
                }
            }
        }
        if(list.Count <= 0)		//なしの場合
            return;
		
        // Unlike ice and bugs, every collected musk gets its own attempt, in list order, starting
        // from index 0.
        for (var i = 0; i < list.Count; i++)
        {
            cube = ((GameObject) list[i]).GetComponent(typeof(GameCube)) as GameCube;
            x = cube.GetCOX();
            y = cube.GetCOY();

            // The random start direction rotates through all four directions, using the same codes
            // as in the ice spread.
            var startY = UnityEngine.Random.Range(0, 4);		   //四方向検索して対象を探す
            for (var j = 0; j < 4; j++)
            {
                switch (startY)
                {
                    case 0:
                        // Setting j to 99 ends the direction loop for this musk only; the outer
                        // loop goes on to the next musk.
                        if (MuskMoveToCube(cube, x, y, x, y - 1))
                            j = 99;
                        break;
                    case 1:
                        if (MuskMoveToCube(cube, x, y, x, y + 1))
                            j = 99;
                        break;
                    case 2:
                        if (MuskMoveToCube(cube, x, y, x + 1, y))
                            j = 99;
                        break;
                    case 3:
                        if (MuskMoveToCube(cube, x, y, x - 1, y))
                            j = 99;
                        break;
                }
                startY++;
                if (startY >= 4)
                    startY = 0;
            }
        }
    }
	
    /// <summary>
    /// 检查砂的移动
    /// </summary>
    public void CheckSandMove()
    {
        GameCubeBackgroundFrame cube;
        int x, y;
        ArrayList list = new ArrayList();
        for (var i = _currentWindowStartRow + 9 - 1; i >= _currentWindowStartRow; i--)
        {
            for (var j = 0; j < colum; j++)
            {
                // A cell counts when its stage tile is Sand1 or Sand2, and the sand object stored
                // for that cell is collected. Because the list is built before any move, each sand
                // moves at most once per call.
                if (StageManager.GetInstance().BackgroundFrameSand2(i, j) || StageManager.GetInstance().BackgroundFrameSand1(i, j))
                {
                    list.Add(_backgroundFrameSand[i, j]);
                }
            }
        }
        if(list.Count <= 0)		//なしの場合
            return;
		
        for (var i = 0; i < list.Count; i++)
        {
            // The grid coordinate is read from the GameCubeBackgroundFrame, which SandMoveToCube
            // updates after each successful move.
            cube = ((GameObject) list[i]).GetComponent(typeof(GameCubeBackgroundFrame)) as GameCubeBackgroundFrame;
            x = cube.GetCOX();
            y = cube.GetCOY();

            var startY = UnityEngine.Random.Range(0, 4);		   //四方向検索して対象を探す
            for (var j = 0; j < 4; j++)
            {
                switch (startY)
                {
                    case 0:
                        // The first direction that SandMoveToCube accepts ends the search for this
                        // sand.
                        if (SandMoveToCube(cube, x, y, x, y - 1))
                            j = 99;
                        break;
                    case 1:
                        if (SandMoveToCube(cube, x, y, x, y + 1))
                            j = 99;
                        break;
                    case 2:
                        if (SandMoveToCube(cube, x, y, x + 1, y))
                            j = 99;
                        break;
                    case 3:
                        if (SandMoveToCube(cube, x, y, x - 1, y))
                            j = 99;
                        break;
                }
                startY++;
                if (startY >= 4)
                    startY = 0;
            }
        }
    }
	
    /// <summary>
    /// 为Musk获取随机水果
    /// </summary>
    /// <returns>The random fruit for musk.</returns>
    /// <param name="xCo">X co.</param>
    /// <param name="yCo">Y co.</param>
    public GameObject GetARandomFruitForMusk(out int xCo, out int yCo)
    {
        // 成功状态
        var success = false;
        // Up to 1000 random cells in the nine-row window are sampled. A cell is accepted when it
        // holds a cube that IsNonMuskCanMoveCube does not exclude.
        var cnt = 0;
        int x, y;
        x = y = 0;
        while (cnt < 1000)//判断执行次数
        {
            cnt++;
            x = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 9);
            y = UnityEngine.Random.Range(0, colum);
            if (_cubeData[x, y] == null) continue;
            var cube = _cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube;
            if (cube.IsNonMuskCanMoveCube()) continue;
            success = true;
            break;
        }

        // If sampling fails, allCubes is searched in enumeration order and the first acceptable
        // cube is returned; this cube may lie outside the window. If no cube is acceptable, the
        // method returns null with the last sampled coordinates in the out values.
        if (!success)
        {
            foreach (GameObject obj in allCubes) //検索
            {
                var cube = obj.GetComponent(typeof(GameCube)) as GameCube;
                if (cube.IsNonMuskCanMoveCube())
                    continue;
                xCo = cube.GetCOX();
                yCo = cube.GetCOY();
                return obj;
            }
        }
        else
        {
            // On stage 3 while stage3PowerFlag is set, a successful sample is replaced by row 1,
            // column 3, and that cell is returned without being tested. The fallback search does
            // not apply this override.
            if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag) //ステージ3&&パワー配布中の場合
            {
                x = 1;
                y = 3;
            }
            xCo = x;
            yCo = y;
            return _cubeData[x, y];
        }
        xCo = x;
        yCo = y;
        return null;
    }
	
    /// <summary>
    /// 猪随机果实
    /// </summary>
    /// <returns>The random fruit for piggy.</returns>
    /// <param name="xCo">X co.</param>
    /// <param name="yCo">Y co.</param>
    public GameObject GetARandomFruitForPiggy(out int xCo, out int yCo)
    {
        // 成功状态
        var b = false;
        var cnt = 0;
        int x, y;
        x = y = 0;
        // Same search as the musk version, except the test is IsNonPiggyCanMoveCube and there is
        // no stage override.
        while (cnt < 1000)//判断执行次数
        {
            cnt++;
            x = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 9);
            y = UnityEngine.Random.Range(0, colum);
            if (_cubeData[x, y] == null) continue;
            var cube = _cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube;
            if (cube.IsNonPiggyCanMoveCube()) continue;
            b = true;
            break;
        }
		
        // The fallback search runs in allCubes order only after all 1000 samples have failed, and
        // it returns null when no cube qualifies.
        if(!b)
        {
            foreach (GameObject obj in allCubes) //検索
            {
                var cube = obj.GetComponent(typeof(GameCube)) as GameCube;
                if (cube.IsNonPiggyCanMoveCube())
                    continue;
                xCo = cube.GetCOX();
                yCo = cube.GetCOY();
                return obj;
            }
        }
        else
        {
            xCo = x;
            yCo = y;
            return _cubeData[x, y];
        }
        xCo = x;
        yCo = y;
        return null;
    }
	
    /// <summary>
    /// 猪跳到方块
    /// </summary>
    /// <returns><c>true</c>, if To cube was piggyed, <c>false</c> otherwise.</returns>
    /// <param name="srcScript">Source script.</param>
    /// <param name="xCo">X co.</param>
    /// <param name="yCo">Y co.</param>
    /// <param name="tX">T x.</param>
    /// <param name="tY">T y.</param>
    public bool PiggyJumpToCube(GameCube srcScript, int xCo, int yCo, int tX, int tY)
    {
        // 判断着源/標的左面是否超檢索範圍內
        if (xCo < _currentWindowStartRow || xCo >= row)
            return false;
        // The range checks match the other ...ToCube helpers.
        if (yCo < 0 || yCo >= colum)
            return false;
        if (tX < _currentWindowStartRow || tX >= row)
            return false;
        if (tY < 0 || tY >= colum)
            return false;
		
        // 判断目标水果存在
        if (_cubeData[tX, tY] == null)	
            return false;

        // 判断目标是否可以停留在這裡
        var tCube = _cubeData[tX, tY].GetComponent(typeof(GameCube)) as GameCube;
        // A cube reported by IsNonPiggyCanMoveCube cannot take the piggy, and neither can a cube
        // that is moving, being destroyed or falling.
        if (tCube.IsNonPiggyCanMoveCube())
            return false;
        // 判断目标是否移动、消除状态中
        if(tCube.IsMoving() || tCube.IsDestroying() || tCube.IsFalling())
            return false;

        // The jump itself is carried out by the source cube; this method only validates and
        // returns true.
        srcScript.JumpPiggyToCube(tCube);
        return true;
    }
	
    /// <summary>
    /// 从一个方向上遮罩跳到一个立方体上
    /// </summary>
    /// <returns><c>true</c>, if To cube was muskjumped, <c>false</c> otherwise.</returns>
    /// <param name="srcScript">Source script.</param>
    /// <param name="xCo">X co.</param>
    /// <param name="yCo">Y co.</param>
    /// <param name="tX">T x.</param>
    /// <param name="tY">T y.</param>
    public bool MuskJumpToCube(GameCube srcScript, int xCo, int yCo, int tX, int tY)
    {
        // 判断着源/標的左面是否超檢索範圍內
        if (xCo < _currentWindowStartRow || xCo >= row)
            return false;
        // This helper repeats MuskMoveToCube's checks but calls MoveDMuskToCube instead of
        // MoveMuskToCube.
        if (yCo < 0 || yCo >= colum)
            return false;
        if (tX < _currentWindowStartRow || tX >= row)
            return false;
        if (tY < 0 || tY >= colum)
            return false;
		
        // 判斷目標水果存在
        if (_cubeData[tX, tY] == null)	
            return false;

        // 判斷目標是否可以停留在這裡
        var tCube = _cubeData[tX, tY].GetComponent(typeof(GameCube)) as GameCube;
        if (tCube.IsNonMuskCanMoveCube())
            return false;
        // 判斷目標是否移動、消除狀態中
        if(tCube.IsMoving() || tCube.IsDestroying() || tCube.IsFalling())
            return false;

        // The source cube performs the jump once the target passes every check.
        srcScript.MoveDMuskToCube(tCube);
        return true;
    }

    /// <summary>
    /// 检查DMusk的跳跃
    /// </summary>
    public void CheckDMuskJump()
    {
        GameCube cube;
        int x, y;
        ArrayList list = new ArrayList();
        // Every DMusk in allCubes is collected, not only those inside the window.
        foreach (GameObject obj in allCubes)
        {
            cube = obj.GetComponent(typeof(GameCube)) as GameCube;
            if (cube.IsDMusk())
            {
                list.Add(obj);
            }
        }

        if (list.Count <= 0) //なしの場合
            return;

        for (var i = 0; i < list.Count; i++)
        {
            cube = ((GameObject) list[i]).GetComponent(typeof(GameCube)) as GameCube;
            x = cube.GetCOX();
            y = cube.GetCOY();
            int xCo, yCo;
            // Each DMusk draws its own random target. When none exists, that DMusk is skipped.
            var obj = GetARandomFruitForMusk(out xCo, out yCo);
            if (obj == null) continue;
            // The result is ignored: if MuskJumpToCube rejects the target, for example because it
            // is falling, that DMusk stays put this turn.
            MuskJumpToCube(cube, x, y, xCo, yCo);
        }
    }

    /// <summary>
    /// 检查猪的跳跃
    /// </summary>
    public void CheckPiggyJump()
    {
        GameCube cube;
        int x, y;
        ArrayList list = new ArrayList();
        foreach (GameObject obj in allCubes)
        {
            cube = obj.GetComponent(typeof(GameCube)) as GameCube;
            // Only cubes for which IsPiggyCube3 returns true jump.
            if (cube.IsPiggyCube3())
            {
                list.Add(obj);
            }
        }

        if (list.Count <= 0) //なしの場合
            return;

        for (var i = 0; i < list.Count; i++)
        {
            cube = ((GameObject) list[i]).GetComponent(typeof(GameCube)) as GameCube;
            x = cube.GetCOX();
            y = cube.GetCOY();
            int xCo, yCo;
            // Each piggy draws its own random target. A rejected target from PiggyJumpToCube
            // simply means no jump for that piggy.
            var obj = GetARandomFruitForPiggy(out xCo, out yCo);
            if (obj == null) continue;
            PiggyJumpToCube(cube, x, y, xCo, yCo);
        }
    }
    
    /// <summary>
    /// 这是一个有效的果实
    /// 存在、类型不大于7
    /// </summary>
    /// <returns><c>true</c>, if valid fruit was ised, <c>false</c> otherwise.</returns>
    /// <param name="xCo">X co.</param>
    /// <param name="yCo">Y co.</param>
    public bool IsValidFruit(int xCo, int yCo)
    {
        // Bounds cover the whole grid, not the window; any coordinate outside it is not a valid
        // fruit.
        if (xCo < 0 || xCo >= row)
            return false;
        if (yCo < 0 || yCo >= colum)
            return false;
        // 脚本必须存在
        if (cubesScriptReflection[xCo, yCo] == null)
            return false;
        // Any type value of 7 or less, as returned by GetCubeType, counts as a fruit.
        if (cubesScriptReflection[xCo, yCo].GetCubeType() <= 7)
            return true;
        return false;
    }
	
    /// <summary>
    /// 是否有猪
    /// </summary>
    /// <returns><c>true</c>, if pigs was haved, <c>false</c> otherwise.</returns>
    public bool HavePigs()
    {
        // 破棄or愈合状態ならナシ
        if (DestroyingCubes || IsGameReiniting())
            return false;
        // ステージパワーモード以外はナシ
        if (StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_PIG)
            return false;
		
        // 列数を順に探索
        for (var i = _currentWindowStartRow; i < row; i++)
        {
            // The scan runs from the window's first row to the last grid row, and the first pig
            // found ends it.
            for (var j = 0; j < colum; j++)
            {
                // A cell counts only if its type reflection is above zero, its script exists and
                // IsPigCube returns true.
                if (cubesTypeReflection[i, j] <= 0 || cubesScriptReflection[i, j] == null || !cubesScriptReflection[i, j].IsPigCube()) continue;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 有球吗?
    /// </summary>
    public bool HaveBallSpot()
    {
        for (var i = _currentWindowStartRow; i < row; i++)
        {
            for (var j = 0; j < colum; j++)
            {
                // Uses the same cell test and row range as HavePigs, but checks IsBallSpotCube and
                // has no mode or state guards.
                if (cubesTypeReflection[i, j] <= 0 || cubesScriptReflection[i, j] == null || !cubesScriptReflection[i, j].IsBallSpotCube()) continue;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 摧毁所有的猪
    /// </summary>
    public void DestoryAllPigs()
    {
        // ステージパワーモード以外はナシ
        if (StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_PIG)
            return;
		
        // 列数を順に探索
        for (var i = _currentWindowStartRow; i < row; i++)
        {
            for (var j = 0; j < colum; j++)
            {
                // Cells with type 0 or less, or without a script, are skipped.
                if (cubesTypeReflection[i, j] <= 0 || cubesScriptReflection[i, j] == null) continue;
                cubesScriptReflection[i, j].IsPigCube();
            }
        }
    }
	
    /// <summary>
    /// 将列中的单元格区段移动到目标列
    /// </summary>
    /// <param name="srcCol">Source col.</param>
    /// <param name="startX">X开始.</param>
    /// <param name="endX">X结束.</param>
    /// <param name="destCol">目标列.</param>
    public void MoveColumSecToLeft(int srcCol, int startX, int endX, int destCol)
    {
        // Logs the source column, the row range and the destination column.
        Debug.Log("MoveColumSecToLeft  col[" + srcCol + "]-[" + startX + "," + endX + "] to destCol=" + destCol);
        // Rows are processed from endX down to startX. Each cube gets (i, destCol) as its
        // coordinate and starts a move with the argument 1f.
        for (var i = endX; i >= startX; i--)	
        {
            if (_cubeData[i, srcCol] == null)
                continue;
            var cube = _cubeData[i, srcCol].GetComponent(typeof(GameCube)) as GameCube;
            cube.SetGameCoordinate(i, destCol);
            cube.StartMove(1f);
            // The source cell is emptied in both grids before FallOneLevel is called for it.
            _cubeData[i, srcCol] = null;
            _data[i, srcCol] = 0;
            FallOneLevel(i, srcCol);
        }
    }

    /// <summary>
    /// 是否为空块
    /// </summary>
    /// <returns><c>true</c>, if empty block was ised, <c>false</c> otherwise.</returns>
    /// <param name="xCo">X co.</param>
    /// <param name="yCo">Y co.</param>
    public bool IsEmptyBlock(int xCo, int yCo)
    {
        // A coordinate outside the grid is never treated as empty.
        if (xCo < 0 || xCo >= row)
            return false;
        if (yCo < 0 || yCo >= colum)
            return false;
        // A cell is empty only when its _data value is 0, StageManager reports no block wall
        // there, and HaveCubeWithTarget is false.
        if (_data[xCo, yCo] == 0 && !StageManager.GetInstance().BackgroundBlockWall(xCo, yCo) && !HaveCubeWithTarget(xCo, yCo))
        {
// 与ターゲットがない場合
            return true;
        }
        return false;
    }

    /// <summary>
    /// 这是一个空列吗?
    /// </summary>
    /// <returns><c>true</c>, if emypt colum was ised, <c>false</c> otherwise.</returns>
    /// <param name="col">Col.</param>
    /// <param name="startX">X开始.</param>
    /// <param name="endX">X结束.</param>
    public bool IsEmyptColum(int col, int startX, int endX)
    {
        if (col < 0 || col >= colum)
            return false;
        // Both ends of the row range must lie in the nine-row window. For example, with
        // _currentWindowStartRow 4, rows 4 to 12 are allowed.
        if (startX < _currentWindowStartRow || startX >= _currentWindowStartRow + 9)
            return false;
        if (endX < _currentWindowStartRow || endX >= _currentWindowStartRow + 9)
            return false;

        // 判断列中每一个方块是否都是空的
        for (var i = startX; i <= endX; i++)	
        {
            if (!IsEmptyBlock(i, col))
                return false;
        }
        return true;
    }

    /// <summary>
    /// 这是一个有效的星星目标
    /// 存在、非锁链、非臭虫、非蛋，类型不大于7
    /// </summary>
    /// <returns><c>true</c>, if valid star was ised, <c>False</c> otherwise.</returns>
    /// <param name="xCo">X co.</param>
    /// <param name="yCo">Y co.</param>
    public bool IsValidStar(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
            return false;
        if (yCo < 0 || yCo >= colum)
            return false;
        // A cell with no script is rejected first, so the later tests can call into the script.
        if (cubesScriptReflection[xCo, yCo] == null)
            return false;
        if (cubesScriptReflection[xCo, yCo].IsChained())
            return false;
        if (cubesScriptReflection[xCo, yCo].IsBugCube())
            return false;
        if (cubesScriptReflection[xCo, yCo].IsEggCube())
            return false;
        // After the chain, bug and egg exclusions, the same type limit of 7 or less applies as in
        // IsValidFruit.
        if(cubesScriptReflection[xCo, yCo].GetCubeType() <= 7)
            return true;
        return false;
    }
	
    /// <summary>
    /// 猪复制判定
    /// </summary>
    public void CheckPigDuplicate()
    {
        // ステージパワーモード以外は判断しない
        if (StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_PIG)
            return;
		
        // 現在安定した豚配布
        if (HavePigs())
            return;
		
        // 要生成的猪数量
        var c = 0;
		
        // 不超过目标数量，最多3只
        if (StageManager.GetInstance().PigNum + 3 > StageManager.GetInstance().PigTarget)
        {
            // The spawn count is min(3, PigTarget - PigNum). With a target of 10 and 8 pigs, 8 + 3
            // > 10 gives 2; with 5 pigs it gives 3. When PigNum has reached PigTarget the count is
            // zero or negative and the loop does not run.
            c = StageManager.GetInstance().PigTarget - StageManager.GetInstance().PigNum;
        }
        else
        {
            c = 3;
        }

        for (var i = 0; i < c; i++)
        {
            int x, y;
            // Each spawn takes a cube from GetARandomFruit and reads its GameCube component
            // directly from the returned object.
            var cube = GetARandomFruit(out x, out y).GetComponent(typeof(GameCube)) as GameCube;
            // The cube is lowered 20 units in local y, becomes type 65 (the second argument is
            // false), and then starts a slow move.
            cube.transform.localPosition = new Vector3(cube.transform.localPosition.x,
                cube.transform.localPosition.y - 20.0f, cube.transform.localPosition.z);
            cube.SetCubeType(65, false);
            cube.StartMoveSlow();
        }
    }
}
