/*
 * Keeps a vertically scrolling board's visible window on the goals that remain. The grid
 * predicates take a (row, column) pair, return false when it is off the board or empty, and
 * otherwise ask the cube's GameCube script about its kind or state. CheckViewWindowMoving runs
 * only in gather mode. For each active gather goal it uses these predicates, or StageManager
 * background queries, to find the highest row that still holds a target. It then picks a lower
 * start row for the window. MoveViewWindowTo records that row and raises the slipping flag, and
 * SetViewWindowByY places the panels and their clip ranges for a given y offset.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
    #region StageMode and StageGoals functions
    
    /// <summary>
    /// Two lookup styles appear in this region: this group gates on cubesTypeReflection being
    /// positive and reads cubesScriptReflection, while the group starting at IsCubeFlower checks
    /// _cubeData for null and fetches GameCube with GetComponent on every call. xCo is checked
    /// against row and yCo against colum, so xCo is the row index.
    /// </summary>
    public bool IsCubeChainedSingle(int xCo,int yCo)
    {
        // Out-of-range coordinates return false rather than throwing, which lets the scans in
        // CheckViewWindowMoving probe any cell without checking bounds first.
        if (xCo < 0 || xCo >=  row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        // A type value of zero or below is treated as "no cube here", so the script array is never
        // read for such a cell.
        if (cubesTypeReflection[xCo, yCo] > 0)
        {            
            return cubesScriptReflection[xCo, yCo].IsChainedSingle();
        }
        return false;
    }

    public bool IsCubeMusked(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (cubesTypeReflection[xCo, yCo] > 0)
        {            
            return cubesScriptReflection[xCo, yCo].IsMusked();
        }
        return false;
    }
    public bool IsCubeSpreadIce(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            // IsCubeSpreadIce asks the musk-spread-ice state, the same query CubeSpreadIceNum
            // counts, not a separate ice flag.
            return cubesScriptReflection[xCo, yCo].IsMuskSpreadIce();
        }
        return false;
    }
    public bool IsCubeFixed(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            return cubesScriptReflection[xCo, yCo].IsFixedCube();
        }
        return false;
    }

    /// <summary>
    /// The Fixed, FixedAndCanNotDestroy and FixedAndCanDestroy predicates each pass the cell
    /// straight to their own GameCube query; this class does not combine them.
    /// </summary>
    public bool IsCubeFixedAndCanNotDestroy(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            return cubesScriptReflection[xCo, yCo].IsFixedCubeAndCanNotDestroy();
        }
        return false;
    }

    public bool IsCubeFixedAndCanDestroy(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            return cubesScriptReflection[xCo, yCo].IsFixedCubeAndCanDestroy();
        }
        return false;
    }
    public bool IsCubeEnemy(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            return cubesScriptReflection[xCo, yCo].IsEnemyCube();
        }
        return false;
    }
    public bool IsCubePiggy(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            return cubesScriptReflection[xCo, yCo].IsPiggyCube();
        }
        return false;
    }
    public bool IsCubeBall(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            return cubesScriptReflection[xCo, yCo].IsBallCube();
        }
        return false;
    }

    public bool IsCubeEggy(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            return cubesScriptReflection[xCo, yCo].IsEggyCube();
        }
        return false;
    }

    public bool IsCubeUFO(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            return cubesScriptReflection[xCo, yCo].IsUFOCube();
        }
        return false;
    }
    public bool IsCubeHat(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            return cubesScriptReflection[xCo, yCo].IsHatCube();
        }
        return false;
    }
    public bool IsCubeFoam(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            return cubesScriptReflection[xCo, yCo].IsFoamCube();
        }
        return false;
    }
    public bool IsCubeFoamFix(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            return cubesScriptReflection[xCo, yCo].IsFoamCubeFix();
        }
        return false;
    }
    public bool IsCubeMushroom(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            return cubesScriptReflection[xCo, yCo].IsMushroomCube();
        }
        return false;
    }
    public bool IsCubeCloudWall(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            return cubesScriptReflection[xCo, yCo].IsCloudWallCube();
        }
        return false;
    }

    /// <summary>
    /// From here on, a cell counts as empty when its _cubeData entry is null, not when a type value
    /// is zero.
    /// </summary>
    public bool IsCubeFlower(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (_cubeData[xCo, yCo] == null)
        {
            return false;
        }
        // The cast with 'as' yields null when the object carries no GameCube component; the next
        // line relies on every non-null cell having one.
        GameCube gameCubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return gameCubeScript.IsFlowerCube();
    }
    public bool IsCubeCandyPot(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (_cubeData[xCo, yCo] == null)
        {
            return false;
        }
        GameCube gameCubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return gameCubeScript.IsCandyPotCube();
    }
    public bool IsCubeWasher(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (_cubeData[xCo, yCo] == null)
        {
            return false;
        }
        GameCube gameCubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return gameCubeScript.IsWasherCube();
    }
    public bool IsCubeSoap(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (_cubeData[xCo, yCo] == null)
        {
            return false;
        }
        GameCube gameCubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return gameCubeScript.IsSoapCube();
    }
    public bool IsCubeTrapped(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (_cubeData[xCo, yCo] == null)
        {
            return false;
        }
        GameCube gameCubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        // Reads the Trapped property directly rather than calling a query method like its
        // neighbours.
        return gameCubeScript.Trapped;
    }
    public bool IsCube6(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (_cubeData[xCo, yCo] == null)
        {
            return false;
        }
        GameCube gameCubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        // True only when GetCubeType reports exactly 6; the goal check IsGatherCube6 scans for
        // this value.
        return gameCubeScript.GetCubeType()==6;
    }
    public bool IsCubePumpkin(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (_cubeData[xCo, yCo] == null)
        {
            return false;
        }
        GameCube gameCubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return gameCubeScript.IsPumpkinCube();
    }
    public bool IsCubeHoneyPot(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;
        if (_cubeData[xCo, yCo] == null)
        {
            return false;
        }
        GameCube gameCubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return gameCubeScript.IsHoneyPotCube();
    }
    /// <summary>
    /// Counts across allCubes, not across the grid arrays, so the total reflects whatever that
    /// collection holds at call time.
    /// </summary>
    public int CubeEnemyNum()
    {
        int totalNum = 0;
        foreach (GameObject gameCubeObject in allCubes)
        {
            GameCube gameCubeScript = gameCubeObject.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCubeScript.IsEnemyCube())
            {
                totalNum++;
            }
        }
        return totalNum;
    }
    public int CubeSpreadIceNum()
    {
        int totalNum = 0;
        // When allCubes has not been created yet, the count is 0 instead of an iteration over
        // null.
        if (allCubes == null)
        {
            return totalNum;
        }
        foreach (GameObject gameCubeObject in allCubes)
        {
            GameCube gameCubeScript = gameCubeObject.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCubeScript.IsMuskSpreadIce())
            {
                totalNum++;
            }
        }
        return totalNum;
    }
    /// <summary>
    /// Like CubeEnemyNum, every entry in allCubes is expected to carry a GameCube component, since
    /// the result of the cast is used without a null check.
    /// </summary>
    public int CubePiggyNum()
    {
        int totalNum = 0;
        foreach (GameObject gameCubeObject in allCubes)
        {
            GameCube gameCubeScript = gameCubeObject.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCubeScript.IsPiggyCube())
            {
                totalNum++;               
            }
        }
        return totalNum;
    }

    #endregion
    // ############################################
    #region  ViewWindowMoving function

    public int CurrentWindowStartRow
    {
        get
        {
            return _currentWindowStartRow;
        }
    }
    /// <summary>
    /// The top row is the start row plus 9. With a start row of 3 this returns 12, which matches
    /// the nine-row window height used throughout this region.
    /// </summary>
    public int CurrentTopRow
    {
        get
        {
            return _currentWindowStartRow + 9;
        }
    }

    /// <summary>
    /// Nothing is done while a move is already in progress, so a new target never interrupts a
    /// slide. The method works in several steps. Each active gather goal is scanned from the top
    /// row (row - 1) down, column by column. The first hit gives the highest row that still holds
    /// that goal's target. Five is subtracted from that row and the result is clamped at 0, and the
    /// largest value across all goals is kept.
    /// </summary>
    public void CheckViewWindowMoving()
    {
        if (IsViewWindowMoving())
        {
            return;
        }
        // targetStartRowMax starts at 0. If no active goal finds a target, the window is sent to
        // row 0 whenever it currently starts above it.
        int targetRow = 0;
        int targetStartRowMax = 0;
        int stageMode = StageManager.GetInstance().StageMode;

        // Every non-gather stage mode leaves the window where it is.
        if (stageMode != StageManager.STAGE_MODE_GATHER)
        {
            return;
        }
        if (StageManager.GetInstance().IsGatherMud())
        {
            // Example: row = 15 and the highest mud cell is in row 12. targetRow becomes 7, so the
            // window would start at row 7 and show rows 7 through 16, with the mud in its upper
            // part.
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (StageManager.GetInstance().BackgroundMudAll(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        // Setting i to -1 and j to 100 ends both loops after the first hit. The
                        // j++ then makes j 101, which exits the inner loop as long as colum is at
                        // most 101, and i-- makes i -2, which exits the outer loop. Each block
                        // below uses the same trick, so only the highest matching row counts.
                        i = -1;
                        j = 100;
                    }
                }
            }
        }                    
        // Because each goal block only raises targetStartRowMax, the order of these blocks does
        // not change the result; the goal whose target sits highest decides.
        if (StageManager.GetInstance().IsGatherPao())
        {
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (StageManager.GetInstance().BackgroundFramePaoAll(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        i = -1;
                        j = 100;
                    }
                }
            }
        }
        // Chain, mushroom, foam, enemy and the other cube-based goals use the bounds-checked
        // predicates above; mud, pao and sand use background queries on StageManager instead.
        if (StageManager.GetInstance().IsGatherChain())
        {
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (IsCubeChainedSingle(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        i = -1;
                        j = 100;
                    }
                }
            }
        }
        if (StageManager.GetInstance().IsGatherMushroom())
        {
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (IsCubeMushroom(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        i = -1;
                        j = 100;
                    }
                }
            }
        }
        if (StageManager.GetInstance().IsGatherFoam())
        {
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (IsCubeFoam(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        i = -1;
                        j = 100;
                    }
                }
            }
        }
        if (StageManager.GetInstance().IsGatherFoamFix())
        {
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (IsCubeFoamFix(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        i = -1;
                        j = 100;
                    }
                }
            }
        }
        if (StageManager.GetInstance().IsGatherEnemy())
        {
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (IsCubeEnemy(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        i = -1;
                        j = 100;
                    }
                }
            }
        }
        if (StageManager.GetInstance().IsGatherBall())
        {
            // Ball cubes only steer the window while HaveBallSpot returns false; otherwise this
            // goal contributes nothing to targetStartRowMax.
            if (!HaveBallSpot())
            {
                for (int i = row - 1; i >= 0; i--)
                {
                    for (int j = 0; j < colum; j++)
                    {
                        if (IsCubeBall(i, j))
                        {
                            targetRow = i;
                            targetRow -= 5;
                            if (targetRow < 0)
                            {
                                targetRow = 0;
                            }
                            if (targetRow > targetStartRowMax)
                            {
                                targetStartRowMax = targetRow;
                            }
                            i = -1;
                            j = 100;
                        }
                    }
                }
            }
        }
        if (StageManager.GetInstance().IsGatherEggy())
        {
            // Likewise, eggy cubes are only searched while StageData reports no eggy pot.
            if (!StageData.GetInstance().HaveEggyPot())
            {
                for (int i = row - 1; i >= 0; i--)
                {
                    for (int j = 0; j < colum; j++)
                    {
                        if (IsCubeEggy(i, j))
                        {
                            targetRow = i;
                            targetRow -= 5;
                            if (targetRow < 0)
                            {
                                targetRow = 0;
                            }
                            if (targetRow > targetStartRowMax)
                            {
                                targetStartRowMax = targetRow;
                            }
                            i = -1;
                            j = 100;
                        }
                    }
                }
            }
        }
        if (StageManager.GetInstance().IsGatherPiggy())
        {
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (IsCubePiggy(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        i = -1;
                        j = 100;
                    }
                }
            }
        }
        if (StageManager.GetInstance().IsGatherUFO())
        {
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (IsCubeUFO(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        i = -1;
                        j = 100;
                    }
                }
            }
        }
        if (StageManager.GetInstance().IsGatherMusk())
        {
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (IsCubeMusked(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        i = -1;
                        j = 100;
                    }
                }
            }
        }
        if (StageManager.GetInstance().IsGatherSpreadIce())
        {
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (IsCubeSpreadIce(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        i = -1;
                        j = 100;
                    }
                }
            }
        }
        if (StageManager.GetInstance().IsGatherCandy())
        {
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (IsCubeCandyPot(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        i = -1;
                        j = 100;
                    }
                }
            }
        }
        if (StageManager.GetInstance().IsGatherFlower())
        {
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (IsCubeFlower(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        i = -1;
                        j = 100;
                    }
                }
            }
        }

        if (StageManager.GetInstance().IsGatherCube6())
        {
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (IsCube6(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        i = -1;
                        j = 100;
                    }
                }
            }
        }
        if (StageManager.GetInstance().IsGatherTrapped())
        {
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (IsCubeTrapped(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        i = -1;
                        j = 100;
                    }
                }
            }
        }
        if (StageManager.GetInstance().IsGatherSand())
        {
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < colum; j++)
                {
                    if (StageManager.GetInstance().BackgroundFrameSandAll(i, j))
                    {
                        targetRow = i;
                        targetRow -= 5;
                        if (targetRow < 0)
                        {
                            targetRow = 0;
                        }
                        if (targetRow > targetStartRowMax)
                        {
                            targetStartRowMax = targetRow;
                        }
                        i = -1;
                        j = 100;
                    }
                }
            }
        }
        // The window is only ever moved downward here, when the computed start is below the
        // current one. If the goals' highest target would need a higher window, nothing happens.
        // Example: current start 10 and target 7 starts a move to 7; a target of 12 is ignored.
        if (targetStartRowMax < _currentWindowStartRow)
        {
            MoveViewWindowTo(targetStartRowMax);
        }       
    }        
    /// <summary>
    /// The startup move runs only until gameInitFinished is set, which makes repeated calls after
    /// initialisation do nothing.
    /// </summary>
    public void CheckStartupViewWindowMove()
    {
        if (!gameInitFinished)
        {
            StartupViewWindowMove();
        }
    }
    /// <summary>
    /// When the board has nine rows or fewer, it fits in the window with no scrolling. In that case
    /// initialisation is finished at once, the pig-duplicate and empty-cube checks run, and a
    /// switchability check is queued with its frame counter reset to 0.
    /// </summary>
    public void StartupViewWindowMove()
    {
        if (row <= 9)
        {
            gameInitFinished = true;
            CheckPigDuplicate(); 
            CheckEmptyCubeAll();
            _pendingCheckIfCanSwitch = true;
            _pendingCheckFrameIndex = 0;            
        }
        else
        {
            // Taller boards start by sliding to the top nine rows. Example: row = 15 gives start
            // row 6, showing rows 6 through 14. No completion step runs in this branch, so
            // gameInitFinished stays false and CheckStartupViewWindowMove keeps calling this
            // method.
            MoveViewWindowTo(row - 9);
        }
    }
    /// <summary>
    /// Both branches put the window at the bottom, with start row 0 and y offset 0, whatever the
    /// board height. The panel position is then captured as _orignalPosition after SetViewWindowByY
    /// has placed it.
    /// </summary>
    public void InitViewWindow()
    {
        if (row <= 9)
        {            
            SetViewWindowByY(0);
            _currentWindowStartRow = 0;            
        }
        else
        {
                        
            SetViewWindowByY(0);
            _currentWindowStartRow = 0;
        }
        _orignalPosition = _gamePanel.transform.localPosition;
    }
    /// <summary>
    /// A call with the current start row returns at once. The default argument of -1 means "the top
    /// of the board" for tall boards, and it can only match the current row if that row is itself
    /// -1.
    /// </summary>
    public void MoveViewWindowTo(int startIndex = -1)
    {
        if (startIndex == _currentWindowStartRow)
        {
            return;
        }
        // Short boards have nowhere to scroll. The window snaps to offset 0, CheckDisappearAll
        // runs immediately, and the slipping flag is cleared, so no animated move is started.
        if (row <= 9)
        {            
            SetViewWindowByY(0);
            // This log prints the start row from before it is reset to 0 on the next line.
            Debug.Log("MoveViewWindowTo 1 _currentWindowStartRow=" + _currentWindowStartRow);
            _currentWindowStartRow = 0;
            CheckDisappearAll();
            _viewWindowSlipping = false;
        }
        else
        {
            // A negative index selects row - 9, the highest start that still shows the top row.
            // Example: row = 20 gives 11. Other values are stored as given, with no range check.
            if (startIndex < 0)
            {
                _currentWindowStartRow = row - 9;
            }
            else
            {
                // _currentWindowStartRow is set to the destination before any motion happens.
                // CurrentWindowStartRow and CurrentTopRow therefore report where the window is
                // heading while _viewWindowSlipping is true.
                _currentWindowStartRow = startIndex;
            }
            // This method moves no panels itself. It only sets the slipping flag and resets
            // viewWindowSpeed to VIEW_WINDOW_MOVE_INIT_SPEED, which IsViewWindowMoving then
            // reports as an active move.
            _viewWindowSlipping = true;
            viewWindowSpeed = VIEW_WINDOW_MOVE_INIT_SPEED;
        }
    }
    /// <summary>
    /// Positions all board panels for a vertical offset and keeps their clip regions fixed on
    /// screen. For tall boards, each panel's local y becomes yPos and its clipRange y becomes -yPos
    /// plus half of nine tile heights. The two add up to that same half-height constant whatever
    /// yPos is.
    /// </summary>
    private void SetViewWindowByY(float yPos)
    {
        // For boards of nine rows or fewer, yPos is ignored. Only the clip ranges are set, to half
        // of nine tile heights, and the panels keep their positions. Example: tileHeight = 80
        // gives a clip y of 360.
        if ( row <= 9)
        {
            _gamePanel.clipRange = new Vector4(_gamePanel.clipRange.x, 9 * tileHeight / 2, _gamePanel.clipRange.z, _gamePanel.clipRange.w);
            

            _backgroundPanel.clipRange = new Vector4(_backgroundPanel.clipRange.x, 9 * tileHeight / 2, _backgroundPanel.clipRange.z, _backgroundPanel.clipRange.w);
            _backgroundTilePanel.clipRange = new Vector4(_backgroundTilePanel.clipRange.x, 9 * tileHeight / 2, _backgroundTilePanel.clipRange.z, _backgroundTilePanel.clipRange.w);
            // The unchanged position is recorded so code that reads _orignalPosition sees the
            // current resting place.
            _orignalPosition = _gamePanel.transform.localPosition;
        }
        else
        {
            // The power panel moves with the game panel, but its clip range is not adjusted here,
            // unlike the other three panels.
            _gamePanel.transform.localPosition = new Vector3(_gamePanel.transform.localPosition.x, yPos, _gamePanel.transform.localPosition.z);
            _powerPanel.transform.localPosition = new Vector3(_powerPanel.transform.localPosition.x, yPos, _powerPanel.transform.localPosition.z);
            // Example: tileHeight = 80 and yPos = -400 give a clip y of 760. Moving the panel down
            // by 400 while raising its clip center by 400 keeps the visible band where it was, so
            // different rows slide into view.
            _gamePanel.clipRange = new Vector4(_gamePanel.clipRange.x, -yPos + 9 * tileHeight / 2, _gamePanel.clipRange.z, _gamePanel.clipRange.w);

            _backgroundPanel.transform.localPosition = new Vector3(_backgroundPanel.transform.localPosition.x, yPos, _backgroundPanel.transform.localPosition.z);
            _backgroundPanel.clipRange = new Vector4(_backgroundPanel.clipRange.x, -yPos + 9 * tileHeight / 2, _backgroundPanel.clipRange.z, _backgroundPanel.clipRange.w);
            _backgroundTilePanel.transform.localPosition = new Vector3(_backgroundTilePanel.transform.localPosition.x, yPos, _backgroundTilePanel.transform.localPosition.z);
            _backgroundTilePanel.clipRange = new Vector4(_backgroundTilePanel.clipRange.x, -yPos + 9 * tileHeight / 2, _backgroundTilePanel.clipRange.z, _backgroundTilePanel.clipRange.w);

            // The resting position is refreshed after every move, so _orignalPosition always
            // reflects the last offset applied here.
            _orignalPosition = _gamePanel.transform.localPosition;
        }
        
        
    }
    
    /// <summary>
    /// Returns the flag set by MoveViewWindowTo. CheckViewWindowMoving checks it first, so while it
    /// is true no new target is chosen.
    /// </summary>
    public bool IsViewWindowMoving()
    {        
        return _viewWindowSlipping;
    }
    #endregion
}
