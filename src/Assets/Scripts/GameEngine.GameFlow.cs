/*
 * Runs the board's game flow: flying gather bullets, power-piece effects, covering cubes,
 * reshuffling, round start and the pending win or lose state. Effect spawners all follow one
 * pattern: instantiate a prefab, parent it to a board panel, place it with GetCubePosition or a
 * cube's position, then configure its script. GameStart resets per-round flags and reloads stage
 * data. It then offsets the panels from the stage gaps and calls InitCubeData to allocate the grid
 * arrays. Victory and reshuffle are spread over frames: GameVictoryPending and GameReinitNew only
 * set flags or start coroutines, and the coroutines later set or clear those flags.
 */
using System; 
using System.Collections;
using System.Collections.Generic; 
using UnityEngine; 

public partial class GameEngine : MonoBehaviour
{
	

    /// <summary>
    /// Sends a sprite bullet from a cleared cube toward the top-banner slot whose gather type
    /// equals gType. Outside gather mode it returns before touching the counter or spawning
    /// anything.
    /// </summary>
    public void GatherWithTypeSprite(Vector3 cubePos, int gType)
    {
        if (StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_GATHER)
        {
            return;
        }

        // Counts sprite bullets in flight on the engine instance. This method only increments it
        // and never decrements it.
        GameEngine.GetInstance().FlyingGatherBulletSpriteNum++;
        GameObject magicStarObj = GameObject.Instantiate(gatherGeneralSpriteBulletPrefab) as GameObject;
        // Parented to the game panel's parent, not the panel itself as in GatherWithType, so the
        // bullet is not affected by the panel's offset.
        magicStarObj.transform.parent = _gamePanel.transform.parent;

        magicStarObj.name = "SplashBullet";
        magicStarObj.transform.position = cubePos;
        // World position comes from the cube first. Then local z alone is lowered by 10, keeping
        // the x and y that the world placement produced.
        magicStarObj.transform.localPosition = new Vector3(magicStarObj.transform.localPosition.x, magicStarObj.transform.localPosition.y, magicStarObj.transform.localPosition.z - 10);
        magicStarObj.transform.localScale = new Vector3(1, 1, 1);

        GatherGeneralSpriteBulletScript bs = magicStarObj.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        // Each branch compares gType against the stage's gather types 1 to 4 in order. If nothing
        // matches, targetTransform keeps whatever the prefab already had.
        if (gType == StageManager.GetInstance().GetGatherType(1))
        {
            bs.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (gType == StageManager.GetInstance().GetGatherType(2))
        {
            bs.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (gType == StageManager.GetInstance().GetGatherType(3))
        {
            bs.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (gType == StageManager.GetInstance().GetGatherType(4))
        {
            bs.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        bs.cubeType = gType;

        UISprite tSprite = (magicStarObj.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite);
        // Only types 18 and 789 swap the child "s" sprite. Every other type keeps the prefab's
        // sprite.
        switch (gType)
        {
            case 18:
                tSprite.spriteName = "CubeMudGather";
                break;
            case 789:
                tSprite.spriteName = "CubePaoGather";
                break;
        }
        tSprite.depth = 100;
    }

    /// <summary>
    /// Same flight as GatherWithTypeSprite, but parented to the game panel, aimed at a stored
    /// position and with a sound effect. Type 663 is only sent while IsGather5Power is true.
    /// </summary>
    public void GatherWithType(Vector3 cubePos, int gType)
    {
        if (StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_GATHER)
        {
            return;
        }

        if ((gType == 663) && !StageManager.GetInstance().IsGather5Power())
        {
            return;
        }

        GameObject magicStarObj = GameObject.Instantiate(gatherGeneralBulletPrefab) as GameObject;
        magicStarObj.transform.parent = _gamePanel.transform;

        magicStarObj.name = "SplashBullet";
        magicStarObj.transform.position = cubePos;
        magicStarObj.transform.localPosition = new Vector3(magicStarObj.transform.localPosition.x, magicStarObj.transform.localPosition.y, magicStarObj.transform.localPosition.z - 10);
        magicStarObj.transform.localScale = new Vector3(1, 1, 1);

        GatherGeneralBulletScript bs = magicStarObj.GetComponent(typeof(GatherGeneralBulletScript)) as GatherGeneralBulletScript;
        if (gType == StageManager.GetInstance().GetGatherType(1))
        {
            // TargetPos copies the banner slot's world position at spawn time. A later move of the
            // slot does not change this stored Vector3.
            bs.TargetPos = GameTopBannerView.GetInstance()._gatherFruit1.transform.position;
        }
        else if (gType == StageManager.GetInstance().GetGatherType(2))
        {
            bs.TargetPos = GameTopBannerView.GetInstance()._gatherFruit2.transform.position;
        }
        else if (gType == StageManager.GetInstance().GetGatherType(3))
        {
            bs.TargetPos = GameTopBannerView.GetInstance()._gatherFruit3.transform.position;
        }
        else if (gType == StageManager.GetInstance().GetGatherType(4))
        {
            bs.TargetPos = GameTopBannerView.GetInstance()._gatherFruit4.transform.position;
        }
        bs.GatherType = gType;

        MusicManager.GetInstance().PlaySE(5, 80, 3);
    }

    /// <summary>
    /// Spawns one king power piece in the cell next to (xCo, yCo). Direction 1 means row + 1, 2
    /// means row - 1, 3 means column - 1 and 4 means column + 1. Any other direction does nothing.
    /// </summary>
    public void InvokeKingPowerPieceAt(int xCo, int yCo, int direct)
    {
        int leftGap = StageManager.GetInstance().GetLeftGap();
        int rightGap = StageManager.GetInstance().GetRightGap();
        int topGap = StageManager.GetInstance().GetTopGap();
        int bottomGap = StageManager.GetInstance().GetBottomGap();


        int row = StageData.GetInstance().GetStageRow();
        int colum = StageData.GetInstance().GetStageColum();
        switch (direct)
        {
            case 1:
                // The neighbour must stay inside the playable area trimmed by the gaps. With 9
                // rows and topGap 1, the test is xCo < 7: from xCo 6 a piece appears at row 7,
                // while from xCo 7 nothing is spawned.
                if (xCo < row - 1 - topGap)
                {
                    GameObject obj = GameObject.Instantiate(kingCubePowerPiecePrefab) as GameObject;
                    obj.transform.parent = _gamePanel.transform;
                    // Pieces are drawn at 0.7 scale, and each one copies the panel's local
                    // rotation.
                    obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    obj.transform.localPosition = GetCubePosition(xCo + 1, yCo);
                    obj.transform.localRotation = _gamePanel.transform.localRotation;
                    KingCubePowerPieceScript pieceScript = obj.GetComponent(typeof(KingCubePowerPieceScript)) as KingCubePowerPieceScript;
                    pieceScript.SetDirection(direct);
                    obj.name = "powerTag";
                }
                break;
            case 2:
                // bottomGap works as the lowest playable row, so a piece spawns only when there is
                // a playable row below.
                if (xCo > bottomGap)
                {
                    GameObject obj = GameObject.Instantiate(kingCubePowerPiecePrefab) as GameObject;
                    obj.transform.parent = _gamePanel.transform;
                    obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    obj.transform.localPosition = GetCubePosition(xCo - 1, yCo);
                    obj.transform.localRotation = _gamePanel.transform.localRotation;
                    KingCubePowerPieceScript pieceScript = obj.GetComponent(typeof(KingCubePowerPieceScript)) as KingCubePowerPieceScript;
                    pieceScript.SetDirection(direct);
                    obj.name = "powerTag";

                }
                break;
            case 3:
                // Mirrors the row checks on columns: leftGap is the lowest playable column, and
                // direction 4 uses colum - 1 - rightGap as its upper limit.
                if (yCo > leftGap)
                {
                    GameObject obj = GameObject.Instantiate(kingCubePowerPiecePrefab) as GameObject;
                    obj.transform.parent = _gamePanel.transform;
                    obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    obj.transform.localPosition = GetCubePosition(xCo, yCo - 1);
                    obj.transform.localRotation = _gamePanel.transform.localRotation;
                    KingCubePowerPieceScript pieceScript = obj.GetComponent(typeof(KingCubePowerPieceScript)) as KingCubePowerPieceScript;
                    pieceScript.SetDirection(direct);
                    obj.name = "powerTag";
                }
                break;
            case 4:
                if (yCo < colum - 1 - rightGap)
                {
                    GameObject obj = GameObject.Instantiate(kingCubePowerPiecePrefab) as GameObject;
                    obj.transform.parent = _gamePanel.transform;
                    obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    obj.transform.localPosition = GetCubePosition(xCo, yCo + 1);
                    obj.transform.localRotation = _gamePanel.transform.localRotation;
                    KingCubePowerPieceScript pieceScript = obj.GetComponent(typeof(KingCubePowerPieceScript)) as KingCubePowerPieceScript;
                    pieceScript.SetDirection(direct);
                    obj.name = "powerTag";
                }
                break;
        }
    }

    /// <summary>
    /// The left piece sits on the cube with direction 3. The right piece sits one column to the
    /// right, turned 180 degrees, with direction 4, which matches the left and right codes of
    /// InvokeKingPowerPieceAt.
    /// </summary>
    private void InvokeIceRowPowerAt(int xCo, int yCo)
    {
        GameObject leftPiece = GameObject.Instantiate(cubeIcePowerPiecePrefab) as GameObject;
        leftPiece.transform.parent = _gamePanel.transform;
        leftPiece.transform.localScale = new Vector3(1, 1, 1);
        leftPiece.transform.localPosition = GetCubePosition(xCo, yCo);
        CubeIcePowerPieceScript leftPieceScript = leftPiece.GetComponent(typeof(CubeIcePowerPieceScript)) as CubeIcePowerPieceScript;
        leftPieceScript.SetDirection(3);
        leftPiece.name = "powerTag";
        GameObject rightPiece = GameObject.Instantiate(cubeIcePowerPiecePrefab) as GameObject;
        rightPiece.transform.parent = _gamePanel.transform;
        rightPiece.transform.localScale = new Vector3(1, 1, 1);
        rightPiece.transform.localPosition = GetCubePosition(xCo, yCo + 1);
        rightPiece.transform.Rotate(new Vector3(0, 0, 1), 180);
        CubeIcePowerPieceScript rightPieceScript = rightPiece.GetComponent(typeof(CubeIcePowerPieceScript)) as CubeIcePowerPieceScript;
        rightPieceScript.SetDirection(4);
        rightPiece.name = "powerTag";
    }

    /// <summary>
    /// The up piece sits one row above, turned 90 degrees, with direction 1. The down piece sits on
    /// the cube, turned 270 degrees, with direction 2.
    /// </summary>
    private void InvokeIceColumPowerAt(int xCo, int yCo)
    {
        GameObject upPiece = GameObject.Instantiate(cubeIcePowerPiecePrefab) as GameObject;
        upPiece.transform.parent = _gamePanel.transform;
        upPiece.transform.localScale = new Vector3(1, 1, 1);
        upPiece.transform.localPosition = GetCubePosition(xCo + 1, yCo);
        upPiece.transform.Rotate(new Vector3(0, 0, 1), 90);
        CubeIcePowerPieceScript upPieceScript = upPiece.GetComponent(typeof(CubeIcePowerPieceScript)) as CubeIcePowerPieceScript;
        upPieceScript.SetDirection(1);
        upPiece.name = "powerTag";

        GameObject downPiece = GameObject.Instantiate(cubeIcePowerPiecePrefab) as GameObject;
        downPiece.transform.parent = _gamePanel.transform;
        downPiece.transform.localScale = new Vector3(1, 1, 1);
        downPiece.transform.localPosition = GetCubePosition(xCo, yCo);
        downPiece.transform.Rotate(new Vector3(0, 0, 1), 270);
        CubeIcePowerPieceScript downPieceScript = downPiece.GetComponent(typeof(CubeIcePowerPieceScript)) as CubeIcePowerPieceScript;
        downPieceScript.SetDirection(2);
        downPiece.name = "powerTag";
    }

    /// <summary>
    /// Both pieces start on the same cell and differ only in rotation and direction. While
    /// Splashing is set, each one gets DestroyFlag.
    /// </summary>
    private void InvokeRowPowerAt(int xCo, int yCo)
    {
        GameObject leftPiece = GameObject.Instantiate(cubePowerPiecePrefab) as GameObject;
        leftPiece.transform.parent = _gamePanel.transform; ;
        leftPiece.transform.localScale = new Vector3(1, 1, 1);
        leftPiece.transform.localPosition = GetCubePosition(xCo, yCo);
        CubePowerPieceScript pieceScript = leftPiece.GetComponent(typeof(CubePowerPieceScript)) as CubePowerPieceScript;
        pieceScript.SetDirection(3);
        if (Splashing)
        {
            pieceScript.DestroyFlag = true;
        }
        leftPiece.name = "powerTag";
        GameObject rightPiece = GameObject.Instantiate(cubePowerPiecePrefab) as GameObject;
        rightPiece.transform.parent = _gamePanel.transform; ;
        rightPiece.transform.localScale = new Vector3(1, 1, 1);
        rightPiece.transform.localPosition = GetCubePosition(xCo, yCo);
        rightPiece.transform.Rotate(new Vector3(0, 0, 1), 180);
        // The pieceScript variable is reused for the second piece, so the Splashing check has to
        // be repeated after each reassignment.
        pieceScript = rightPiece.GetComponent(typeof(CubePowerPieceScript)) as CubePowerPieceScript;
        pieceScript.SetDirection(4);
        if (Splashing)
        {
            pieceScript.DestroyFlag = true;
        }
        rightPiece.name = "powerTag";
    }

    /// <summary>
    /// Column version of InvokeRowPowerAt: up (90 degrees, direction 1) and down (270 degrees,
    /// direction 2), both on the same cell, with DestroyFlag set while Splashing.
    /// </summary>
    private void InvokeColumPowerAt(int xCo, int yCo)
    {
        GameObject upPiece = GameObject.Instantiate(cubePowerPiecePrefab) as GameObject;
        upPiece.transform.parent = _gamePanel.transform; ;
        upPiece.transform.localScale = new Vector3(1, 1, 1);
        upPiece.transform.localPosition = GetCubePosition(xCo, yCo);
        upPiece.transform.Rotate(new Vector3(0, 0, 1), 90);
        CubePowerPieceScript pieceScript = upPiece.GetComponent(typeof(CubePowerPieceScript)) as CubePowerPieceScript;
        pieceScript.SetDirection(1);
        upPiece.name = "powerTag";
        if (Splashing)
        {
            pieceScript.DestroyFlag = true;
        }

        GameObject downPiece = GameObject.Instantiate(cubePowerPiecePrefab) as GameObject;
        downPiece.transform.parent = _gamePanel.transform; ;
        downPiece.transform.localScale = new Vector3(1, 1, 1);
        downPiece.transform.localPosition = GetCubePosition(xCo, yCo);
        downPiece.transform.Rotate(new Vector3(0, 0, 1), 270);
        pieceScript = downPiece.GetComponent(typeof(CubePowerPieceScript)) as CubePowerPieceScript;
        pieceScript.SetDirection(2);
        downPiece.name = "powerTag";

        if (Splashing)
        {
            pieceScript.DestroyFlag = true;
        }
    }

    /// <summary>
    /// Moves the single power indicator object to a cell, creating it on first use, and records its
    /// power and coordinates in _cubePower, _cubePowerX and _cubePowerY.
    /// </summary>
    private void MoveCubePowerTo(int xCo, int yCo, int power)
    {
        if (cubePowerObj == null)
        {
            cubePowerObj = GameObject.Instantiate(cubePowerPrefab) as GameObject;
            // The 90-degree turn is applied only when the object is created. Later calls with
            // another power or direction keep whatever rotation it got first.
            if (power == 1 && _cubePower1Direction != 0)
            {
                cubePowerObj.transform.Rotate(new Vector3(0, 0, 1), 90);
            }
            cubePowerObj.transform.parent = _gamePanel.transform; ;
            (cubePowerObj.GetComponent(typeof(UISprite)) as UISprite).MakePixelPerfect();
        }
        (cubePowerObj.GetComponent(typeof(UISprite)) as UISprite).spriteName = "power" + (power - 1);
        cubePowerObj.transform.localPosition = GetCubePosition(xCo, yCo);
        _cubePower = power;
        _cubePowerX = xCo;
        _cubePowerY = yCo;
    }

    /// <summary>
    /// Empty body; calling it changes nothing.
    /// </summary>
    private void NotifyCubeSelected(int xCo, int yCo)
    {
    }

    private void NotifyCubeDeselected(int xCo, int yCo)
    {
    }

    /// <summary>
    /// ppos is a flat list of (row, column) pairs. The loop stops at Length - 1, so an odd trailing
    /// entry is ignored: with five entries, i runs 0 and 2 and ppos[4] is skipped. Only CoveredEx
    /// is set; other cubes are left unchanged.
    /// </summary>
    public void CoverCubesEx(int[] ppos)
    {
        GameCube gameCube;
        for (int i = 0; i < ppos.Length - 1; i += 2)
        {
            // Empty cells are logged and skipped instead of failing on GetComponent.
            if (_cubeData[ppos[i], ppos[i + 1]] == null)
            {
                Debug.Log("CoverCubesExceptPos  [" + ppos[i] + ",]" + ppos[i + 1] + " NULL");
                continue;
            }
            gameCube = _cubeData[ppos[i], ppos[i + 1]].GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube == null)
            {
                continue;
            }
            gameCube.CoveredEx = true;
        }
    }

    /// <summary>
    /// Order matters: every cube is covered first, and only then are the listed pairs uncovered.
    /// Reversing the two loops would leave the whole board covered.
    /// </summary>
    public void CoverCubesExceptPos(int[] ppos)
    {
        GameCube gameCube;
        foreach (GameObject cubeObj in allCubes)
        {
            gameCube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube == null)
            {
                continue;
            }
            gameCube.Covered = true;
        }

        for (int i = 0; i < ppos.Length - 1; i += 2)
        {
            if (_cubeData[ppos[i], ppos[i + 1]] == null)
            {
                Debug.Log("CoverCubesExceptPos  [" + ppos[i] + ",]" + ppos[i + 1] + " NULL");
                continue;
            }
            gameCube = _cubeData[ppos[i], ppos[i + 1]].GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube == null)
            {
                continue;
            }
            gameCube.Covered = false;
        }
    }

    /// <summary>
    /// Covers every cube whose type differs from t. Cubes of type t keep their current state and
    /// are not uncovered. GetComponent is not null-checked here.
    /// </summary>
    public void CoverCubesExceptType(int t)
    {
        GameCube gameCube;
        foreach (GameObject cubeObj in allCubes)
        {
            gameCube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.GetCubeType() != t)
            {
                gameCube.Covered = true;
            }
        }
    }

