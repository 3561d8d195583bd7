/*
 * Plays the timed visual effects for the fish powers and routes requests to destroy or convert
 * single board cells to their cube scripts. Each public Invoke method stores its coordinates in
 * shared fpx/fpy fields and starts a coroutine by name. That coroutine copies the fields into
 * locals before its first yield, and Unity runs a coroutine up to its first yield inside
 * StartCoroutine, so a second call cannot change a run already started. fishPowerDisplayCount goes
 * up when an effect starts and down after its last wait, so it is nonzero while any fish effect is
 * playing. The cell helpers accept only rows in the nine-row window starting at
 * _currentWindowStartRow, and several of them mark backgroundBlockDestroyFlag so a cell is hit
 * once until ResetBackgroundBlockFlags clears it.
 */
using UnityEngine;
using System.Collections;
using System;

public partial class GameEngine : MonoBehaviour {

    /// <summary>
    /// Stores the five cell coordinates in the shared fpx/fpy fields for InvokeFishPowerCrossAtCo
    /// to read. The effect is centred on (x1, y1).
    /// </summary>
    public void InvokeFishPowerCrossAt(int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4, int x5, int y5)
    {
        fpx1 = x1;
        fpx2 = x2;
        fpx3 = x3;
        fpx4 = x4;
        fpx5 = x5;
        fpy1 = y1;
        fpy2 = y2;
        fpy3 = y3;
        fpy4 = y4;
        fpy5 = y5;
        // The coroutine is started by its string name, so renaming InvokeFishPowerCrossAtCo
        // without changing this string stops the effect from starting.
        StartCoroutine("InvokeFishPowerCrossAtCo");
    }

    private IEnumerator InvokeFishPowerCrossAtCo()
    {
        // Copies the shared fields before the first yield. A later Invoke call overwrites fpx/fpy,
        // but that cannot change the cells this run uses.
        int x1 = fpx1;
        int x2 = fpx2;
        int x3 = fpx3;
        int x4 = fpx4;
        int x5 = fpx5;
        int y1 = fpy1;
        int y2 = fpy2;
        int y3 = fpy3;
        int y4 = fpy4;
        int y5 = fpy5;
        // Must be balanced by the decrement at the end of the coroutine. Stopping the coroutine
        // early would leave the count raised.
        fishPowerDisplayCount++;
        GameObject fp1 = (GameObject)Instantiate(fishPowerPrefab_4_1);
        fp1.transform.parent = _powerPanel.transform;
        fp1.transform.localPosition = GetCubePosition(x1, y1);
        yield return new WaitForSeconds(0.08f);
        int nup;
        // Two bursts of ten particles each, five of each prefab, all sent toward the origin cell.
        // The bursts are 0.08 seconds apart.
        for (nup = 0; nup < 5; nup++)
        {
            GameObject fpcp1 = (GameObject)Instantiate(fishPowerPrefab_4_2_2);
            fpcp1.transform.parent = _powerPanel.transform;
            FishPower_4_2_2 fpcps = fpcp1.GetComponent(typeof(FishPower_4_2_2)) as FishPower_4_2_2;
            fpcps.SetTarget(GetCubePosition(x1, y1));
        }
        for (nup = 0; nup < 5; nup++)
        {
            GameObject fpcp2 = (GameObject)Instantiate(fishPowerPrefab_4_2_1);
            fpcp2.transform.parent = _powerPanel.transform;
            FishPower_4_2_1 fpcps = fpcp2.GetComponent(typeof(FishPower_4_2_1)) as FishPower_4_2_1;
            fpcps.SetTarget(GetCubePosition(x1, y1));
        }
        yield return new WaitForSeconds(0.08f);
        for (nup = 0; nup < 5; nup++)
        {
            GameObject fpcp1 = (GameObject)Instantiate(fishPowerPrefab_4_2_2);
            fpcp1.transform.parent = _powerPanel.transform;
            FishPower_4_2_2 fpcps = fpcp1.GetComponent(typeof(FishPower_4_2_2)) as FishPower_4_2_2;
            fpcps.SetTarget(GetCubePosition(x1, y1));
        }
        for (nup = 0; nup < 5; nup++)
        {
            GameObject fpcp2 = (GameObject)Instantiate(fishPowerPrefab_4_2_1);
            fpcp2.transform.parent = _powerPanel.transform;
            FishPower_4_2_1 fpcps = fpcp2.GetComponent(typeof(FishPower_4_2_1)) as FishPower_4_2_1;
            fpcps.SetTarget(GetCubePosition(x1, y1));
        }
        yield return new WaitForSeconds(0.1f);
        GameObject fp1c1 = (GameObject)Instantiate(fishPowerPrefab_c_1);
        fp1c1.transform.parent = _powerPanel.transform;
        fp1c1.transform.localPosition = GetCubePosition(x1, y1);
        yield return new WaitForSeconds(0.12f);
        // Walks the first coordinate along column y1 and skips the origin cell. With origin (3, 2)
        // it visits (0, 2), (1, 2), (2, 2), (4, 2) and so on up to row - 1. Only cubes whose type
        // the stage lists as a gather type get the effect and an OutputNum increment.
        for (int i = 0; i < row; i++)
        {
            if (i != x1)
            {
                GameCube cubeScript = GetCubeScriptWithTarget(i, y1);
                if (cubeScript != null && StageManager.GetInstance().CubeTypeInGather(cubeScript.GetCubeType()))
                {
                    GameObject fps1 = (GameObject)Instantiate(fishPowerPrefab_4_1);
                    fps1.transform.parent = _powerPanel.transform;
                    fps1.transform.localPosition = GetCubePosition(i, y1);
                    cubeScript.OutputNum++;
                }
            }
        }

        // Same pass along the second coordinate at fixed x1, covering 0 to colum - 1 except y1.
        // Together with the loop above it forms the cross.
        for (int j = 0; j < colum; j++)
        {
            if (j != y1)
            {
                GameCube cubeScript = GetCubeScriptWithTarget(x1, j);
                if (cubeScript != null && StageManager.GetInstance().CubeTypeInGather(cubeScript.GetCubeType()))
                {
                    GameObject fps1 = (GameObject)Instantiate(fishPowerPrefab_4_1);
                    fps1.transform.parent = _powerPanel.transform;
                    fps1.transform.localPosition = GetCubePosition(x1, j);
                    cubeScript.OutputNum++;
                }
            }
        }

        // The wait comes before the decrement, so fishPowerDisplayCount still counts this effect
        // while its last spawned objects play.
        yield return new WaitForSeconds(0.3f);
        fishPowerDisplayCount--;
    }

