using UnityEngine;
using System;
using System.Collections.Generic;

public partial class GameEngine : MonoBehaviour {
    /// <summary>
    /// Peels exactly one layer per call, in this order: mud 1 to 4, then sand frame 2 and 1, then
    /// pao frame 4 to 1. Returns true when a layer was removed or downgraded. Returns false when
    /// the cell had none, which makes NotifyCubeDestroyed turn the cell gold.
    /// </summary>
    public bool NotifyMudDestroyed(int xCo, int yCo)
    {
        // Borders are notified before any layer check, so they run even when the method returns
        // false. The neighbour coordinates yCo-1 and xCo+1 are passed on with no range check.
        NotifyBorderDestroyedRight(xCo, yCo); 
        NotifyBorderDestroyedBottom(xCo, yCo);

        NotifyBorderDestroyedRight(xCo, yCo-1);
        NotifyBorderDestroyedBottom(xCo+1, yCo);

        if (StageManager.GetInstance().BackgroundMud1(xCo, yCo))
        {
            // Last mud layer: the sprite's position feeds the gather effect before Destroy, and
            // the cell state becomes blank rather than a lower mud level.
            UISprite bgBlock1 = (_backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite);

            bgBlock1.spriteName = "CubeMud1";
            bgBlock1.alpha = 0;
            bgBlock1.MarkAsChanged();

            GetInstance().GatherWithTypeSprite(bgBlock1.transform.position, 18);

            StageManager.GetInstance().SetBackgroundBlank(xCo, yCo);

            Destroy(bgBlock1.gameObject);

            return true;
        } else if (StageManager.GetInstance().BackgroundMud2(xCo, yCo))
        {
            // Each mud level n drops to n-1 and shows sprite CubeMud(n-1). For example, Mud3
            // becomes Mud2 with "CubeMud2". The same sprite object is reused, not replaced.
            StageManager.GetInstance().SetBackgroundMud1(xCo, yCo);

            UISprite bgBlock1 = (_backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite);

            bgBlock1.spriteName = "CubeMud1";
            bgBlock1.alpha = 1;
            bgBlock1.MarkAsChanged();

            bgBlock1.transform.localPosition = new Vector3(bgBlock1.transform.localPosition.x, bgBlock1.transform.localPosition.y, bgBlock1.transform.localPosition.z);
            bgBlock1.depth = 10;
            
            PlayMudowngradeEffect(bgBlock1.transform.position);

            return true;
        }
        else if (StageManager.GetInstance().BackgroundMud3(xCo, yCo))
{
            StageManager.GetInstance().SetBackgroundMud2(xCo, yCo);

            UISprite bgBlock1 = (_backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite);

            bgBlock1.spriteName = "CubeMud2";
            bgBlock1.alpha = 1;
            bgBlock1.MarkAsChanged();

            bgBlock1.transform.localPosition = new Vector3(bgBlock1.transform.localPosition.x, bgBlock1.transform.localPosition.y, bgBlock1.transform.localPosition.z);
            bgBlock1.depth = 10;

            PlayMudowngradeEffect(bgBlock1.transform.position);
            
            return true;
        }
        else if (StageManager.GetInstance().BackgroundMud4(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundMud3(xCo, yCo);

            UISprite bgBlock1 = (_backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite);

            bgBlock1.spriteName = "CubeMud3";
            bgBlock1.alpha = 1;
            bgBlock1.MarkAsChanged();

            bgBlock1.transform.localPosition = new Vector3(bgBlock1.transform.localPosition.x, bgBlock1.transform.localPosition.y, bgBlock1.transform.localPosition.z);
            bgBlock1.depth = 10;

            PlayMudowngradeEffect(bgBlock1.transform.position);

            return true;
        } else if (StageManager.GetInstance().BackgroundFrameSand2(xCo,yCo)) {
            StageManager.GetInstance().SetBackgroundFrameSand1(xCo, yCo);
            
            // Sand and pao frames live in their own arrays, apart from _backgroundBlock. Because
            // mud is tested first, mud on the same cell is always peeled before any frame.
            UISprite bgBlock1 = (_backgroundFrameSand[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite);

            bgBlock1.spriteName = "CubeSand1";
            bgBlock1.alpha = 1;
            bgBlock1.MarkAsChanged();

            PlaySandDowngradeEffect(bgBlock1.transform.position);

            return true;
        } else if (StageManager.GetInstance().BackgroundFrameSand1(xCo, yCo)) {
            StageManager.GetInstance().SetBackgroundFrameSand0(xCo, yCo);

            UISprite bgBlock1 = (_backgroundFrameSand[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite);

            PlaySandDowngradeEffect(bgBlock1.transform.position);
            
            Destroy(_backgroundFrameSand[xCo, yCo]);
            // Cleared by hand because Destroy only takes effect at the end of the frame. Any later
            // check of this slot in the same frame sees it empty.
            _backgroundFrameSand[xCo, yCo] = null;

            // Only removing the last sand layer refreshes the banner; going from 2 to 1 does not.
            GameTopBannerView.GetInstance().UpdateTargetObj();

            return true;
        } else if (StageManager.GetInstance().BackgroundFramePao4(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFramePao3(xCo, yCo);

            UISprite bgBlock1 = (_backgroundFramePao[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite);

            bgBlock1.spriteName = "CubePao3";
            bgBlock1.alpha = 1;
            bgBlock1.MarkAsChanged();

            PlayPaoDowngradeEffect(bgBlock1.transform.position);

            return true;
        }
        else if (StageManager.GetInstance().BackgroundFramePao3(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFramePao2(xCo, yCo);

            UISprite bgBlock1 = (_backgroundFramePao[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite);

            bgBlock1.spriteName = "CubePao2";
            bgBlock1.alpha = 1;
            bgBlock1.MarkAsChanged();

            PlayPaoDowngradeEffect(bgBlock1.transform.position);

            return true;
        }
        else if (StageManager.GetInstance().BackgroundFramePao2(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFramePao1(xCo, yCo);

            UISprite bgBlock1 = (_backgroundFramePao[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite);

            bgBlock1.spriteName = "CubePao1";
            bgBlock1.alpha = 1;
            bgBlock1.MarkAsChanged();

            PlayPaoDowngradeEffect(bgBlock1.transform.position);

            return true;
        }
        else if (StageManager.GetInstance().BackgroundFramePao1(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFramePao0(xCo, yCo);

            UISprite bgBlock1 = (_backgroundFramePao[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite);

            // Same read-before-Destroy order as the sand case: the position is taken for the
            // effect and the gather before the object goes.
            PlayPaoDowngradeEffect(bgBlock1.transform.position);            

            GetInstance().GatherWithTypeSprite(bgBlock1.transform.position, 789);

            Destroy(_backgroundFramePao[xCo, yCo]);
            // Cleared at once because Destroy is deferred. ChangeBlockToPao returns early while
            // this slot is non-null, so clearing it lets a new frame be placed here.
            _backgroundFramePao[xCo, yCo] = null;

            return true;
        }

        return false;
    }

    public void NotifyCubeDestroyed(int xCo, int yCo, GameObject cube, int lastX,  int lastY, bool checkWall = true)
    {
        _data[xCo, yCo] = 0;

        GameCube cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;

        // lastX/lastY name the cell that the mud and wall effects apply to. When either is
        // negative, both fall back to the cube's own cell; for example, lastX = -1 gives (xCo,
        // yCo).
        if (lastX < 0 || lastX > this.row)
        {
            lastX = xCo;
            lastY = yCo;
        }
        if (lastY < 0 || lastY > this.colum)
        {
            lastX = xCo;
            lastY = yCo;
        }
        // Cubes flagged IsNonCanDestroyMudCube leave the background as it is. Otherwise one layer
        // is peeled, and only a cell with no layer left turns gold.
        if (!cubeScript.IsNonCanDestroyMudCube() && !NotifyMudDestroyed(lastX, lastY))
        {
            StageManager.GetInstance().SetBackgroundGold(lastX, lastY);

            // The gold state is set even when the cell has no block object; only the redraw is
            // skipped.
            if (this._backgroundBlock[lastX, lastY] != null)
            {
                (_backgroundBlock[lastX, lastY].GetComponent(typeof(UISprite)) as UISprite).MarkAsChanged();
            }
        }

        this.allCubes.Remove(cube);
        // Gather and boss stages score the share of their targets reached (StageManager.CaculateScores).
        if (StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_GATHER && StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_BOSS)
        {
            GameView.GetInstance().UpdateScoreTo(GameView.GetInstance().Score + cubeScript.FruitScore);
        }

        GetInstance().NotifyDestroyCubes(xCo, yCo, cube);

        this.FallOneLevel(xCo, yCo);

        if (checkWall)
        {
            // The walls checked are the ones next to lastX/lastY, not next to the destroyed cube's
            // own cell, and they are matched against the destroyed cube's type. Passing checkWall
            // = false skips them.
            this.CheckDestroyTypeWall(lastX - 1, lastY, cubeScript.GetCubeType());
            this.CheckDestroyTypeWall(lastX + 1, lastY, cubeScript.GetCubeType());
            this.CheckDestroyTypeWall(lastX, lastY - 1, cubeScript.GetCubeType());
            this.CheckDestroyTypeWall(lastX, lastY + 1, cubeScript.GetCubeType());
        }
        // The frame index restarts at 0, so the pending switch check counts from this destruction.
        this._pendingCheckIfCanSwitch = true;
        this._pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// The star takes the cube's localPosition while parented to _powerPanel, so it lines up only
    /// if both panels share the same local layout.
    /// </summary>
    public void ShowOutputNumIncreaseEffect(GameCube cubeScript)
    {
        if (cubeScript == null)
        {
            return;
        }
        GameObject flyStar = (GameObject)(Instantiate(this.outputStarPrefab));
        flyStar.transform.parent = _powerPanel.transform;
        flyStar.transform.localScale = new Vector3(1, 1, 1);
        flyStar.transform.localPosition = new Vector3(cubeScript.transform.localPosition.x, cubeScript.transform.localPosition.y, cubeScript.transform.localPosition.z - 30);
    }

    /// <summary>
    /// Credits the cube that was last at (xCo, yCo) at most once per cell.
    /// backgroundBlockDestroyFlag is set on success and blocks any later credit for that cell.
    /// </summary>
    public void IncreaseFruitsOutputWithTargetByTarget(int xCo, int yCo)
    {
        if (this._userCubesReflection)
        {
            if (xCo < 0 || xCo >= this.row)
            {
                return;
            }
            if (yCo < 0 || yCo >= this.colum)
            {
                return;
            }

            // Only column yCo is scanned, so the cube that left (xCo, yCo) is found only while it
            // stays in that column.
            for (int i = 0; i < this.row; i++)
            {
                if (this.cubesTypeReflection[i, yCo] > 0
                    && this.cubesScriptReflection[i, yCo] != null)
                {
                    GameCube cubeScript = this.cubesScriptReflection[i, yCo];
                    // The first cube whose previous cell matches ends the search, whether it is
                    // credited or excluded.
                    if (cubeScript.GetPrevX() == xCo && cubeScript.GetPrevY() == yCo && !backgroundBlockDestroyFlag[xCo, yCo])
                    {
                        // Excluded cube types return without setting the flag, so a later call can
                        // still credit this cell.
                        if (cubeScript.IsMushroomCube())
                        {
                            return;
                        }
                        if (cubeScript.IsCloudWallCube())
                        {
                            return;
                        }
                        if (cubeScript.IsEnemyCube())
                        {
                            return;
                        }
                        if (cubeScript.IsPiggyCube())
                        {
                            return;
                        }
                        if (cubeScript.IsEggyCube())
                        {
                            return;
                        }
                        if (cubeScript.IsUFOCube())
                        {
                            return;
                        }
                        if (cubeScript.IsBallCube())
                        {
                            return;
                        }

                        if (cubeScript.IsFlowerCube() || cubeScript.IsWasherCube()
                                          || cubeScript.IsEggyPotCube() || cubeScript.IsBowlingCubeAll() || cubeScript.IsPanCubeAll() || cubeScript.IsBearCubeAll() || cubeScript.IsBallCube() || cubeScript.IsBallSpotCube() || cubeScript.IsSoapCube())
                        {
                            return;
                        }

                        // A trapped cube also gains 3 TrappedCredit for each credited cell.
                        if (cubeScript.Trapped)
                        {
                            cubeScript.TrappedCredit += 3;
                        }

                        // OutputNum rises by 1, or by 2 when _output2Flag is set.
                        cubeScript.OutputNum++;
                        if (this._output2Flag)
                        {
                            cubeScript.OutputNum++;
                        }
                        backgroundBlockDestroyFlag[xCo, yCo] = true;

                        ShowOutputNumIncreaseEffect(cubeScript);

                        return;
                    }
                }
            }
        }
        else
        {
            // This path checks no range; xCo and yCo must lie inside backgroundBlockDestroyFlag's
            // bounds.
            foreach (GameObject cube in this.allCubes)
            {
                if (cube == null)
                {
                    continue;
                }
                GameCube cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
                if (cubeScript.GetPrevX() == xCo && cubeScript.GetPrevY() == yCo && !backgroundBlockDestroyFlag[xCo, yCo])
                {
                    if (cubeScript.IsMushroomCube())
                    {
                        return;
                    }
                    if (cubeScript.IsCloudWallCube())
                    {
                        return;
                    }
                    if (cubeScript.IsEnemyCube())
                    {
                        return;
                    }
                    if (cubeScript.IsPiggyCube())
                    {
                        return;
                    }
                    if (cubeScript.IsEggyCube())
                    {
                        return;
                    }
                    if (cubeScript.IsUFOCube())
                    {
                        return;
                    }
                    if (cubeScript.IsBallCube())
                    {
                        return;
                    }

                    if (cubeScript.IsFlowerCube() || cubeScript.IsWasherCube()
                                          || cubeScript.IsEggyPotCube() || cubeScript.IsBowlingCubeAll() || cubeScript.IsPanCubeAll() || cubeScript.IsBearCubeAll() || cubeScript.IsBallCube() || cubeScript.IsBallSpotCube() || cubeScript.IsSoapCube())
                    {
                        return;
                    }

                    if (cubeScript.Trapped)
                    {
                        cubeScript.TrappedCredit += 3;
                    }
                    cubeScript.OutputNum++;
                    if (this._output2Flag)
                    {
                        cubeScript.OutputNum++;
                    }

                    backgroundBlockDestroyFlag[xCo, yCo] = true;

                    ShowOutputNumIncreaseEffect(cubeScript);

                    return;
                }
            }
        }
    }

    /// <summary>
    /// Unlike IncreaseFruitsOutputWithTargetByTarget, there is no type filter and no once-per-cell
    /// flag, so every call adds output.
    /// </summary>
    public void IncreaseFruitsOutputWithTarget(int xCo, int yCo)
    {
        if (this._userCubesReflection)
        {
            if (xCo < 0 || xCo >= this.row)
            {
                return;
            }
            if (yCo < 0 || yCo >= this.colum)
            {
                return;
            }

            for (int i = 0; i < this.row; i++)
            {
                if (this.cubesTypeReflection[i, yCo] > 0
                    && this.cubesScriptReflection[i, yCo] != null)
                {
                    GameCube cubeScript = this.cubesScriptReflection[i, yCo];
                    if (cubeScript.GetPrevX() == xCo && cubeScript.GetPrevY() == yCo)
                    {
                        cubeScript.OutputNum++;
                        if (this._output2Flag)
                        {
                            cubeScript.OutputNum++;
                        }
                        return;
                    }
                }
            }
        }
        else
        {
            // Out-of-range coordinates simply match no cube on this path. Null entries in allCubes
            // are not skipped here.
            foreach (GameObject cube in this.allCubes)
            {
                GameCube cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
                if (cubeScript.GetPrevX() == xCo && cubeScript.GetPrevY() == yCo)
                {
                    cubeScript.OutputNum++;
                    if (this._output2Flag)
                    {
                        cubeScript.OutputNum++;
                    }

                    return;
                }
            }
        }
    }

   
    /// <summary>
    /// Does nothing if the cell already has a pao frame.
    /// </summary>
    public void ChangeBlockToPao(int xCo, int yCo)
    {
        if (this._backgroundFramePao[xCo, yCo] != null)
        {
            return;
        }
        GameObject frameGrid = (GameObject)(Instantiate(this.cubeBackgroundPrefab));
        this._backgroundFramePao[xCo, yCo] = frameGrid;

        frameGrid.transform.parent = this._backgroundPanel.transform;
        frameGrid.transform.localScale = new Vector3(this.tileWidth, this.tileHeight, 1);

        // Row index xCo maps to the vertical axis and column yCo to the horizontal one. For
        // example, (2, 5) sits at (5 * tileWidth, 2 * tileHeight).
        frameGrid.transform.localPosition = new Vector3(yCo * this.tileWidth, xCo * this.tileHeight, 1);

        UISprite basicBlock = (frameGrid.GetComponent(typeof(UISprite)) as UISprite);
        switch (UnityEngine.Random.Range(1, 1))
        {
            case 1:

                basicBlock.spriteName = "CubePao1";
                StageManager.GetInstance().SetBackgroundFramePao1(xCo, yCo);
                break;
            case 2:
                basicBlock.spriteName = "CubePao2";
                StageManager.GetInstance().SetBackgroundFramePao2(xCo, yCo);
                break;
            case 3:
                basicBlock.spriteName = "CubePao3";
                StageManager.GetInstance().SetBackgroundFramePao3(xCo, yCo);
                break;
            default: basicBlock.spriteName = "CubePao1";
                StageManager.GetInstance().SetBackgroundFramePao1(xCo, yCo);
                break;
        }

        // Drawn at depth 300, above the mud sprites that NotifyMudDestroyed sets to depth 10.
        basicBlock.depth = 300;
    }

    public void BirthMudRandom(int xCo, int yCo)
    {
        // Up to three bullets. A failed pick is skipped, not retried, so fewer may fire.
        for (int i = 0; i < 3; i++)
        {
            int targetXCo;
            int targetYCo;
            GameObject targetCube = GetARandomBlockForMud(out targetXCo, out targetYCo);
            if (targetCube == null)
            {
                continue;
            }

            // The bullet starts at the source cell, offset 10 on z from it.
            GameObject mudBullet = (GameObject)(Instantiate(this.mudBulletPrefab));
            mudBullet.transform.parent = _gamePanel.transform;
            mudBullet.transform.localPosition = GetCubePosition(xCo, yCo);
            mudBullet.transform.localPosition = new Vector3(mudBullet.transform.localPosition.x, mudBullet.transform.localPosition.y, mudBullet.transform.localPosition.z - 10);
            MudBulletScript bulletScript = mudBullet.GetComponent(typeof(MudBulletScript)) as MudBulletScript;
            bulletScript.SetBulletType(6);
            bulletScript.SetTargetCube(targetCube);
            bulletScript.SetTargetCo(targetXCo, targetYCo);
        }
    }

    public void BirthPaoRandom(int xCo, int yCo)
    {
        for (int i = 0; i < 3; i++)
        {
            int targetXCo;
            int targetYCo;
            GameObject targetCube = GetARandomBlockForPao(out targetXCo, out targetYCo);
            if (targetCube == null)
            {
                continue;
            }

            // Shares the prefab and bullet type 6 with BirthMudRandom; only the target picker
            // differs.
            GameObject mudBullet = (GameObject)(Instantiate(this.mudBulletPrefab));
            mudBullet.transform.parent = _gamePanel.transform;
            mudBullet.transform.localPosition = GetCubePosition(xCo, yCo);
            mudBullet.transform.localPosition = new Vector3(mudBullet.transform.localPosition.x, mudBullet.transform.localPosition.y, mudBullet.transform.localPosition.z - 10);
            MudBulletScript bulletScript = mudBullet.GetComponent(typeof(MudBulletScript)) as MudBulletScript;
            bulletScript.SetBulletType(6);
            bulletScript.SetTargetCube(targetCube);
            bulletScript.SetTargetCo(targetXCo, targetYCo);

        }
         
    }
    public void BirthMudAround(int xCo, int yCo)
    {
        // Scans the 3x3 block, including the centre cell. The bounds tests come first so the array
        // reads after them stay in range, and the _cubeData null test comes before GetComponent.
        for (int i = xCo - 1; i <= xCo + 1; i++)
        {
            for (int j = yCo - 1; j <= yCo + 1; j++)
            {
                if (i >= 0 && i < this.row && j >= 0 && j < this.colum
                    && !StageManager.GetInstance().BackgroundMudAll(i, j)
                    && !StageManager.GetInstance().BackgroundWallSingle(i, j)
                    && _cubeData[i, j] != null 
                    && !(_cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube).IsNonMudTargetCube()
                    && this._backgroundBlockObjs[i, j] != null
                    )
                {
                    GameObject mudBullet = (GameObject)(Instantiate(this.mudBulletPrefab));
                    mudBullet.transform.parent = _gamePanel.transform;
                    mudBullet.transform.localPosition = GetCubePosition(xCo, yCo);
                    mudBullet.transform.localPosition = new Vector3(mudBullet.transform.localPosition.x, mudBullet.transform.localPosition.y, mudBullet.transform.localPosition.z - 10);
                    MudBulletScript bulletScript = mudBullet.GetComponent(typeof(MudBulletScript)) as MudBulletScript;
                    bulletScript.SetBulletType(6);
                    bulletScript.SetTargetCube(_backgroundBlockObjs[i, j]);
                    bulletScript.SetTargetCo(i, j);

                }
            }
        }
    }

    public void BirthPaoAround(int xCo, int yCo)
    {
        for (int i = xCo - 1; i <= xCo + 1; i++)
        {
            for (int j = yCo - 1; j <= yCo + 1; j++)
            {
                // Rows are limited to the 9-row window starting at _currentWindowStartRow, not the
                // whole grid; for example, a start of 3 allows rows 3 to 11. The window must lie
                // inside the grid, since no other row check follows.
                if (i < this._currentWindowStartRow || i >= this._currentWindowStartRow + 9)
                {
                    continue;
                }
                if (j < 0 || j >= this.colum)
                {
                    continue;
                }
                if (!StageManager.GetInstance().BackgroundMudAll(i, j)                    
                    && !StageManager.GetInstance().BackgroundWallSingle(i, j)
                    && _cubeData[i, j] != null
                    && !(_cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube).IsNonMudTargetCube()
                    && this._backgroundBlockObjs[i, j] != null
                    )
                {
                    GameObject mudBullet = (GameObject)(Instantiate(this.mudBulletPrefab));
                    mudBullet.transform.parent = _gamePanel.transform;
                    mudBullet.transform.localPosition = GetCubePosition(xCo, yCo);
                    mudBullet.transform.localPosition = new Vector3(mudBullet.transform.localPosition.x, mudBullet.transform.localPosition.y, mudBullet.transform.localPosition.z - 10);
                    MudBulletScript bulletScript = mudBullet.GetComponent(typeof(MudBulletScript)) as MudBulletScript;
                    bulletScript.SetBulletType(6);
                    bulletScript.SetTargetCube(_backgroundBlockObjs[i, j]);
                    bulletScript.SetTargetCo(i, j);

                }
            }
        }
    }

    public void GrowPumpkingRandom(int xCo, int yCo)
    {
        // Four attempts. The coordinates from GetARandomFruitForBeans index cubesScriptReflection
        // directly, so they must be in range even when no fruit is found.
        for (int i = 0; i < 4; i++)
        {
            int targetX;
            int targetY;
            GetARandomFruitForBeans(out targetX, out targetY);
            if (this.cubesScriptReflection[targetX, targetY] == null)
            {
                continue;
            }
            GameObject bullet = (GameObject)(Instantiate(this.pumpkinBulletPrefab));
            bullet.transform.parent = _gamePanel.transform;
            bullet.transform.localPosition = GetCubePosition(xCo, yCo);
            bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x, bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
            PumpkinBulletScript bulletScript = bullet.GetComponent(typeof(PumpkinBulletScript)) as PumpkinBulletScript;
            bulletScript.SetBulletType(6);
            bulletScript.SetTargetCube(this.cubesScriptReflection[targetX, targetY]);
            // Counts only bullets that were actually launched.
            GetInstance().FlyingBeansNum++;
        }        
    }

    public void GrowOnePumpkingRandom(int xCo, int yCo)
    {
        // Single-attempt version; if the pick fails, nothing is launched.
        for (int i = 0; i < 1; i++)
        {
            int targetX;
            int targetY;
            GetARandomFruitForBeans(out targetX, out targetY);
            if (this.cubesScriptReflection[targetX, targetY] == null)
            {
                continue;
            }
            GameObject bullet = (GameObject)(Instantiate(this.pumpkinBulletPrefab));
            bullet.transform.parent = _gamePanel.transform;
            bullet.transform.localPosition = GetCubePosition(xCo, yCo);
            bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x, bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
            PumpkinBulletScript bulletScript = bullet.GetComponent(typeof(PumpkinBulletScript)) as PumpkinBulletScript;
            bulletScript.SetBulletType(6);
            bulletScript.SetTargetCube(this.cubesScriptReflection[targetX, targetY]);
            GetInstance().FlyingBeansNum++;
        }
    }

    /// <summary>
    /// Returns false without launching when the picked cell is empty or its cube is already a piggy
    /// target.
    /// </summary>
    public bool BirthPiggyRandom(int xCo, int yCo)
    {
        int targetX;
        int targetY;
        GetARandomFruitForPiggy(out targetX, out targetY);
        if (this.cubesScriptReflection[targetX, targetY] == null 
            || this.cubesScriptReflection[targetX, targetY].PiggyTarget)
        {
            return false;
        }
        GameObject bullet = (GameObject)(Instantiate(this.piggyBulletPrefab));
        bullet.transform.parent = _gamePanel.transform;
        bullet.transform.localPosition = GetCubePosition(xCo, yCo);
        bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x, bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
        PiggyBulletScript bulletScript = bullet.GetComponent(typeof(PiggyBulletScript)) as PiggyBulletScript;
        bulletScript.SetBulletType(749);
        bulletScript.SetTargetCube(this.cubesScriptReflection[targetX, targetY]);
        // Marked at launch so later calls cannot send a second piggy bullet to the same cube.
        this.cubesScriptReflection[targetX, targetY].PiggyTarget = true;
        GetInstance().FlyingBeansNum++;

        return true;
    }

    /// <summary>
    /// Same pattern as GrowPumpkingRandom, with three attempts, the ball prefab and bullet type
    /// 745.
    /// </summary>
    public void GrowBallRandom(int xCo, int yCo)
    {
        for (int i = 0; i < 3; i++)
        {
            int targetX;
            int targetY;
            GetARandomFruitForBall(out targetX, out targetY);
            if (this.cubesScriptReflection[targetX, targetY] == null)
            {
                continue;
            }
            GameObject bullet = (GameObject)(Instantiate(this.ballBulletPrefab));
            bullet.transform.parent = _gamePanel.transform;
            bullet.transform.localPosition = GetCubePosition(xCo, yCo);
            bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x, bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
            BallBulletScript bulletScript = bullet.GetComponent(typeof(BallBulletScript)) as BallBulletScript;
            bulletScript.SetBulletType(745);
            bulletScript.SetTargetCube(this.cubesScriptReflection[targetX, targetY]);
            GetInstance().FlyingBeansNum++;
        }
    }

    public void GrowOneBallRandom(int xCo, int yCo)
    {
        for (int i = 0; i < 1; i++)
        {
            int targetX;
            int targetY;
            GetARandomFruitForBall(out targetX, out targetY);
            if (this.cubesScriptReflection[targetX, targetY] == null)
            {
                continue;
            }
            GameObject bullet = (GameObject)(Instantiate(this.ballBulletPrefab));
            bullet.transform.parent = _gamePanel.transform;
            bullet.transform.localPosition = GetCubePosition(xCo, yCo);
            bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x, bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
            BallBulletScript bulletScript = bullet.GetComponent(typeof(BallBulletScript)) as BallBulletScript;
            bulletScript.SetBulletType(745);
            bulletScript.SetTargetCube(this.cubesScriptReflection[targetX, targetY]);
            GetInstance().FlyingBeansNum++;
        }
    }

    /// <summary>
    /// Same pattern with three attempts, the eggy prefab and bullet type 760.
    /// </summary>
    public void GrowEggyRandom(int xCo, int yCo)
    {
        for (int i = 0; i < 3; i++)
        {
            int targetX;
            int targetY;
            GetARandomFruitForEggy(out targetX, out targetY);
            if (this.cubesScriptReflection[targetX, targetY] == null)
            {
                continue;
            }
            GameObject bullet = (GameObject)(Instantiate(this.eggyBulletPrefab));
            bullet.transform.parent = _gamePanel.transform;
            bullet.transform.localPosition = GetCubePosition(xCo, yCo);
            bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x, bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
            EggyBulletScript bulletScript = bullet.GetComponent(typeof(EggyBulletScript)) as EggyBulletScript;
            bulletScript.SetBulletType(760);
            bulletScript.SetTargetCube(this.cubesScriptReflection[targetX, targetY]);
            GetInstance().FlyingBeansNum++;
        }
    }

    public void GrowOneEggyRandom(int xCo, int yCo)
    {
        for (int i = 0; i < 1; i++)
        {
            int targetX;
            int targetY;
            GetARandomFruitForEggy(out targetX, out targetY);
            if (this.cubesScriptReflection[targetX, targetY] == null)
            {
                continue;
            }
            GameObject bullet = (GameObject)(Instantiate(this.eggyBulletPrefab));
            bullet.transform.parent = _gamePanel.transform;
            bullet.transform.localPosition = GetCubePosition(xCo, yCo);
            bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x, bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
            EggyBulletScript bulletScript = bullet.GetComponent(typeof(EggyBulletScript)) as EggyBulletScript;
            bulletScript.SetBulletType(760);
            bulletScript.SetTargetCube(this.cubesScriptReflection[targetX, targetY]);
            GetInstance().FlyingBeansNum++;
        }
    }

    /// <summary>
    /// Launches only in candy gather stages. Each of the count bullets flies to the banner slot
    /// whose gather type is 716. If no slot holds it, targetTransform is left as it was on the
    /// instantiated prefab.
    /// </summary>
    public void BirthCandyRandom(int xCo, int yCo, Vector3 cubePos, int count, int cType)
    {
        if (!StageManager.GetInstance().IsGatherCandy())
        {
            return;
        }

        for (int i = 0; i < count; i++)
        {
            GameObject bullet = (GameObject)(Instantiate(this.gatherCandyBulletPrefab));
            // Parented outside the game panel. The world position is set first, then z is shifted
            // in local space.
            bullet.transform.parent = _gamePanel.transform.parent;
            bullet.name = "GatherCandyBullet";
            bullet.transform.position = cubePos;
            bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x, bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
            bullet.transform.localScale = new Vector3(1, 1, 1);
            GatherCandyBulletScript bulletScript = bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
            if (716 == StageManager.GetInstance().GetGatherType(1))
            {
                bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
            } else if (716 == StageManager.GetInstance().GetGatherType(2))
            {
                bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
            }
            else if (716 == StageManager.GetInstance().GetGatherType(3))
            {
                bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
            }
            else if (716 == StageManager.GetInstance().GetGatherType(4))
            {
                bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
            }
            bulletScript.cubeType = 716;
            // LeftFlag is false below 4 and true above 4. At exactly 4 it is a coin flip, since
            // Random.Range(1, 3) yields 1 or 2.
            if (xCo < 4)
            {
                bulletScript.LeftFlag = false;
            }
            else if (xCo == 4)
            {
                bulletScript.LeftFlag = UnityEngine.Random.Range(1, 3) == 1 ? true : false;
            }
            else
            {
                bulletScript.LeftFlag = true;
            }


            // The prefab needs a child named "s"; for example, cType 2 gives "CandyBullet2".
            UISprite basicBlock = (bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite);
            basicBlock.spriteName = "CandyBullet" + cType.ToString();
            basicBlock.depth = 180;
        }
    }

    /// <summary>
    /// One hat bullet per call, only in hat gather stages, aimed at the banner slot that holds
    /// gather type 752.
    /// </summary>
    public void BirthAHatRandom(int xCo, int yCo, Vector3 cubePos, int cType)
    {
        if (!StageManager.GetInstance().IsGatherHat())
        {
            return;
        }

        GameObject bullet = (GameObject)(Instantiate(this.gatherCandyBulletPrefab));
        bullet.transform.parent = _gamePanel.transform.parent;
        bullet.name =  "GatherHatBullet";
        bullet.transform.position = cubePos; 
        bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x, bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10);
        bullet.transform.localScale = new Vector3(1, 1, 1);
        GatherCandyBulletScript bulletScript = bullet.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
        if (752 == StageManager.GetInstance().GetGatherType(1))
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (752 == StageManager.GetInstance().GetGatherType(2))
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (752 == StageManager.GetInstance().GetGatherType(3))
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (752 == StageManager.GetInstance().GetGatherType(4))
        {
            bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        bulletScript.cubeType = 752;
        if (xCo < 4)
        {
            bulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            bulletScript.LeftFlag = UnityEngine.Random.Range(1, 3) == 1 ? true : false;
        }
        else
        {
            bulletScript.LeftFlag = true;
        }

        UISprite basicBlock = (bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite);
        // cType 0 uses the universal hat sprite; any other value, such as 3, gives
        // "CubeHat_3Gather".
        if (cType == 0)
        {
            basicBlock.spriteName = "CubeHat_universal_Gather";
        }
        else
        {
            basicBlock.spriteName = "CubeHat_" + cType.ToString() + "Gather";
        }
        basicBlock.depth = 180;
    }
}