    public void UnCoverAllCubes()
    {
        foreach (GameObject cubeObj in allCubes)
        {
            GameCube gameCube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            gameCube.Covered = false;
        }
    }

    public void CoverAllCubes()
    {
        foreach (GameObject cubeObj in allCubes)
        {
            GameCube gameCube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            gameCube.Covered = true;
        }
    }

    /// <summary>
    /// Scans allCubes rather than indexing _cubeData. It sets Covered to false on every cube
    /// reporting these coordinates.
    /// </summary>
    public void CoverCube(int xCo, int yCo)
    {
        GameCube gameCube;
        foreach (GameObject cubeObj in allCubes)
        {
            gameCube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.GetCOX() == xCo && gameCube.GetCOY() == yCo)
            {
                gameCube.Covered = false;
            }
        }
    }

    /// <summary>
    /// Sets Covered to true on every cube at these coordinates, found by scanning allCubes.
    /// </summary>
    public void UnCoverCube(int xCo, int yCo)
    {
        GameCube gameCube;
        foreach (GameObject cubeObj in allCubes)
        {
            gameCube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.GetCOX() == xCo && gameCube.GetCOY() == yCo)
            {
                gameCube.Covered = true;
            }
        }
    }

    /// <summary>
    /// Returns the static _instance, which is null until it has been assigned.
    /// </summary>
    public static GameEngine GetInstance()
    {
        return _instance;
    }

    public bool GameTimePlaying()
    {
        return _gamePlaying;
    }

    /// <summary>
    /// Restarts the training check from frame 0 by setting the flag and resetting its frame index.
    /// </summary>
    public void CheckTrainingPending()
    {
        _checkTraningPending = true;
        _checkTraningPendingFrameIndex = 0;
    }

    public bool GamePendingEnd()
    {
        return _pendingGameLose || _pendingGameVictory;
    }

    /// <summary>
    /// Marks the round as lost only when the board is settled. That means no win or loss is already
    /// pending, no cubes are moving, no lose animation is running and no gather bullet is flying.
    /// Otherwise it returns silently, so the caller must ask again later.
    /// </summary>
    public void GameLosePending()
    {
        if (_pendingGameLose || _pendingGameVictory)
        {
            return;
        }

        if (HaveMovingCubes())
        {
            return;
        }

        if (_loseAnimingFlag == true)
        {
            return;
        }

        if (HaveGatherBulletFlying())
        {
            return;
        }

        // Resets the pending frame counter and stops play as soon as the loss becomes pending.
        _pendingFrameCount = 0;
        _pendingGameLose = true;
        _gamePlaying = false;
    }

    /// <summary>
    /// Victory takes priority over loss: a pending loss is cleared first. After that, a pending
    /// victory or a running victory animation stops a second start.
    /// </summary>
    public void GameVictoryPending()
    {
        if (_pendingGameLose)
        {
            _pendingGameLose = false;
        }

        if (_pendingGameLose || _pendingGameVictory)
        {
            return;
        }

        if (victoryAnimingFlag == true)
        {
            return;
        }

        MessageWindow.GetInstance().CloseOutMovesWindow();

        // Started by name, so it can also be stopped by name with StopCoroutine.
        StartCoroutine("GameVictoryAnim1Co");
    }

    /// <summary>
    /// Sets victoryAnimingFlag at once to block repeat calls. With moves left, it polls every 0.4 s
    /// until cubes and bullets settle, then plays fixed steps of 0.45, 0.5 and 0.5 seconds. With no
    /// moves left, it shows the splash and particles at once.
    /// </summary>
    IEnumerator GameVictoryAnim1Co()
    {
        victoryAnimingFlag = true;
        if (StageManager.GetInstance().StageMoves > 0)
        {
            while (HaveMovingCubes() || HaveGatherBulletFlying())
            {
                yield return new WaitForSeconds(0.4f);
            }

            MusicManager.GetInstance().PlaySE(11, 80, 3);

            // Two star particles start at x = -400 and x = 400 and meet at the centre in 0.5 s.
            // Each is destroyed by its tween's onComplete callback.
            particleObj1 = GameObject.Instantiate(myStarParticle1) as GameObject;
            particleObj1.transform.parent = GameView.GetInstance().transform;
            particleObj1.transform.localScale = new Vector3(1, 1, 1);
            particleObj1.transform.localPosition = new Vector3(-400, 0, -80);
            particleObj2 = GameObject.Instantiate(myStarParticle1) as GameObject;
            particleObj2.transform.parent = GameView.GetInstance().transform;
            particleObj2.transform.localScale = new Vector3(1, 1, 1);
            particleObj2.transform.localPosition = new Vector3(400, 0, -80);

            iTween.MoveTo(particleObj1, iTween.Hash("position", new Vector3(0, 0, particleObj1.transform.localPosition.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "VictoryParticle1TweenComplete", "onCompleteTarget", this.gameObject));
            iTween.MoveTo(particleObj2, iTween.Hash("position", new Vector3(0, 0, particleObj2.transform.localPosition.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "VictoryParticle2TweenComplete", "onCompleteTarget", this.gameObject));
            yield return new WaitForSeconds(0.45f);
            BackgroundSplashSprite.GetInstance().StartVictorySplash(0.4f);
            ShowVictoryParticle();

            // The new objects are children of _powerPanel, so its local offset is subtracted. For
            // example, a panel at (40, -20) gives a local position of (280, 420), which is (320,
            // 400) in the panel's parent space.
            float magicX = _powerPanel.transform.localPosition.x;
            float magicY = _powerPanel.transform.localPosition.y;

            GameObject wellDownObj = GameObject.Instantiate(wellDownPrefab) as GameObject;
            wellDownObj.transform.parent = _powerPanel.transform;
            // Created at zero scale, unlike the final catch object, which keeps its prefab scale.
            wellDownObj.transform.localScale = new Vector3(0, 0, 0);
            wellDownObj.transform.localPosition = new Vector3(320 - magicX, 400 - magicY, 0);

            yield return new WaitForSeconds(0.5f);
            GameObject finalCatchObj = GameObject.Instantiate(finalCatchPrefab) as GameObject;
            finalCatchObj.transform.parent = _powerPanel.transform;
            finalCatchObj.transform.localPosition = new Vector3(320 - magicX, 400 - magicY, 0);

            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            BackgroundSplashSprite.GetInstance().StartVictorySplash(0.4f);
            ShowVictoryParticle();
        }

        // The victory becomes pending only after the whole sequence has finished.
        // victoryAnimingFlag is cleared last.
        _pendingFrameCount = 0;
        _pendingGameVictory = true;
		_gamePendingV = true;
        victoryAnimingFlag = false;
    }

    /// <summary>
    /// The name must match the "onComplete" string given to iTween. If it is renamed, the callback
    /// silently stops and the particle is not destroyed.
    /// </summary>
    void VictoryParticle1TweenComplete()
    {
        Destroy(particleObj1);
    }

    void VictoryParticle2TweenComplete()
    {
        Destroy(particleObj2);
    }

    /// <summary>
    /// Waits 0.65 s and then clears _gameReinitFlaging. It reshuffles only when the board has no
    /// match and no legal swap.
    /// </summary>
    IEnumerator WaitForCheckReinit()
    {
        yield return new WaitForSeconds(0.50f + 0.15f);

        _gameReinitFlaging = false;
        if (!CheckDisappearAll() && !CheckIfCanSwitch())
        {
            GameReinit();
        }
    }

    /// <summary>
    /// Returns true while any cube in allCubes is still flying from a reshuffle.
    /// </summary>
    bool HaveCubesReinitFlying()
    {
        GameCube gameCube;
        foreach (GameObject cubeObj in allCubes)
        {
            gameCube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.IsReinitFlying())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Polls every 0.1 s until reshuffled cubes land, resets the background flags, waits another
    /// 0.4 s and then clears _gameNewReinitFlaging. A match or a legal swap resets reinitTryTimes
    /// to 0. Otherwise it calls GameReinit again.
    /// </summary>
    IEnumerator WaitForCheckNewReinit()
    {
        while (HaveCubesReinitFlying())
        {
            yield return new WaitForSeconds(0.1f);
        }

        ResetBackgroundBlockFlags();

        yield return new WaitForSeconds(0.40f);

        _gameNewReinitFlaging = false;

        if (CheckDisappearAll())
        {
            reinitTryTimes = 0;
        }
        else if (!CheckIfCanSwitch())
        {
            GameReinit();
        }
        else
        {
            reinitTryTimes = 0;
            // Power tips are refreshed only on the branch where swaps exist and no match is on the
            // board.
            UpdateAllCubesPowerTips();
        }
    }

    /// <summary>
    /// Only arms the reshuffle: it sets the flag, resets the frame index and starts the cursor at
    /// the top row (row - 1), column 0.
    /// </summary>
    public void GameReinitEx()
    {
        _gameReinitFlaging = true;
        _gameReinitFrameIndex = 0;
        _gameReinitX = row - 1;
        _gameReinitY = 0;
    }

    /// <summary>
    /// True while either reshuffle path is still in progress.
    /// </summary>
    public bool IsGameReiniting()
    {
        return _gameReinitFlaging || _gameNewReinitFlaging;
    }

    /// <summary>
    /// Scales x and y only, keeping z at 1, and skips cubes that are excluded from reshuffling.
    /// </summary>
    void SetAllCubesScale(float ts)
    {
        GameCube gameCube;
        foreach (GameObject cubeObj in allCubes)
        {
            gameCube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.IsNonCanReinitCube())
            {
                continue;
            }
            gameCube.transform.localScale = new Vector3(ts, ts, 1);
        }
    }

    /// <summary>
    /// Walks the game panel's children rather than allCubes, so children without GameCube are
    /// skipped by the null check. Random.Range with integers excludes its maximum, so a count of 5
    /// yields types 1 to 5.
    /// </summary>
    private void ReinitCubesTypes()
    {
        int nChildCount = _gamePanel.transform.childCount;
        GameCube gameCube;

        for (int i = 0; i < nChildCount; i++)
        {
            gameCube = _gamePanel.transform.GetChild(i).GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube == null || gameCube.IsNonCanReinitCube())
            {
                continue;
            }
            int ranType = UnityEngine.Random.Range(1, _cubeTypeCount + 1);
            gameCube.SetCubeType(ranType, false);
            NotifyCubeTypeChangedNoCheck(gameCube.GetCOX(), gameCube.GetCOY(), ranType, gameCube);
        }
    }

    public void GameReinit()
    {
        GameReinitNew();
    }

    public void GameReinitNew()
    {
        // Once reinitTryTimes exceeds 9, the game is destroyed and the stage reported as failed
        // instead of trying again. This method does not increment the counter itself.
        if (reinitTryTimes > 9)
        {
            GameEngine.GetInstance().GameDestroy();
            MessageWindow.GetInstance().StageFailed(true);

            return;
        }
        _gameNewReinitFlaging = true;
        _gameNewReinitFrameIndex = 0;
    }

    /// <summary>
    /// Caches the stage's four gather types so that GetGatherType can answer without going back to
    /// StageManager. GameStart calls it only in gather mode.
    /// </summary>
    public void GenerateGatherType()
    {
        gatherType1 = StageManager.GetInstance().GetGatherType(1);
        gatherType2 = StageManager.GetInstance().GetGatherType(2);
        gatherType3 = StageManager.GetInstance().GetGatherType(3);
        gatherType4 = StageManager.GetInstance().GetGatherType(4);
    }

    /// <summary>
    /// Any index outside 1 to 4 returns 0.
    /// </summary>
    public int GetGatherType(int ii)
    {
        if (ii == 1)
        {
            return gatherType1;
        }
        else if (ii == 2)
        {
            return gatherType2;
        }
        else if (ii == 3)
        {
            return gatherType3;
        }
        else if (ii == 4)
        {
            return gatherType4;
        }
        return 0;
    }

    /// <summary>
    /// Empty body; calling it changes nothing.
    /// </summary>
    public void GenerateTrappedCubes()
    {
        
    }

    public bool UserPlayedThisRound
    {
        get { return _userPlayedThisRound; }
    }

    public bool VideoAdsBonusFlag
    {
        get { return _videoAdsBonusFlag; }
        set { _videoAdsBonusFlag = value; }
    }

    /// <summary>
    /// Order matters here. Flags reset first, then ReInitStageData runs before CubeTypeCount,
    /// TargetDiamondNum and the gaps are read. The moves booster is added before UpdateMoves so the
    /// banner shows the total. InitCubeData allocates the arrays before GenerateGameBackground.
    /// </summary>
    public void GameStart()
    {
        VideoAdsBonusFlag = false;
        _stageBomb1Flag = false;
        _stageBomb2Flag = false;
        _stageBomb3Flag = false;
        _stageBomb5Flag = false;
        gameInitFinished = false;
        _switching = false;
        _checkFruitsMovingFlag = false;
        _userPlayedThisRound = false;
        lastMatchTime = System.DateTime.Now;
        _newGameFlag = true;
        GameView.GetInstance().Score = 0;
        matchCombo = 0;
        totalJewels = 0;
        stage3PowerFlag = true;
        stage2PowerFlag = true;
        _currentDiamondNum = 0;
        ToState(1);

        // The start time is taken only if the game was not already playing, so a restart during
        // play keeps the earlier time.
        if (!_gamePlaying)
        {
            _gameStartTime = System.DateTime.Now;
        }

        _gamePause = false;
        _pendingGameLose = false;
        _gamePlaying = true;
		_gamePendingV = false;

        StageManager.GetInstance().ReInitStageData(GameView.GetInstance().Stage);
        _cubeTypeCount = StageManager.GetInstance().CubeTypeCount;
        _leftDiamondNum = StageManager.GetInstance().TargetDiamondNum;

        int leftGap = StageManager.GetInstance().GetLeftGap();
        int rightGap = StageManager.GetInstance().GetRightGap();
        int topGap = StageManager.GetInstance().GetTopGap();
        int bottomGap = StageManager.GetInstance().GetBottomGap();
        // The panel x offset works out to (rightGap - leftGap) * tileWidth / 2. With leftGap 1,
        // rightGap 0 and tileWidth 70, that is 35 - 70 = -35.
        float realWidth = (leftGap + rightGap) * tileWidth;
        float realHeight = (topGap + bottomGap) * tileHeight;

        // Boards of up to 9 rows are also offset vertically by the top and bottom gaps. Taller
        // boards keep y at 0.
        if (row <= 9)
        {
            _gamePanel.transform.localPosition = new Vector3((realWidth) / 2 - leftGap * tileWidth, (realHeight) / 2 - bottomGap * tileHeight, 0);
            _backgroundPanel.transform.localPosition = new Vector3((realWidth) / 2 - leftGap * tileWidth, (realHeight) / 2 - bottomGap * tileHeight, 0);
            _backgroundTilePanel.transform.localPosition = new Vector3((realWidth) / 2 - leftGap * tileWidth, (realHeight) / 2 - bottomGap * tileHeight, 0);

            // The power panel uses the same offset but sits at z -10, unlike the other panels at
            // 0.
            _powerPanel.transform.localPosition = new Vector3((realWidth) / 2 - leftGap * tileWidth, (realHeight) / 2 - bottomGap * tileHeight, -10);

            _gameParticleObjs.transform.localPosition = new Vector3((realWidth) / 2 - leftGap * tileWidth, (realHeight) / 2 - bottomGap * tileHeight, 0);
        }
        else
        {
            _gamePanel.transform.localPosition = new Vector3((realWidth) / 2 - leftGap * tileWidth, 0, 0);
            _backgroundPanel.transform.localPosition = new Vector3((realWidth) / 2 - leftGap * tileWidth, 0, 0);
            _backgroundTilePanel.transform.localPosition = new Vector3((realWidth) / 2 - leftGap * tileWidth, 0, 0);

            _powerPanel.transform.localPosition = new Vector3((realWidth) / 2 - leftGap * tileWidth, 0, -10);

            _gameParticleObjs.transform.localPosition = new Vector3((realWidth) / 2 - leftGap * tileWidth, 0, 0);
        }

        if (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_GATHER)
        {
            GenerateGatherType();
        }
        if (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_DIAMOND || StageManager.GetInstance().IsGatherDiamond())
        {
            GenerateDiamondPos();
        }

        // Booster 1 adds 5 moves to the stage's move count.
        if (JMBoosterPanel.GetInstance().IsBoostEnable(1))
        {
            StageManager.GetInstance().StageMoves += 5;
        }
        // _output2Flag follows booster 3 on every start, so it never carries over from the
        // previous round.
        if (JMBoosterPanel.GetInstance().IsBoostEnable(3))
        {
            _output2Flag = true;
        }
        else
        {
            _output2Flag = false;
        }

        GameTopBannerView.GetInstance().UpdateMoves();

        BossManager.GetInstance().InitBossdata();

        // The fish object is hidden in boss mode and shown in every other mode.
        if (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_BOSS)
        {
            fishObject.SetActive(false);
        }
        else
        {
            fishObject.SetActive(true);
        }


        InitViewWindow();
        InitCubeData();
        GenerateGameBackground();

        InitCubeFocus();
    }

    private void InitCubeFocus()
    {
    }

    /// <summary>
    /// Creates fresh grids sized row by colum along with new queues and lists, dropping any
    /// references from the previous round. The type reflection grid is explicitly zeroed.
    /// </summary>
    private void InitCubeData()
    {
        _data = new int[row, colum];
        _cubeData = new GameObject[row, colum];
        _backgroundBlockObjs = new GameObject[row, colum];
        birthQueue = new Queue();
        fallingCubes = new ArrayList();
        allCubes = new ArrayList();
        this.cubesTypeReflection = new int[row, colum];
        this.cubesScriptReflection = new GameCube[row, colum];
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < colum; j++)
            {
                this.cubesTypeReflection[i, j] = 0;
            }
        }

        _gameInitIndexX = 0;
        _gameInitIndexY = 0;
        _gameInitFrameIndex = 0;

        // The pressed cube is set to -1, which lies outside every valid index.
        _pressedCubeX = -1;
        _pressedCubeY = -1;
    }

    /// <summary>
    /// Returns the previous state, so a caller can restore it.
    /// </summary>
    private int ToState(int newState)
    {
        int lastState = _gameState;
        _gameState = newState;

        return lastState;
    }

    private bool InState(int state)
    {
        return _gameState == state;
    }

    /// <summary>
    /// x is the centre of column yCo: (yCo + 1) * w - w / 2, so with w = 70 and yCo = 2 it is 175.
    /// y sits one tile above the top row, at (row + 1) * tileHeight.
    /// </summary>
    private void SetBirthPlace(GameObject obj, int xCo, int yCo)
    {
        obj.transform.localPosition = new Vector3((yCo + 1) * tileWidth - tileWidth / 2, (row + 1) * tileHeight, 0);
    }

    /// <summary>
    /// Returns -1 for a row or column out of range, or for an empty cell. Otherwise it returns the
    /// type stored in _data.
    /// </summary>
    public int GetCubeTypeEx(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
        {
            return -1;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return -1;
        }

        if (_cubeData[xCo, yCo] == null)
        {
            return -1;
        }

        return _data[xCo, yCo];
    }

    public int CurrentDiamondNum
    {
        get { return _currentDiamondNum; }
        set { _currentDiamondNum = value; }
    }

}