    /// <summary>
    /// Like InvokeFishPowerCrossAt, this stores the five cells in the shared fields. It also keeps
    /// tt in disType, the cube type that the coroutine's projectiles target.
    /// </summary>
    public void InvokeFishPower5At(int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4, int x5, int y5, int tt)
    {
        fpx1 = x1;
        fpx2 = x2;
        fpx3 = x3;
        fpx4 = x4;
        fpx5 = x5;
        fpy1 = y1;
        fpy2 = y2;
        fpy3 = y3;
        fpy4 = y4;
        fpy5 = y5;
        disType = tt;
        StartCoroutine("InvokeFishPower5AtCo");
    }

    private IEnumerator InvokeFishPower5AtCo()
    {
        int x1 = fpx1;
        int x2 = fpx2;
        int x3 = fpx3;
        int x4 = fpx4;
        int x5 = fpx5;
        int y1 = fpy1;
        int y2 = fpy2;
        int y3 = fpy3;
        int y4 = fpy4;
        int y5 = fpy5;
        // Paired with the decrement after the final 1.2 second wait.
        fishPowerDisplayCount++;
        // A marker effect at each of the five source cells. All later effects start from (x1, y1).
        GameObject fp1 = (GameObject)Instantiate(fishPowerPrefab_4_1);
        fp1.transform.parent = _powerPanel.transform;
        fp1.transform.localPosition = GetCubePosition(x1, y1);
        GameObject fp2 = (GameObject)Instantiate(fishPowerPrefab_4_1);
        fp2.transform.parent = _powerPanel.transform;
        fp2.transform.localPosition = GetCubePosition(x2, y2);
        GameObject fp3 = (GameObject)Instantiate(fishPowerPrefab_4_1);
        fp3.transform.parent = _powerPanel.transform;
        fp3.transform.localPosition = GetCubePosition(x3, y3);
        GameObject fp4 = (GameObject)Instantiate(fishPowerPrefab_4_1);
        fp4.transform.parent = _powerPanel.transform;
        fp4.transform.localPosition = GetCubePosition(x4, y4);
        GameObject fp5 = (GameObject)Instantiate(fishPowerPrefab_4_1);
        fp5.transform.parent = _powerPanel.transform;
        fp5.transform.localPosition = GetCubePosition(x5, y5);
        yield return new WaitForSeconds(0.08f);
        GameObject fpc1 = (GameObject)Instantiate(fishPowerPrefab_5_1);
        fpc1.transform.parent = _powerPanel.transform;
        fpc1.transform.localPosition = GetCubePosition(x1, y1);
        yield return new WaitForSeconds(0.1f);
        GameObject fpcp = (GameObject)Instantiate(fishPowerPrefab_5_2);
        fpcp.transform.parent = _powerPanel.transform;
        fpcp.transform.localPosition = GetCubePosition(x1, y1);
        // Sends one FishPower_5_4 projectile from (x1, y1) to every cube of type disType whose row
        // is inside the visible nine-row window. For example, with _currentWindowStartRow 4 it
        // accepts rows 4 through 12.
        foreach (GameObject i in allCubes)
        {
            GameCube cubeScript = i.GetComponent(typeof(GameCube)) as GameCube;
            if (cubeScript.GetCubeType() == disType && cubeScript.GetCOX() >= _currentWindowStartRow && cubeScript.GetCOX() < _currentWindowStartRow + 9)
            {
                // A cube is skipped if it sits on any of the five source cells. Each clause fails
                // only when both coordinates match, so a cube at (x2, y2) is excluded but one at
                // (x2, y2 + 1) is not.
                if ((cubeScript.GetCOX() != x1 || cubeScript.GetCOY() != y1) &&
               (cubeScript.GetCOX() != x2 || cubeScript.GetCOY() != y2) &&
               (cubeScript.GetCOX() != x3 || cubeScript.GetCOY() != y3) &&
               (cubeScript.GetCOX() != x4 || cubeScript.GetCOY() != y4) &&
               (cubeScript.GetCOX() != x5 || cubeScript.GetCOY() != y5))
                {
                    GameObject fpc = (GameObject)Instantiate(fishPowerPrefab_5_4);
                    fpc.transform.parent = _powerPanel.transform;
                    fpc.transform.localPosition = GetCubePosition(x1, y1);
                    FishPower_5_4 fcs = fpc.GetComponent(typeof(FishPower_5_4)) as FishPower_5_4;
                    fcs.SetTargetCube(cubeScript);
                }
            }
        }
        yield return new WaitForSeconds(0.15f);
        // Thirteen FishPower_5_3 effects are stacked on the origin, all with the same start size,
        // alpha step and phase frames. The first four use rotations 0, 90, 180 and 270 with end
        // size (340, 400). The other nine use rotations 30 to 330 with end size (200, 320).
        GameObject fps1 = (GameObject)Instantiate(fishPowerPrefab_5_3);
        fps1.transform.parent = _powerPanel.transform;
        fps1.transform.localPosition = GetCubePosition(x1, y1);
        FishPower_5_3 fss1 = fps1.GetComponent(typeof(FishPower_5_3)) as FishPower_5_3;
        fss1.SetStartSize(60, 16);
        fss1.SetAlphaStep(0.04f);
        fss1.SetPhaseFrame(14, 20);
        fss1.SetEndSize(340, 400);
        fss1.SetStartRotation(0);

        GameObject fps2 = (GameObject)Instantiate(fishPowerPrefab_5_3);
        fps2.transform.parent = _powerPanel.transform;
        fps2.transform.localPosition = GetCubePosition(x1, y1);
        FishPower_5_3 fss2 = fps2.GetComponent(typeof(FishPower_5_3)) as FishPower_5_3;
        fss2.SetStartSize(60, 16);
        fss2.SetAlphaStep(0.04f);
        fss2.SetPhaseFrame(14, 20);
        fss2.SetEndSize(340, 400);
        fss2.SetStartRotation(90);

        GameObject fps3 = (GameObject)Instantiate(fishPowerPrefab_5_3);
        fps3.transform.parent = _powerPanel.transform;
        fps3.transform.localPosition = GetCubePosition(x1, y1);
        FishPower_5_3 fss3 = fps3.GetComponent(typeof(FishPower_5_3)) as FishPower_5_3;
        fss3.SetStartSize(60, 16);
        fss3.SetAlphaStep(0.04f);
        fss3.SetPhaseFrame(14, 20);
        fss3.SetEndSize(340, 400);
        fss3.SetStartRotation(180);

        GameObject fps4 = (GameObject)Instantiate(fishPowerPrefab_5_3);
        fps4.transform.parent = _powerPanel.transform;
        fps4.transform.localPosition = GetCubePosition(x1, y1);
        FishPower_5_3 fss4 = fps4.GetComponent(typeof(FishPower_5_3)) as FishPower_5_3;
        fss4.SetStartSize(60, 16);
        fss4.SetAlphaStep(0.04f);
        fss4.SetPhaseFrame(14, 20);
        fss4.SetEndSize(340, 400);
        fss4.SetStartRotation(270);

        GameObject fps5 = (GameObject)Instantiate(fishPowerPrefab_5_3);
        fps5.transform.parent = _powerPanel.transform;
        fps5.transform.localPosition = GetCubePosition(x1, y1);
        FishPower_5_3 fss5 = fps5.GetComponent(typeof(FishPower_5_3)) as FishPower_5_3;
        fss5.SetStartSize(60, 16);
        fss5.SetAlphaStep(0.04f);
        fss5.SetPhaseFrame(14, 20);
        fss5.SetEndSize(200, 320);
        fss5.SetStartRotation(30);

        GameObject fps6 = (GameObject)Instantiate(fishPowerPrefab_5_3);
        fps6.transform.parent = _powerPanel.transform;
        fps6.transform.localPosition = GetCubePosition(x1, y1);
        FishPower_5_3 fss6 = fps6.GetComponent(typeof(FishPower_5_3)) as FishPower_5_3;
        fss6.SetStartSize(60, 16);
        fss6.SetAlphaStep(0.04f);
        fss6.SetPhaseFrame(14, 20);
        fss6.SetEndSize(200, 320);
        fss6.SetStartRotation(60);

        GameObject fps7 = (GameObject)Instantiate(fishPowerPrefab_5_3);
        fps7.transform.parent = _powerPanel.transform;
        fps7.transform.localPosition = GetCubePosition(x1, y1);
        FishPower_5_3 fss7 = fps7.GetComponent(typeof(FishPower_5_3)) as FishPower_5_3;
        fss7.SetStartSize(60, 16);
        fss7.SetAlphaStep(0.04f);
        fss7.SetPhaseFrame(14, 20);
        fss7.SetEndSize(200, 320);
        fss7.SetStartRotation(120);

        GameObject fps8 = (GameObject)Instantiate(fishPowerPrefab_5_3);
        fps8.transform.parent = _powerPanel.transform;
        fps8.transform.localPosition = GetCubePosition(x1, y1);
        FishPower_5_3 fss8 = fps8.GetComponent(typeof(FishPower_5_3)) as FishPower_5_3;
        fss8.SetStartSize(60, 16);
        fss8.SetAlphaStep(0.04f);
        fss8.SetPhaseFrame(14, 20);
        fss8.SetEndSize(200, 320);
        fss8.SetStartRotation(150);

        GameObject fps9 = (GameObject)Instantiate(fishPowerPrefab_5_3);
        fps9.transform.parent = _powerPanel.transform;
        fps9.transform.localPosition = GetCubePosition(x1, y1);
        FishPower_5_3 fss9 = fps9.GetComponent(typeof(FishPower_5_3)) as FishPower_5_3;
        fss9.SetStartSize(60, 16);
        fss9.SetAlphaStep(0.04f);
        fss9.SetPhaseFrame(14, 20);
        fss9.SetEndSize(200, 320);
        fss9.SetStartRotation(210);

        GameObject fps10 = (GameObject)Instantiate(fishPowerPrefab_5_3);
        fps10.transform.parent = _powerPanel.transform;
        fps10.transform.localPosition = GetCubePosition(x1, y1);
        FishPower_5_3 fss10 = fps10.GetComponent(typeof(FishPower_5_3)) as FishPower_5_3;
        fss10.SetStartSize(60, 16);
        fss10.SetAlphaStep(0.04f);
        fss10.SetPhaseFrame(14, 20);
        fss10.SetEndSize(200, 320);
        fss10.SetStartRotation(240);

        GameObject fps11 = (GameObject)Instantiate(fishPowerPrefab_5_3);
        fps11.transform.parent = _powerPanel.transform;
        fps11.transform.localPosition = GetCubePosition(x1, y1);
        FishPower_5_3 fss11 = fps11.GetComponent(typeof(FishPower_5_3)) as FishPower_5_3;
        fss11.SetStartSize(60, 16);
        fss11.SetAlphaStep(0.04f);
        fss11.SetPhaseFrame(14, 20);
        fss11.SetEndSize(200, 320);
        fss11.SetStartRotation(270);

        GameObject fps12 = (GameObject)Instantiate(fishPowerPrefab_5_3);
        fps12.transform.parent = _powerPanel.transform;
        fps12.transform.localPosition = GetCubePosition(x1, y1);
        FishPower_5_3 fss12 = fps12.GetComponent(typeof(FishPower_5_3)) as FishPower_5_3;
        fss12.SetStartSize(60, 16);
        fss12.SetAlphaStep(0.04f);
        fss12.SetPhaseFrame(14, 20);
        fss12.SetEndSize(200, 320);
        fss12.SetStartRotation(300);

        GameObject fps13 = (GameObject)Instantiate(fishPowerPrefab_5_3);
        fps13.transform.parent = _powerPanel.transform;
        fps13.transform.localPosition = GetCubePosition(x1, y1);
        FishPower_5_3 fss13 = fps13.GetComponent(typeof(FishPower_5_3)) as FishPower_5_3;
        fss13.SetStartSize(60, 16);
        fss13.SetAlphaStep(0.04f);
        fss13.SetPhaseFrame(14, 20);
        fss13.SetEndSize(200, 320);
        fss13.SetStartRotation(330);

        // Holds the display count up while the rays play out.
        yield return new WaitForSeconds(1.2f);
        fishPowerDisplayCount--;
    }

    /// <summary>
    /// Plain accessor for fishPower5BulletNum. Nothing in this part of the class changes the value.
    /// </summary>
    public int FishPower5BulletNum
    {
        get
        {
            return fishPower5BulletNum;
        }
        set
        {
            fishPower5BulletNum = value;
        }
    }

    /// <summary>
    /// Places a 4_1 effect at the cube's current local transform position rather than its grid
    /// position, so it appears where the cube actually is. A null cube is ignored.
    /// </summary>
    public void NotifyFishPower5CrushAt(GameCube tScript)
    {
        if (tScript != null)
        {
            GameObject fps = (GameObject)Instantiate(fishPowerPrefab_4_1);
            fps.transform.parent = _powerPanel.transform;
            fps.transform.localPosition = tScript.transform.localPosition;
        }
    }

    /// <summary>
    /// Clears the per-cell flags over the whole row by colum grid, not just the window. The
    /// last-position helpers below refuse cells whose flag is set, so this must run before a cell
    /// can be hit again.
    /// </summary>
    public void ResetBackgroundBlockFlags()
    {
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < colum; j++)
            {
                backgroundBlockDestroyFlag[i, j] = false;
                _backgroundFrameBorderRightDestroyFlag[i, j] = false;
                _backgroundFrameBorderBottomDestroyFlag[i, j] = false;
            }
        }

        // Every cube's PowerFruitsLiveOneStepFlag is set, and the next loop clears
        // HaveDestroyedByPower and HaveDestroyed on every cube.
        foreach (GameObject i in allCubes)
        {
            (i.GetComponent(typeof(GameCube)) as GameCube).PowerFruitsLiveOneStepFlag = true;
        }
        foreach (GameObject i in allCubes)
        {
            GameCube cubeScript = i.GetComponent(typeof(GameCube)) as GameCube;
            cubeScript.HaveDestroyedByPower = false;
            cubeScript.HaveDestroyed = false;
        }
    }

    /// <summary>
    /// Finds the cube whose previous position is (xCo, yCo) and destroys it by power. Cells marked
    /// as walls by StageManager are skipped, and so are cells already flagged. Only the first match
    /// is handled. This method reads the flag but does not set it.
    /// </summary>
    public void DestroyCubeByBooster(int xCo, int yCo)
    {
        // Rejects rows outside the nine-row window and columns outside 0 to colum - 1. This also
        // keeps the backgroundBlockDestroyFlag index below in range.
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }
        foreach (GameObject i in allCubes)
        {
            GameCube cubeScript = i.GetComponent(typeof(GameCube)) as GameCube;
            if ((!StageManager.GetInstance().BackgroundBlockWall(xCo, yCo)) && cubeScript.GetPrevX() == xCo && cubeScript.GetPrevY() == yCo && (!backgroundBlockDestroyFlag[xCo, yCo]))
            {
                // A power cube first reports a splash at its current coordinates, then is
                // destroyed.
                if (cubeScript.IsPowerCube())
                {
                    NotifySplashAt(cubeScript.GetCOX(), cubeScript.GetCOY());
                }
                cubeScript.DestroyMeByPower(false);
                // destroyingTime records when this destruction happened.
                destroyingTime = System.DateTime.Now;
                return;
            }
        }
    }

    /// <summary>
    /// UnityEngine.Random.Range with ints excludes the maximum, so tRandom is 1 to 4, each equally
    /// likely. Value 4 reaches default, which hits the row one step further along the first
    /// coordinate. Case 2 likewise hits the column one step further along the second.
    /// </summary>
    public void InvokeBearAttack(int xCo, int yCo)
    {
        int tRandom = UnityEngine.Random.Range(1, 5);
        switch (tRandom)
        {
        case 1:
            InvokeIceColumPowerAt(xCo, yCo);
            break;
        case 2:
            InvokeIceColumPowerAt(xCo, yCo + 1);
            break;
        case 3:
            InvokeIceRowPowerAt(xCo, yCo);
            break;
        default:
            InvokeIceRowPowerAt(xCo + 1, yCo);
            break;
        }
    }

    /// <summary>
    /// Matches a cube by its last position, not its current one, and calls ChangeToMushroom on it.
    /// It then flags the cell, so a second call on the same cell does nothing until
    /// ResetBackgroundBlockFlags.
    /// </summary>
    public void ChangeCubeToIceWithLastPox(int xCo, int yCo)
    {
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }
        if (backgroundBlockDestroyFlag[xCo, yCo])
        {
            return;
        }
        foreach (GameObject i in allCubes)
        {
            GameCube cubeScript = i.GetComponent(typeof(GameCube)) as GameCube;
            if (cubeScript.GetLastX() == xCo && cubeScript.GetLastY() == yCo)
            {
                cubeScript.ChangeToMushroom();
                backgroundBlockDestroyFlag[xCo, yCo] = true;
                return;
            }
        }
    }

    /// <summary>
    /// Same lookup and flagging as ChangeCubeToIceWithLastPox, but shows the star particle and
    /// destroys the cube by power.
    /// </summary>
    public void DestroyCubeWithLastPox(int xCo, int yCo)
    {
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }
        if (backgroundBlockDestroyFlag[xCo, yCo])
        {
            return;
        }
        foreach (GameObject i in allCubes)
        {
            GameCube cubeScript = i.GetComponent(typeof(GameCube)) as GameCube;
            if (cubeScript.GetLastX() == xCo && cubeScript.GetLastY() == yCo)
            {
                cubeScript.ShowDestroyStarParticle();
                cubeScript.DestroyMeByPower(false);
                backgroundBlockDestroyFlag[xCo, yCo] = true;
                return;
            }
        }
    }

    /// <summary>
    /// Behaves like DestroyCubeWithLastPox but reports the destroyed cube's
    /// IsNonRocketPowerObstacle result. It returns false when the cell is out of range, already
    /// flagged or holds no matching cube.
    /// </summary>
    public bool DestroyCubeWithLastPosPowerDisappear(int xCo, int yCo)
    {
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
        {
            return false;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }
        if (backgroundBlockDestroyFlag[xCo, yCo])
        {
            return false;
        }
        foreach (GameObject i in allCubes)
        {
            GameCube cubeScript = i.GetComponent(typeof(GameCube)) as GameCube;
            if (cubeScript.GetLastX() == xCo && cubeScript.GetLastY() == yCo)
            {
                cubeScript.ShowDestroyStarParticle();
                cubeScript.DestroyMeByPower(false);
                backgroundBlockDestroyFlag[xCo, yCo] = true;
                return cubeScript.IsNonRocketPowerObstacle();
            }
        }
        return false;
    }

    /// <summary>
    /// Looks the cell up directly in the reflection arrays instead of scanning allCubes. It skips a
    /// negative type entry, a missing script and a cube that is already destroying, so one cube is
    /// not destroyed twice. No cell flag is set.
    /// </summary>
    public void DestroyCubeByPower(int xCo, int yCo)
    {
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }
        if (cubesTypeReflection[xCo, yCo] < 0)
        {
            return;
        }
        if (cubesScriptReflection[xCo, yCo] == null)
        {
            return;
        }
        if (cubesScriptReflection[xCo, yCo].IsDestroying())
        {
            return;
        }
        cubesScriptReflection[xCo, yCo].DestroyMeByPower(false);
    }

    /// <summary>
    /// Same guards as DestroyCubeByPower, but destroys at once with DestroyMeIm. It then reports
    /// the destruction with the cube's current and last coordinates. The report reads the script
    /// from cubesScriptReflection again after DestroyMeIm.
    /// </summary>
    public void DestroyCubeIm(int xCo, int yCo)
    {
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }
        if (cubesTypeReflection[xCo, yCo] < 0)
        {
            return;
        }
        if (cubesScriptReflection[xCo, yCo] == null)
        {
            return;
        }
        if (cubesScriptReflection[xCo, yCo].IsDestroying())
        {
            return;
        }
        cubesScriptReflection[xCo, yCo].DestroyMeIm();
        NotifyCubeDestroyed(cubesScriptReflection[xCo, yCo].GetCOX(), cubesScriptReflection[xCo, yCo].GetCOY(), ((GameCube)cubesScriptReflection[xCo, yCo]).gameObject, cubesScriptReflection[xCo, yCo].GetLastX(), cubesScriptReflection[xCo, yCo].GetLastY(), false);
    }

    /// <summary>
    /// Checks against the full row count rather than the visible window, then records the new type
    /// and object for the cell in _data and _cubeData.
    /// </summary>
    public void NotifyCubeReinitAtPosition(int xCo, int yCo, int t, GameObject cube)
    {
        if (xCo < 0 || xCo >= row)
        {
            return;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

        _data[xCo, yCo] = t;
        _cubeData[xCo, yCo] = cube;
    }

    /// <summary>
    /// Writes t to _data, but NotifyCubeTypeChange receives the cube's own GetCubeType. Unlike
    /// NotifyCubeTypeChanged, it does not call CheckDisappear afterwards.
    /// </summary>
    public void NotifyCubeTypeChangedNoCheck(int xCo, int yCo, int t, GameCube cubeScript)
    {
        if (xCo < 0 || xCo >= row)
        {
            return;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return;
        }
        _data[xCo, yCo] = t;
        NotifyCubeTypeChange(xCo, yCo, ((GameCube)cubeScript).gameObject, cubeScript.GetCubeType());
    }

    public void NotifyCubeTypeChanged(int xCo, int yCo, int t, GameCube cubeScript)
    {
        if (xCo < 0 || xCo >= row)
        {
            return;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

        _data[xCo, yCo] = t;
        NotifyCubeTypeChange(xCo, yCo, ((GameCube)cubeScript).gameObject, cubeScript.GetCubeType());
        // Runs after _data is updated, so CheckDisappear sees the new type at this cell.
        CheckDisappear(xCo, yCo);
    }

    /// <summary>
    /// Fires the stored cube power at (_cubePowerX, _cubePowerY), then destroys cubePowerObj and
    /// nulls it. The power therefore fires at most once per object, and does nothing when no object
    /// is set. The next direction for power 1 is then re-rolled as 0 or 1.
    /// </summary>
    private void NotifyCubePowerInvoked()
    {
        if (cubePowerObj != null)
        {
            switch (_cubePower)
            {
            // Power 1 clears one line: direction 0 gives the row, any other value gives the
            // column.
            case 1:
                if (_cubePower1Direction == 0)
                {
                    InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                }
                else
                {
                    InvokeColumPowerAt(_cubePowerX, _cubePowerY);
                }
                break;
            case 2:
                InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                InvokeColumPowerAt(_cubePowerX, _cubePowerY);
                break;
            // Power 3 adds a second cross on a diagonal neighbour that steps inward from the
            // edges. Each coordinate goes down by one when above 0, otherwise up by one. For
            // example (0, 5) adds a cross at (1, 4), and (2, 0) adds one at (1, 1).
            case 3:
                {
                    InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                    InvokeColumPowerAt(_cubePowerX, _cubePowerY);
                    if (_cubePowerX > 0)
                    {
                        if (_cubePowerY > 0)
                        {
                            InvokeRowPowerAt(_cubePowerX - 1, _cubePowerY - 1);
                            InvokeColumPowerAt(_cubePowerX - 1, _cubePowerY - 1);
                        }
                        else
                        {
                            InvokeRowPowerAt(_cubePowerX - 1, _cubePowerY + 1);
                            InvokeColumPowerAt(_cubePowerX - 1, _cubePowerY + 1);
                        }
                    }
                    else
                    {
                        if (_cubePowerY > 0)
                        {
                            InvokeRowPowerAt(_cubePowerX + 1, _cubePowerY - 1);
                            InvokeColumPowerAt(_cubePowerX + 1, _cubePowerY - 1);
                        }
                        else
                        {
                            InvokeRowPowerAt(_cubePowerX + 1, _cubePowerY + 1);
                            InvokeColumPowerAt(_cubePowerX + 1, _cubePowerY + 1);
                        }
                    }
                }
                break;
            // Power 4 fires three crosses along the main diagonal through the power cell, with no
            // edge adjustment.
            case 4:
                InvokeRowPowerAt(_cubePowerX - 1, _cubePowerY - 1);
                InvokeColumPowerAt(_cubePowerX - 1, _cubePowerY - 1);
                InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                InvokeColumPowerAt(_cubePowerX, _cubePowerY);
                InvokeRowPowerAt(_cubePowerX + 1, _cubePowerY + 1);
                InvokeColumPowerAt(_cubePowerX + 1, _cubePowerY + 1);
                break;
            }
            Destroy(cubePowerObj);
            cubePowerObj = null;
            _cubePower1Direction = UnityEngine.Random.Range(0, 2);
        }
    }

    /// <summary>
    /// Plain counters for flying eggs, beans, mud, honey and props. The Have...Flying checks below
    /// only test whether a count is above zero.
    /// </summary>
    public int EggFlyingNum
    {
        get
        {
            return _eggFlyingNum;
        }
        set
        {
            _eggFlyingNum = value;
        }
    }

    public int FlyingBeansNum
    {
        get
        {
            return _flyingBeansNum;
        }
        set
        {
            _flyingBeansNum = value;
        }
    }

    public int FlyingMudNum
    {
        get
        {
            return _flyingMudNum;
        }
        set
        {
            _flyingMudNum = value;
        }
    }

    public bool HaveBeansFlying()
    {
        return _flyingBeansNum > 0;
    }

    public int FlyingHoneyNum
    {
        get
        {
            return _flyingHoneyNum;
        }
        set
        {
            _flyingHoneyNum = value;
        }
    }

    public bool HaveHoneyFlying()
    {
        return _flyingHoneyNum > 0;
    }

    public bool HaveEggFlying()
    {
        return _eggFlyingNum > 0;
    }

    public int FlyingPropsNum
    {
        get
        {
            return flyingPropsNum;
        }
        set
        {
            flyingPropsNum = value;
        }
    }

    public bool HavePropsFlying()
    {
        return flyingPropsNum > 0;
    }

    /// <summary>
    /// _powerGenNum and _powerFlyNum must each be raised and lowered in pairs. If either stays
    /// above zero, HavePowerFlying stays true and Start5PowerAnim keeps waiting.
    /// </summary>
    public void PowerGenNumIncrease()
    {
        _powerGenNum++;
    }

    public void PowerGenNumDecrease()
    {
        _powerGenNum--;
    }

    public void PowerBirth()
    {
        _powerFlyNum++;
    }

    public void PowerDestroy()
    {
        _powerFlyNum--;
    }

    /// <summary>
    /// Counts only power pieces in flight. HavePowerFlying also counts powers still being
    /// generated.
    /// </summary>
    public bool HavePowerPieceFlying()
    {
        return _powerFlyNum > 0;
    }

    public bool HavePowerFlying()
    {
        return _powerFlyNum > 0 || _powerGenNum > 0;
    }

    public bool PowerAnimingFlag
    {
        get
        {
            return powerAnimingFlag;
        }
        set
        {
            powerAnimingFlag = value;
        }
    }

    /// <summary>
    /// Sets PowerAnimingFlag for its whole run. It waits 0.1 seconds, then polls every 0.2 seconds
    /// until no power is generating or flying.
    /// </summary>
    private IEnumerator Start5PowerAnim()
    {
        PowerAnimingFlag = true;
        yield return new WaitForSeconds(0.1f);
        while (HavePowerFlying())
        {
            yield return new WaitForSeconds(0.2f);
        }
        // Once nothing is flying, one super piece flies from (_5PowerX, _5PowerY) to each eligible
        // cube. Eligible cubes match _5PowerCubeType through IsTheSameType rather than plain
        // equality, are not super bombs, sit inside the nine-row window and are not already
        // destroying.
        MusicManager.GetInstance().PlaySE(44, 100, 4);
        foreach (GameObject i in allCubes)
        {
            GameCube cubeScript = i.GetComponent(typeof(GameCube)) as GameCube;
            if (cubeScript != null)
            {
                int xco = cubeScript.GetCOX();
                int yco = cubeScript.GetCOY();
                if (IsTheSameType(cubeScript.GetCubeType(), _5PowerCubeType) && (!cubeScript.IsPowerSuperBomb()) && (xco >= _currentWindowStartRow && xco < _currentWindowStartRow + 9) && !cubeScript.IsDestroying())
                {
                    SuperPowerPieceFlyFromTo1(_5PowerX, _5PowerY, xco, yco, cubeScript);
                }
            }
        }
        // _superPowerFlag and _superPowerFrameIndex are set only after all pieces are launched.
        // PowerAnimingFlag is then cleared.
        _superPowerFlag = true;
        _superPowerFrameIndex = 0;
        PowerAnimingFlag = false;
    }
}
