/*
 * Drives the board once per frame. It measures the frame rate, advances flag-plus-counter timers
 * that hold board checks back until cubes and musks stop moving, plays the two reshuffle
 * sequences, slides the view window to its target row, and then walks an ordered chain of
 * end-of-stage and pause states. Several of those states return early, so the idle hint, the state
 * 1 board fill and the birth queue run only on frames that none of them claims. The fill reads
 * each cell's StageManager background, turns it into a cube type plus decorations, and rewrites
 * that background as it is consumed.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
    void Update()
    {
        // timeleft counts down real seconds while frames counts rendered frames. Together they
        // give a frame count per updateInterval, not a rate divided by time.
        timeleft -= Time.deltaTime;
        ++frames;

        // Runs before any early return below, so it is reached on every frame, including frames
        // spent destroying, paused or in an end-of-stage state.
        this.UpdateGameDiamondTipsShadow();

        // _powerTipsFrameIndex cycles 0 through 100. It reaches 101 and is set back to 0 in the
        // same frame, so no reader ever sees a value above 100.
        this._powerTipsFrameIndex++;

        if (this._powerTipsFrameIndex > 100)
        {
            this._powerTipsFrameIndex = 0;
        }

        if (timeleft <= 0.0)
        {
            // When the interval runs out, the counted frames are stored as they are. With
            // updateInterval at 1.0 and 60 frames drawn, currentFrameRate reads 60. With 0.5 it
            // reads about 30 at the same speed.
            timeleft = updateInterval;
            currentFrameRate = frames;
            frames = 0;
        }

        bool checkPointFlag = false;
        if (checkPointFlag)
        {
            Debug.Log("GameEngine  Update  enter ");
        }

        // Cleared at the top of each frame, so DestroyCubeCurrentFrameFlag can only be true later
        // in this frame if something sets it again during this frame's processing.
        this.DestroyCubeCurrentFrameFlag = false;

        // 自动运行
        StageManager.GetInstance().Update();

        // 每当开始消除便置切换无解的判定标志值为1,最多只连续3次无解自动刷新
        if (_pendingCheckIfCanSwitch)
        {
            // 如果已经有糖果或炮在运动则继续判定直到无Cube在移动
            if ((!HaveMuskMoving()) && !HaveMovingCubes())
            {
                // _pendingCheckFrameIndex advances only on frames where neither musks nor cubes
                // are moving. PENDING_CHECK_FRAME_GAP therefore counts quiet frames, and a long
                // cascade postpones the check without using up the gap.
                _pendingCheckFrameIndex++;
            }

            if (_pendingCheckFrameIndex > PENDING_CHECK_FRAME_GAP)
            {
                // The flag is dropped before testing, so the solvability check runs once per
                // arming. If no match already sits on the board and no swap can make one,
                // GameReinit reshuffles.
                _pendingCheckIfCanSwitch = false;

                // && short-circuits, so CheckIfCanSwitch is evaluated only when CheckDisappearAll
                // returns false.
                if (CheckDisappearAll() == false && CheckIfCanSwitch() == false)
                {
                    GameReinit();
                }
            }
        }


        if (_pendingCheckEmpty)
        {
            // Only moving musks hold this counter back. Moving cubes do not, unlike the
            // solvability check above.
            if (!HaveMuskMoving())
            {
                _pendingCheckEmptyFrameIndex++;
            }


            // After nine quiet frames (index 9 is the first value above 8), the flag is cleared
            // and CheckEmptyCubeAll runs once.
            if (_pendingCheckEmptyFrameIndex > 8)
            {
                _pendingCheckEmpty = false;
                CheckEmptyCubeAll();
            }

        }
        

        // The training step advances after more than ten frames without moving cubes. A frame with
        // moving cubes pauses the count but does not restart it, and the flag is cleared before
        // CheckNextTrainingStep so the step is requested once.
        if (_checkTraningPending && !this.HaveMovingCubes()) {
			_checkTraningPendingFrameIndex++;
			if(_checkTraningPendingFrameIndex > 10) {
				_checkTraningPending = false;
				MessageWindow.GetInstance ().CheckNextTrainingStep ();
			}
		}

        // 手动刷新
        if (this._gameReinitFlaging)
        {
            // _gameReinitFrameIndex counts frames since this reshuffle began. Frame 1 plays the
            // sound and builds the NoMatch banner, frames 2 to 30 only wait, and re-typing starts
            // at frame 31.
            this._gameReinitFrameIndex ++;
            if (this._gameReinitFrameIndex == 1) {
                MusicManager.GetInstance ().PlaySE (31, 100, 3);

				// A new banner object is created from victorySpritePrefab and parented under
				// _powerPanel. It is not kept in any field here.
				GameObject victory = (GameObject)Object.Instantiate(this.victorySpritePrefab);
				victory.transform.parent = this._powerPanel.transform;
				// Starts at zero scale, so the banner is invisible at the moment it is placed.
				victory.transform.localScale = new Vector3 (0f, 0f, 0f);
				// Subtracting the panel's own local position turns the fixed point (320, 420) into
				// panel-local coordinates. For example, with an unscaled panel at (0, -240), the
				// banner sits at local (320, 660) and still lands at (320, 420) in the parent's
				// space.
				victory.transform.localPosition = new Vector3((320f - this._powerPanel.transform.localPosition.x), (420f - this._powerPanel.transform.localPosition.y), -10);

				// GetComponent with as yields null when the prefab lacks SpriteUpInDownOut1, and
				// the assignments below would then throw. The prefab must carry that component.
				SpriteUpInDownOut1 sprite = victory.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
				// Banner name, depth 34, an entry offset of 80 and a LastTime of 0.8 are used here
				// and again, unchanged, in the second reshuffle branch below.
				sprite.SpriteName = "NoMatch";
				sprite.Depth = 34;
				sprite.InYOffsetPos = 80;
				sprite.LastTime = 0.8f;
			}

            // From frame 31 on, one cube is re-typed per frame while _gameReinitX is non-negative.
            // _gameReinitX and _gameReinitY form a cursor that sweeps all columns of a row before
            // moving to the next lower row index.
            if (this._gameReinitFrameIndex > 30 && this._gameReinitX >= 0) {
                // A cell without a cube gives null and is skipped, but it still uses up that
                // frame.
                GameCube TargetCubeScript = this.GetCubeScriptWithTarget (this._gameReinitX, this._gameReinitY);
                if (TargetCubeScript != null) {
                    TargetCubeScript.ReinitTypes ();
                }

                this._gameReinitY++;
                if (this._gameReinitY >= colum) {
                    this._gameReinitY = 0;
                    // Example with colum 9: Y runs 0 to 8 over nine frames, then resets and X
                    // drops by one. When the row just finished is row 0, WaitForCheckReinit starts
                    // and X becomes -1, which ends the sweep.
                    if(this._gameReinitX == 0) {
                        this.StartCoroutine("WaitForCheckReinit");
                    }
                    this._gameReinitX--;
                }
            }
        }

        // 手动刷新
        if (this._gameNewReinitFlaging)
        {
            // Unlike the first reshuffle, this one swaps everything in a single frame. The swap
            // happens when the counter equals exactly 60, so it is not repeated while the counter
            // keeps climbing with the flag still set.
            this._gameNewReinitFrameIndex ++;
            if (this._gameNewReinitFrameIndex == 1) {
                MusicManager.GetInstance ().PlaySE (31, 100, 3);

                GameObject victory = (GameObject)Object.Instantiate (this.victorySpritePrefab);
                victory.transform.parent = this._powerPanel.transform;
                victory.transform.localScale = new Vector3 (0f, 0f, 0f);
                victory.transform.localPosition = new Vector3 ((320f - this._powerPanel.transform.localPosition.x), (420f - this._powerPanel.transform.localPosition.y), -10);

                SpriteUpInDownOut1 sprite = victory.GetComponent (typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
                sprite.SpriteName = "NoMatch";
                sprite.Depth = 34;
                sprite.InYOffsetPos = 80;
                sprite.LastTime = 0.8f;
            }

            if (this._gameNewReinitFrameIndex == 60) {
                // 先初始化一个数组给交换用
                int [,] ReinitPot= new int[row, colum];
                GameCube TargetCubeScript;
                // 改变交换计数器
                this.reinitTryTimes ++;
                // 初始化
                for(int x = this._currentWindowStartRow; x < this._currentWindowStartRow + 9; x ++) {
                    // Every window cell starts as -1 and may be downgraded to -2 or -3. This first
                    // pass must finish before pairing begins, because the pairing pass inspects
                    // cells ahead of its own position.
                    for(int y = 0; y < colum; y ++) {
                        ReinitPot[x, y] = -1;

                        // 没有Cube是-2
                        if(this._cubeData[x, y] == null) {
                            ReinitPot[x, y] = -2;
                            continue;
                        }
                        // 锁住的不能交换是-3
                        TargetCubeScript = this._cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube;
                        // IsCubeCanReinit decides which cubes stay put. Those cells get -3 and are
                        // neither moved nor picked as partners.
                        if(this.IsCubeCanReinit(TargetCubeScript) == false) {
                            ReinitPot[x, y] = -3;
                            continue;
                        }
                    }
                }

                // Second pass: each still-free cell looks for a random free partner. Both cells
                // are then marked with each other's encoded position, so every planned move is a
                // two-way swap.
                for(int x = this._currentWindowStartRow; x < this._currentWindowStartRow + 9; x ++) {
                    for(int y = 0; y < colum; y ++) {
                        // 已经交换过了 或者 没有cube或者无法交换 或者已经 >= 0了  就跳过
                        if(ReinitPot[x, y] == -2 || ReinitPot[x, y] == -3 || ReinitPot[x, y] >= 0) {
                            continue;
                        }
                            
                        TargetCubeScript = this._cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube;
                        if(this.IsCubeCanReinit(TargetCubeScript) == false) {
                            continue;
                        }
                        
                        // The search starts from a random window cell. Random.Range with int
                        // arguments excludes the upper bound, so firstTryX stays inside the window
                        // rows and firstTryY stays in 0 to colum - 1.
                        int firstTryX = Random.Range(this._currentWindowStartRow, this._currentWindowStartRow + 9);
                        int firstTryY = Random.Range(0, this.colum);

                        bool swapSuccess = false;
                        // The cursor is advanced before each test, wrapping column and then row
                        // inside the window. So 9 * colum - 1 steps visit every window cell once
                        // except the random start cell. With colum 9 that is 80 candidates out of
                        // 81.
                        for(int outer = 0; outer < 9 * this.colum - 1; outer ++) {
                            firstTryY ++;
                            if(firstTryY >= this.colum) {
                                firstTryY = 0;
                                firstTryX ++;
                                if(firstTryX >= this._currentWindowStartRow + 9) {
                                    firstTryX = this._currentWindowStartRow;
                                }
                            }
                            // 和当前的是一样的就跳过
                            if(firstTryX == x && firstTryY == y) {
                                continue;
                            }
                            // Empty, fixed or already paired candidates are skipped, which keeps
                            // every cell in at most one pair.
                            if(ReinitPot[firstTryX, firstTryY] == -2 || ReinitPot[firstTryX, firstTryY] == -3 || ReinitPot[firstTryX, firstTryY] == -4 || ReinitPot[firstTryX, firstTryY] >= 0) {
                                continue;
                            }
                            TargetCubeScript = this._cubeData[firstTryX, firstTryY].GetComponent(typeof(GameCube)) as GameCube;
                            if(this.IsCubeCanReinit(TargetCubeScript) == false) {
                                continue;
                            }
                            // Partners are stored as x * row + y and decoded with / row and % row,
                            // which round-trips while y < row. Example with row 12: cell (5, 3) is
                            // stored as 63, and 63 / 12 = 5, 63 % 12 = 3.
                            ReinitPot[firstTryX, firstTryY] = x * row + y;
                            ReinitPot[x, y] = firstTryX * row + firstTryY;

                            swapSuccess = true;
                            break;
                        }
                        // 找不到替换位置
                        if(swapSuccess == false) {
                            // Setting x and y to 100 makes both loop conditions fail once
                            // incremented, as long as colum and the window end are at most 101.
                            // Pairing stops at the first cell that found no partner, for example
                            // the last movable cell when their count is odd. Pairs recorded so far
                            // are still carried out, and the remaining -1 cells stay where they
                            // are.
                            x = y = 100;
                        }
                    }
                }

                // 开始做出交换
                for(int x = this._currentWindowStartRow; x < this._currentWindowStartRow + 9; x ++) {
                    for(int y = 0; y < colum; y ++) {
                        if(ReinitPot[x, y] < 0) {
                            continue;
                        }
                        TargetCubeScript = this._cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube;
                        // The partner must also hold a non-negative code. Pairs are always written
                        // on both sides at once, so this holds for every recorded pair.
                        if(ReinitPot[ReinitPot[x, y] / row, ReinitPot[x, y] % row] < 0) {
                            continue;
                        }
                        // The cube's logical cell is set first, and StartReinitFly then animates
                        // it toward that cell.
                        TargetCubeScript.SetGameCoordinate(ReinitPot[x, y] / row, ReinitPot[x, y] % row);
                        TargetCubeScript.StartReinitFly();
                    }
                }
                // WaitForCheckNewReinit starts once, after every flight has begun.
                this.StartCoroutine("WaitForCheckNewReinit");
            }
        }


		// While _superPowerFlag is set, frames are counted only when the game panel has no child
		// named SuperPower. After the sixth such frame the flag clears. Frames where that child
		// exists do not reset the count.
		if (this._superPowerFlag) {
			if (this._gamePanel.transform.Find("SuperPower") == null) {
				this._superPowerFrameIndex++;

				if (this._superPowerFrameIndex > 5) {
					int partNum = this._gamePanel.transform.childCount;
					this._superPowerFlag = false;
				}
			}
		}


        // 滑动窗口移动
        if (this._viewWindowSlipping)
        {
            // Target panel height for the current window is -_currentWindowStartRow * tileHeight.
            // For example, start row 3 with tileHeight 80 gives -240.
            float positionY = (float)(-(float)this._currentWindowStartRow * this.tileHeight);

            // viewWindowSpeed is in units per second, and Time.deltaTime turns it into this
            // frame's step. At 240 and 60 frames per second, the panel moves 4 units per frame.
            float currentSpeed = this.viewWindowSpeed * Time.deltaTime;

            // 速度变化，开始减速
            if (Mathf.Abs(this._gamePanel.transform.localPosition.y - (float)positionY) <= 150)
            {
                // Within 150 units of the target, the speed drops by 2 per frame to a floor of
                // 100. Farther away it rises by 2 per frame to a cap of 240. The change is per
                // frame, so it ramps faster at higher frame rates, and this frame's step was
                // already computed from the old speed.
                this.viewWindowSpeed -= 2;
                if (this.viewWindowSpeed < 100)
                {
                    this.viewWindowSpeed = 100;
                }
            }
            else
            {
                this.viewWindowSpeed += 2;
                if (this.viewWindowSpeed > 240)
                {
                    this.viewWindowSpeed = 240;
                }
            }

            // Snapping once the remaining gap is no larger than one step keeps the panel from
            // overshooting and oscillating around the target.
            if (Mathf.Abs(this._gamePanel.transform.localPosition.y - (float)positionY) <= currentSpeed)
            {
                this.SetViewWindowByY(positionY);
                // The slide is over: the panel sits exactly on target, sliding stops, and the
                // first completed slide marks initialisation as finished.
                this._viewWindowSlipping = false;
                if (this.gameInitFinished == false)
                {
                    this.gameInitFinished = true;
                }
                // 初始化时会移动row，这里预防初始报错
                this.row = this._currentWindowStartRow + 9;
                this.DestoryCubesAboveRow();
                // 动画结束做一次检查空位
                this.CheckEmptyCubeAll();

                // _orignalPosition records the resting panel position taken after the snap.
                this._orignalPosition = this._gamePanel.transform.localPosition;


                // CheckDisappearAll runs before the solvability test, and its result is not used
                // here.
                CheckDisappearAll();

                // On stages 2 and 3, the target banner appears only while Score is zero or below,
                // that is, when the slide ends before anything has scored.
                if (StageManager.GetInstance().CurrentStage == 2 && GameView.GetInstance().Score <= 0)
                {
                    MessageWindow.GetInstance().ShowStageTargetBanner();
                }

                if (StageManager.GetInstance().CurrentStage == 3 && GameView.GetInstance().Score <= 0)
                {
                    MessageWindow.GetInstance().ShowStageTargetBanner();
                }

                // If no swap can make a match, the board is reshuffled immediately. The deferred
                // solvability check is armed as well, with its counter at zero.
                if (!CheckIfCanSwitch())
                {
                    this.GameReinit();
                }

                _pendingCheckIfCanSwitch = true;
                _pendingCheckFrameIndex = 0;
                // Resetting lastMatchTime restarts the 4000 ms idle timer that leads to ShowHint2
                // further down.
                lastMatchTime = System.DateTime.Now;
            }
            else
            {
                // The panel moves one step toward positionY in either direction. Only upward moves
                // are tested for crossing a row boundary.
                if (this._gamePanel.transform.localPosition.y < positionY)
                {
                    // 每向上移动一块，就检查是否消除及是否需要生成新的powerfruit
                    if (this._gamePanel.transform.localPosition.y % tileHeight <= -60f && (this._gamePanel.transform.localPosition.y + currentSpeed) % tileHeight > -60f)
                    {
                        // C# % keeps the dividend's sign, so for negative y the remainder lies
                        // between -tileHeight and 0. The call fires when this step carries it past
                        // -60. Example with tileHeight 100: y = -262 gives -62, a step of 4
                        // reaches -258 which gives -58, so the call gets (int)(-262 / 100) = -2.
                        CheckPowerFruitFlyAgain((int)(this._gamePanel.transform.localPosition.y / tileHeight));
                    }
                    this.SetViewWindowByY(this._gamePanel.transform.localPosition.y + currentSpeed);
                }
                else
                {
                    // Downward moves take the step with no boundary test.
                    this.SetViewWindowByY(this._gamePanel.transform.localPosition.y - currentSpeed);
                }
            }
        }

        // 检查由于下降形成的3连或N连
        if (this._pendingCheckFruitsMoveFlag)
        {
            // _pendingCheckFruitsFrameIndex drives a 14-frame cycle: at offset 7 pigs are handled,
            // and at offset 0 the board is tested.
            this._pendingCheckFruitsFrameIndex ++;

            // 检查四周有水果的猪并放下猪
            if (this._pendingCheckFruitsFrameIndex % 14 == 7 && this.HavePigs ())
            {
                // DestoryAllPigs runs only when HavePigs reports some, at most once per cycle.
                this.DestoryAllPigs();
            }

            // On frames that are a multiple of 14, the board is tested only when nothing is being
            // destroyed and no cube is moving.
            if (this._pendingCheckFruitsFrameIndex % 14 == 0)
            {
                // 有正在消失的水果或移动的水果
                if (!this.DestroyingCubes && !this.HaveMovingCubes())
                {
                    // Out of moves during play, GameLosePending is called and Update returns
                    // immediately. Nothing below runs this frame, and the pending flag stays set.
                    if (this._gamePlaying && StageManager.GetInstance().StageMoves <= 0)
                    {
                        this.GameLosePending();
                        return;
                    }

                    // This path also returns early without clearing the flag while the
                    // out-of-moves window is showing or moves are at zero. The test repeats at the
                    // next multiple of 14.
                    if (MessageWindow.GetInstance().IsShowOutMovesWindow() || StageManager.GetInstance().StageMoves <= 0)
                    {
                        return;
                    }
                    else
                    {
                        // Only with moves left and that window hidden does CheckFruitsMoving run,
                        // after which the pending check is disarmed.
                        CheckFruitsMoving();
                        _pendingCheckFruitsMoveFlag = false;
                    }
                }
                else
                {
                    // With work still in progress, the index is set to 1, so the next test comes
                    // 13 frames later at 14 instead of at 28.
                    this._pendingCheckFruitsFrameIndex = 1;
                }
            }
        }

        // 先消失再下降
        if (this.destroyingCubesFlag)
        {
            // destroyingCubesLastIndex counts frames spent in this state. From the third frame on
            // (index above 2), every frame stamps destroyingTime and starts DestroyingCubesStopCo
            // by name.
            if (this.destroyingCubesFrameIndex % 1 == 0)
            {
                this.destroyingCubesLastIndex ++;
                if (this.destroyingCubesLastIndex > 2)
                {
                    this.destroyingTime = System.DateTime.Now;
                    this.StartCoroutine("DestroyingCubesStopCo");
                }
            }
            this.destroyingCubesFrameIndex ++;
            // Returning here freezes everything below while cubes are being destroyed: splash,
            // loss and victory handling, the hint timer, the board fill and the birth queue.
            return;
        }

        // 奖励关
        if (this._splashTime)
        {
            // The splash step runs on frames that are multiples of 20, and only when cubes, power
            // splashes and splash bullets are all idle. _splashTimeIndex counts either way, so a
            // busy frame at 20 pushes the next try to 40.
            if (this._splashTimeIndex % 20 == 0 && !this.HaveMovingCubes() && !this.HavePowerSplashing() && !this.HaveSplashBulletFlying())
            {
                 // 如果有剩余步数，则发射炮弹查找否则终止
                this.scoreFactor = 1;

                // With moves left, the FireSplashBullets coroutine starts. Otherwise
                // InvokeAllPowerCubes is tried, and the splash phase ends only when that returns
                // false.
                if (StageManager.GetInstance().StageMoves > 0)
                {
                    this.StartCoroutine("FireSplashBullets");
                }
                else
                {
                    // 没有步骤
                    if (!this.InvokeAllPowerCubes())
                    {
                        // _victoryDialogAniming is checked so ShowVictoryDialogCo is not started
                        // while that flag is set.
                        this._splashTime = false;
                        if (!this._victoryDialogAniming)
                        {
                            this.StartCoroutine("ShowVictoryDialogCo");
                        }
                    }
                }
            }

            _splashTimeIndex++;
            if (checkPointFlag)
            {
                Debug.Log("GameEngine  Update   _splashTime  returned");
            }

            // The splash phase always ends the frame here, so loss, victory, hint, fill and birth
            // handling wait until it is over.
            return;
        }

        if (this._pendingGameLose)
        {
            // In time mode the loss is reported after the third pending frame, without the row
            // animation.
            if (this.timeMode)
            {
                this._pendingFrameCount ++;
                if (this._pendingFrameCount > 2)
                {
                    this._pendingGameLose = false;
                    GameView.GetInstance().StageLose();
                }

            }
            else
            {
                // Otherwise rows jump one after another. From count 6, each even count selects row
                // (count - 6) / 2, so 6 gives row 0, 8 gives row 1 and 10 gives row 2.
                this._pendingFrameCount ++;

                if (this._pendingFrameCount >= 6 && (this._pendingFrameCount % 2) == 0)
                {
                    // This local row shadows the field, which is why the bound and the end test
                    // use this.row.
                    int row = (this._pendingFrameCount - 6) / 2;
                    // Counts beyond the last row select nothing, but the counter keeps running
                    // toward the end test.
                    if (row >= 0 && row <= (this.row - 1))
                    {
                        for (int i = 0; i < this.colum; ++i)
                        {
                            if (this._cubeData[row, i] != null)
                            {
                                ((GameCube)(this._cubeData[row, i].GetComponent(typeof(GameCube)))).SniffStageJump();
                            }
                        }
                    }
                }

                // The sequence ends once the count exceeds 2 * (row + 5) + 10. With row 9 that is
                // after 38, sixteen frames after row 8 jumps at count 22.
                if (this._pendingFrameCount > (2 *(this.row + 5) + 10 ))
                {
                    this._pendingGameLose = false;
                    // StageLose is reported only if moves are still zero or below. Otherwise the
                    // flag is just cleared.
                    if (StageManager.GetInstance().StageMoves <= 0)
                    {
                        GameView.GetInstance().StageLose();
                    }
                }
            }
            if (checkPointFlag)
            {
                Debug.Log("GameEngine  Update   pending game lose  returned");
            }

            // Returning keeps victory, pause, hint, fill and birth handling off while a loss is
            // pending.
            return;
        }

        // 收集第二关结束判定
        if (this._pendingGameVictory)
        {
            // Victory waits for more than twelve frames with no moving cubes and no gather bullets
            // in flight. It counts in _pendingFrameCount, the same counter the loss branch uses.
            if ((!this.HaveMovingCubes() && !this.HaveGatherBulletFlying()))
            {
                this._pendingFrameCount ++;
            }

            if (this._pendingFrameCount > 12)
            {
                this._pendingGameVictory = false;
                // Leftover power fruits or moves start the splash phase. _splashMaxStep records
                // the moves at entry and play stops. The splash branch, placed above this one,
                // takes over from the next frame.
                if (this.HavePowerFruits() || StageManager.GetInstance().StageMoves > 0)
                {
                    this._splashTime = true;
                    this._splashTimeIndex = 0;
                    this._splashMaxStep = StageManager.GetInstance().StageMoves;
                    this._gamePlaying = false;
                    this.ShowGameBackgroundParticle();
                }
                else
                {
                    // With nothing left to spend, the victory dialog starts at once unless it is
                    // already animating. Play stops either way.
                    if (!this._victoryDialogAniming)
                    {
                        this.StartCoroutine("ShowVictoryDialogCo");
                    }
                    this._gamePlaying = false;
                }
            }

            if (checkPointFlag)
            {
                Debug.Log("GameEngine  Update   pending game victory  returned");
            }

            return;
        }

        // A pause stops only the hint timer, the board fill and the birth queue. Everything above,
        // including sliding, reshuffles and pending checks, keeps running.
        if (this._gamePause)
        {
            if (checkPointFlag)
            {
                Debug.Log("GameEngine  Update   _gamePause  returned");
            }

            return;
        }

        // Shows a hint after more than 4000 ms since lastMatchTime, unless the training banner is
        // up. lastMatchTime is reset in both cases, so hints appear at most every four seconds.
        if (this._gamePlaying && !this._gamePause && !this._timeBonus && !this._pendingGameVictory)
        {
            System.DateTime currentDateTime = System.DateTime.Now;
            
            // Uses wall-clock DateTime, so this delay does not follow Time.timeScale.
            if (((System.TimeSpan)currentDateTime.Subtract(this.lastMatchTime)).TotalMilliseconds > 4000)
            {
                if (!MessageWindow.GetInstance().IsShowTrainingBanner())
                {
                    this.ShowHint2();
                }
                this.lastMatchTime = currentDateTime;
            }
        }

        // State 1 fills the board. Each frame processes colum cells through the persistent cursor
        // _gameInitIndexX and _gameInitIndexY, which, starting at column 0, is one full row per
        // frame. For example, row 13 with colum 9 fills in 13 frames.
        if (this.InState(1))
        {
			// 通过调整这个数来改变关卡中生成棉花糖的速度
			if( true || _gameInitFrameIndex % 1 == 0 ) {
                GameObject cube;
                GameCube gameCube;
                int birthType;
                // bombCounter is written through the out parameter of the bomb checks and is used
                // only inside their matching branches.
                int bombCounter=0;
				// A cell gets a cube unless it is a wall or a no-cube blank, whether plain or on
				// any of four mud levels.
				for (int j = 0; j < colum; j++)
				{
					// 空糖块 空墙壁 制造
					if (StageManager.GetInstance().BackgroundBlockWall(this._gameInitIndexX, this._gameInitIndexY) == false
						&& StageManager.GetInstance().BackgroundBlockBlankNoCube(this._gameInitIndexX, this._gameInitIndexY) == false
						&& StageManager.GetInstance().BackgroundBlankNoCubeMud1(this._gameInitIndexX, this._gameInitIndexY) == false
						&& StageManager.GetInstance().BackgroundBlankNoCubeMud2(this._gameInitIndexX, this._gameInitIndexY) == false
						&& StageManager.GetInstance().BackgroundBlankNoCubeMud3(this._gameInitIndexX, this._gameInitIndexY) == false
						&& StageManager.GetInstance().BackgroundBlankNoCubeMud4(this._gameInitIndexX, this._gameInitIndexY) == false
					) {
						// GenerateRandomType gives the default type. Every later assignment
						// overrides it, so among matching checks the last one in this sequence
						// decides the type.
						birthType = GenerateRandomType(this._gameInitIndexX, this._gameInitIndexY);
						// On tutorial stages 1, 6, 14, 21, 27 and 34, the fixed stage arrays
						// replace the random type until that stage is marked trained, so the
						// opening board is always the same.
						if(UserManager.GetInstance().Stage == 1 &&
                            !MessageWindow.GetInstance().IsStageTrained(1)
                        )
						{
							birthType = stage1[this._gameInitIndexX , this._gameInitIndexY];
						}

						if (UserManager.GetInstance().Stage == 6 &&
							!MessageWindow.GetInstance().IsStageTrained(6)
						   )
						{
							birthType = stage6[this._gameInitIndexX, this._gameInitIndexY];
						}

						if (UserManager.GetInstance().Stage == 14 &&
							!MessageWindow.GetInstance().IsStageTrained(14)
						   )
						{
							birthType = stage14[this._gameInitIndexX, this._gameInitIndexY];
						}
						if (UserManager.GetInstance().Stage == 21 &&
							!MessageWindow.GetInstance().IsStageTrained(21)
						   )
						{
							birthType = stage21[this._gameInitIndexX, this._gameInitIndexY];
						}
						if (UserManager.GetInstance().Stage == 27 &&
							!MessageWindow.GetInstance().IsStageTrained(27)
						   )
						{
							birthType = stage27[this._gameInitIndexX, this._gameInitIndexY];
						}
						if (UserManager.GetInstance().Stage == 34 &&
							!MessageWindow.GetInstance().IsStageTrained(34)
						   )
						{
							birthType = stage34[this._gameInitIndexX, this._gameInitIndexY];
						}
						// Stage 208 uses its array only where the entry is positive, regardless of
						// training, and keeps the random type elsewhere.
						if (UserManager.GetInstance().Stage == 208 && stage208[this._gameInitIndexX, this._gameInitIndexY] > 0)
						{
							birthType = stage208[this._gameInitIndexX, this._gameInitIndexY];
						}

						if (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_DIAMOND || StageManager.GetInstance().IsGatherDiamond())
						{
							// In diamond or gather-diamond mode, one type 64 is forced on the top
							// row at column _nextDiamondPos while GetStageKeyNum is zero or below.
							// The != 64 test stops a cell that already produced 64 from being
							// counted twice.
							if (this._gameInitIndexX == StageManager.GetInstance().GetToppestRow() && StageManager.GetInstance().GetStageKeyNum() <= 0
								&& this._gameInitIndexY == this._nextDiamondPos && birthType != 64)
							{
								Debug.Log("===== Generate a diamond on first row!");
								birthType = 64;
								this._currentDiamondNum++;
								this._leftDiamondNum--;
							}
						}

						// Cloud walls become type 96, 97 or 98. The background is then rewritten
						// to its mud level or to blank, so the wall marker is consumed once the
						// cube carries it, and later checks for this cell no longer see it.
						if (StageManager.GetInstance().BackgroundCloudWall1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCloudWall1Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCloudWall1Mud2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCloudWall1Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCloudWall1Mud4(this._gameInitIndexX, this._gameInitIndexY)
						) {
							birthType = 96;
							if (StageManager.GetInstance().BackgroundCloudWall1Mud1(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundCloudWall1Mud2(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundCloudWall1Mud3(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundCloudWall1Mud4(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
							}
						}
						if (StageManager.GetInstance().BackgroundCloudWall2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCloudWall2Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCloudWall2Mud2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCloudWall2Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCloudWall2Mud4(this._gameInitIndexX, this._gameInitIndexY)
						) {
							birthType = 97;
							if (StageManager.GetInstance().BackgroundCloudWall2Mud1(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundCloudWall2Mud2(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundCloudWall2Mud3(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundCloudWall2Mud4(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
							}
						}
						if (StageManager.GetInstance().BackgroundCloudWall3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCloudWall3Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCloudWall3Mud2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCloudWall3Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCloudWall3Mud4(this._gameInitIndexX, this._gameInitIndexY)
						) {
							birthType = 98;
							if (StageManager.GetInstance().BackgroundCloudWall3Mud1(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundCloudWall3Mud2(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundCloudWall3Mud3(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundCloudWall3Mud4(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
							}
						}
						// Mushroom markers map to types 8 through 12 by the same rule: consume the
						// marker and keep any mud level.
						if (StageManager.GetInstance().BackgroundMushroom1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom1Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom1Mud2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom1Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom1Mud4(this._gameInitIndexX, this._gameInitIndexY)
						) {
							birthType = 8;
							if (StageManager.GetInstance().BackgroundBlankMushroom1Mud1(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundBlankMushroom1Mud2(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundBlankMushroom1Mud3(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundBlankMushroom1Mud4(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
							}
						}
						if (StageManager.GetInstance().BackgroundMushroom2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom2Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom2Mud2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom2Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom2Mud4(this._gameInitIndexX, this._gameInitIndexY)
						) {
							birthType = 9;
							if (StageManager.GetInstance().BackgroundBlankMushroom2Mud1(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundBlankMushroom2Mud2(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundBlankMushroom2Mud3(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundBlankMushroom2Mud4(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
							}
						}
						if (StageManager.GetInstance().BackgroundMushroom3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom3Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom3Mud2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom3Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom3Mud4(this._gameInitIndexX, this._gameInitIndexY)
						) {
							birthType = 10;
							if (StageManager.GetInstance().BackgroundBlankMushroom3Mud1(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundBlankMushroom3Mud2(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundBlankMushroom3Mud3(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundBlankMushroom3Mud4(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
							}
						}
						if (StageManager.GetInstance().BackgroundMushroom4(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom4Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom4Mud2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom4Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom4Mud4(this._gameInitIndexX, this._gameInitIndexY)
						) {
							birthType = 11;
							if (StageManager.GetInstance().BackgroundBlankMushroom4Mud1(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundBlankMushroom4Mud2(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundBlankMushroom4Mud3(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundBlankMushroom4Mud4(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
							}
						}
						if (StageManager.GetInstance().BackgroundMushroom5(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom5Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom5Mud2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom5Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBlankMushroom5Mud4(this._gameInitIndexX, this._gameInitIndexY)
						) {
							birthType = 12;
							if (StageManager.GetInstance().BackgroundBlankMushroom5Mud1(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundBlankMushroom5Mud2(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundBlankMushroom5Mud3(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
							}
							else if (StageManager.GetInstance().BackgroundBlankMushroom5Mud4(this._gameInitIndexX, this._gameInitIndexY))
							{
								StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
							}
						}
						// Flower, pumpkin and the honey pots below follow the same pattern but
						// always reset the background to blank.
						if (StageManager.GetInstance().BackgroundFlower1(this._gameInitIndexX, this._gameInitIndexY))
						{
							birthType = 36;
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundPumpkin2(this._gameInitIndexX, this._gameInitIndexY))
						{
							birthType = 61;
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						// A key cell yields type 64 and moves one from _leftDiamondNum to
						// CurrentDiamondNum, the latter reached through GetInstance().
						if (StageManager.GetInstance().BackgroundKey(this._gameInitIndexX, this._gameInitIndexY))
						{
							birthType = 64;
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
							GetInstance().CurrentDiamondNum++;
							this._leftDiamondNum--;
							Debug.Log("BACKGROUND_KEY ++");
						}
						if (StageManager.GetInstance().BackgroundKeyCloudChain1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundKeyCloudChain2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundKeyCloudChain3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundKeyCloudChain1Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundKeyCloudChain1Mud2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundKeyCloudChain1Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundKeyCloudChain1Mud4(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundKeyCloudChain2Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundKeyCloudChain2Mud2(this._gameInitIndexX, this._gameInitIndexY)	
							|| StageManager.GetInstance().BackgroundKeyCloudChain2Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundKeyCloudChain2Mud4(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundKeyCloudChain3Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundKeyCloudChain3Mud2(this._gameInitIndexX, this._gameInitIndexY)	
							|| StageManager.GetInstance().BackgroundKeyCloudChain3Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundKeyCloudChain3Mud4(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							// Key-in-cloud cells also become 64 and update the counts, but their
							// background is left intact. The cloud and mud steps after the cube is
							// created still read it, and clear or rewrite it there.
							birthType = 64;
							GetInstance().CurrentDiamondNum++;
							this._leftDiamondNum--;
							Debug.Log("BACKGROUND_KEY ++");
						}
						if (StageManager.GetInstance().BackgroundHoneyPot1(this._gameInitIndexX, this._gameInitIndexY))
						{
							birthType = 87;
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundHoneyPot2(this._gameInitIndexX, this._gameInitIndexY))
						{
							birthType = 88;
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundHoneyPot3(this._gameInitIndexX, this._gameInitIndexY))
						{
							birthType = 89;
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						// Enemies become 26, 25 or 24. Mud variants keep their marker until the
						// enemy mud step after creation restores the mud level.
						if (StageManager.GetInstance().BackgroundBlockEnemy3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy3Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy3Mud2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy3Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy3Mud4(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							birthType = 26;
						}
						if (StageManager.GetInstance().BackgroundBlockEnemy2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy2Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy2Mud2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy2Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy2Mud4(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							birthType = 25;
						}
						if (StageManager.GetInstance().BackgroundBlockEnemy1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy1Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy1Mud2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy1Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy1Mud4(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							birthType = 24;
						}
						// || stops at the first matching variant, so bombCounter comes from it.
						// The stage-wide flag and counter base for that bomb kind are set, and the
						// background stays for the per-cube counter and chain steps after
						// creation.
						if (StageManager.GetInstance().BackgroundBomb1(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb1Chain1(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb1Chain2(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb1Chain3(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb1Chain4(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb1Chain5(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
						)
						{
							birthType = 111;
							this._stageBomb1Flag = true;
							this._stageBomb1CounterBase = bombCounter;
						}
						if (StageManager.GetInstance().BackgroundBomb2(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb2Chain1(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb2Chain2(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb2Chain3(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb2Chain4(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb2Chain5(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
						)
						{
							birthType = 136;
							this._stageBomb2Flag = true;
							this._stageBomb2CounterBase = bombCounter;
						}
						if (StageManager.GetInstance().BackgroundBomb3(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb3Chain1(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb3Chain2(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb3Chain3(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb3Chain4(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb3Chain5(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
						)
						{
							birthType = 161;
							this._stageBomb3Flag = true;
							this._stageBomb3CounterBase = bombCounter;
						}						
						if (StageManager.GetInstance().BackgroundBomb5(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb5Chain1(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb5Chain2(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb5Chain3(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb5Chain4(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb5Chain5(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
						)
						{
							birthType = 186;
							this._stageBomb5Flag = true;
							this._stageBomb5CounterBase = bombCounter;
						}						
						// Fruit bugs become type 27. The plain one is blanked now, chained ones
						// keep the marker for the chain step, and mud ones are rewritten to their
						// mud level.
						if (StageManager.GetInstance().BackgroundBlankFruitBug(this._gameInitIndexX, this._gameInitIndexY))
						{
							birthType = 27;
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundBugChain1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBugChain2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBugChain3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBugChain4(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBugChain5(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							birthType = 27;
						}
						if (StageManager.GetInstance().BackgroundBugMud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							birthType = 27;
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundBugMud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							birthType = 27;
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundBugMud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							birthType = 27;
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundBugMud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							birthType = 27;
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}

                        // 关卡4_2小鸡的初始类型可配置
                        if(StageManager.GetInstance().IsGatherBird() && birthType == 4) {
                            // On gather-bird stages, type 4 becomes the configured start type.
                            // This runs after the random and tutorial choices but before block
                            // markers, which can still override it.
                            birthType = StageManager.GetInstance().GetGatherBirtStartType();
                        }

						// These block markers carry their own type, read with
						// GetBackgroundBlockType before the cell is blanked.
						if (StageManager.GetInstance().BackgroundFoamBlocksAll(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundWasher(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundSoap(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCandyBox(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCandyPot(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBall(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBallSpot( this._gameInitIndexX, this._gameInitIndexY )
							|| StageManager.GetInstance().BackgroundPiggy(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundUFO(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundHat(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundWindmill(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEggy(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEggyPot(this._gameInitIndexX, this._gameInitIndexY)
						) {
							birthType = StageManager.GetInstance().GetBackgroundBlockType(this._gameInitIndexX, this._gameInitIndexY);
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						// Bowling cells take their type but keep the marker for the part checks
						// after creation.
						if (StageManager.GetInstance().BackgroundBowlingAll(this._gameInitIndexX, this._gameInitIndexY)
						) {
							birthType = StageManager.GetInstance().GetBackgroundBlockType(this._gameInitIndexX, this._gameInitIndexY);
						}
						// Windmill 5 is type 759. Its marker stays until WindmillSecNum is set
						// after creation.
						if(StageManager.GetInstance().BackgroundWindmill5(this._gameInitIndexX, this._gameInitIndexY)) {
							birthType = 759;
						}
						// Pan and bear pieces also read their type from the marker, with 777, 778
						// and 779 collapsed to 773. Their markers stay for the part linking after
						// creation.
						if(StageManager.GetInstance().BackgroundPanAll(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBearAll(this._gameInitIndexX, this._gameInitIndexY)
						) {
							birthType = StageManager.GetInstance().GetBackgroundBlockType(this._gameInitIndexX, this._gameInitIndexY);
							// 不可自己消除的部分固定为同一类型
							if(birthType == 777
								|| birthType == 778
								|| birthType == 779
							) {
								birthType = 773;
							}
						}
						// Cube6 chain cells become type 6, and their chain level is applied after
						// creation.
						if (StageManager.GetInstance().BackgroundCube6Chain1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCube6Chain2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCube6Chain3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCube6Chain4(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCube6Chain5(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCube6CloudChain1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCube6CloudChain2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundCube6CloudChain3(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							birthType = 6;
						}
						// The cube is created under the game panel at unit scale and placed at its
						// cell by GetCubePosition. Its GameCube script is then fetched for setup.
						cube = (GameObject)Object.Instantiate(this.cubePrefab);
						cube.transform.parent = this._gamePanel.transform;
						cube.transform.localScale = new Vector3(1f, 1f, 1f);
						cube.transform.localPosition = GetCubePosition(this._gameInitIndexX, this._gameInitIndexY);
						gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;

						// Top, right and top-right parts of pan, bear and bowling pieces point
						// PanBaseCube at cubesScriptReflection one row index lower, one column
						// index lower, or both. The fill cursor visits lower rows, and lower
						// columns within a row, first, so the base cell has already been
						// processed. These parts need x or y of at least 1.
						if (StageManager.GetInstance().BackgroundPanTop(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBearTop(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBowlingTop(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							gameCube.PanBaseCube = this.cubesScriptReflection[this._gameInitIndexX -1, this._gameInitIndexY];
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundPanRight(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBearRight(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBowlingRight(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.PanBaseCube = this.cubesScriptReflection[this._gameInitIndexX , this._gameInitIndexY - 1];
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundPanTopRight(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBearTopRight(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBowlingTopRight(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							gameCube.PanBaseCube = this.cubesScriptReflection[this._gameInitIndexX -1, this._gameInitIndexY - 1];
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundPan(this._gameInitIndexX, this._gameInitIndexY))
						{
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						// Bear markers set BearMaxLevel to 10, 20, 30 or 40, then blank the cell.
						if (StageManager.GetInstance().BackgroundBear(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.BearMaxLevel = 10;
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundBear20(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.BearMaxLevel = 20;
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundBear30(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.BearMaxLevel = 30;
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundBear40(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.BearMaxLevel = 40;
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						// 风车 只有5才是有效值
						if (StageManager.GetInstance().BackgroundWindmill5(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.WindmillSecNum = 5;
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						// A trapped fruit takes slot 1 if it is empty, otherwise slot 2, and any
						// further trapped cell also goes to slot 2. Its type is recorded before
						// the reset below, so the stored slot type keeps the original value.
						if (StageManager.GetInstance().BackgroundBlockBlankTrappedFruit(this._gameInitIndexX, this._gameInitIndexY))
						{
							// TrappedFruit1 是空  绑定 TrappedFruit1 反之为 TrappedFruit2
							if (this._trappedFruit1 == null)
							{
								this._trappedFruit1 = cube;
								this._trappedFruit1Type = birthType;
								gameCube.TrappedType = 1;
								// TargetTrappedCredit comes from GetRescueCredit with the slot
								// number, and TrappedCredit starts at 0.
								gameCube.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(1);
							}
							else
							{
								this._trappedFruit2 = cube;
								this._trappedFruit2Type = birthType;
								gameCube.TrappedType = 1;
								gameCube.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(2);
							}
							gameCube.TrappedCredit = 0;
							gameCube.Trapped = true;

							// 将本根棉花糖设置为普通棉花糖
							if (birthType == StageManager.GetInstance().GetGatherBirtStartType()) {
                                // A trapped fruit whose type equals the gather start type becomes
                                // type 1 before SetCubeType runs.
                                birthType = 1;
                            }
						} 
                        else if (StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(this._gameInitIndexX, this._gameInitIndexY))
						{
							// TrappedFruit1 是空  绑定 TrappedFruit1 反之为 TrappedFruit2
							if (this._trappedFruit1 == null)
							{
								this._trappedFruit1 = cube;
								this._trappedFruit1Type = birthType;
								// Same as the branch above with TrappedType 2. The else-if makes
								// the plain and in-mud trapped branches exclusive.
								gameCube.TrappedType = 2;
								gameCube.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(1);
							}
							else
							{
								this._trappedFruit2 = cube;
								this._trappedFruit2Type = birthType;
								gameCube.TrappedType = 2;
								gameCube.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(2);
							}
							gameCube.TrappedCredit = 0;
							gameCube.Trapped = true;

							if (birthType == StageManager.GetInstance().GetGatherBirtStartType()) {
                                birthType = 1;
                            }
						}

						// Setup order is coordinate, fall via StartMove(1f), type, then
						// NotifyCubeBirth. The decorations below are applied after the cube
						// already has its type.
						gameCube.SetGameCoordinate(this._gameInitIndexX, this._gameInitIndexY);
						// 开始下落
						gameCube.StartMove(1f);
						// 赋值种类
						gameCube.SetCubeType(birthType, false);
						// 产生新的索引
						this.NotifyCubeBirth(gameCube.gameObject, birthType, this._gameInitIndexX, this._gameInitIndexY);

						if (StageManager.GetInstance().BackgroundFrameChain1(this._gameInitIndexX, this._gameInitIndexY))
						{
							// Frame chains enable the chain level without touching the background,
							// so the frame marker stays in the cell.
							gameCube.EnableChain1();
						}
						if (StageManager.GetInstance().BackgroundFrameChain2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain2();
						}
						if (StageManager.GetInstance().BackgroundFrameChain3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain3();
						}
						if (StageManager.GetInstance().BackgroundFrameChain4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain4();
						}
						if (StageManager.GetInstance().BackgroundFrameChain5(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain5();
						}
						// Block, bug, honey and cloud chains form one else-if sequence: only the
						// first match applies, then the cell is blanked. Plain key-cloud cells
						// pass through the cloud branches here, which is where the marker kept by
						// the key step is cleared.
						if (StageManager.GetInstance().BackgroundBlockChain1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBugChain1(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							gameCube.EnableChain1();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						else if (StageManager.GetInstance().BackgroundBlockChain2(this._gameInitIndexX, this._gameInitIndexY) 
							|| StageManager.GetInstance().BackgroundBugChain2(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							gameCube.EnableChain2();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						else if (StageManager.GetInstance().BackgroundBlockChain3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBugChain3(this._gameInitIndexX, this._gameInitIndexY)
						) {
							gameCube.EnableChain3();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						else if (StageManager.GetInstance().BackgroundBlockChain4(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBugChain4(this._gameInitIndexX, this._gameInitIndexY)
						) {
							gameCube.EnableChain4();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						else if (StageManager.GetInstance().BackgroundBlockChain5(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundBugChain5(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							gameCube.EnableChain5();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						else if (StageManager.GetInstance().BackgroundHoney(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainHoney();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						else if (StageManager.GetInstance().BackgroundCloudChain1(this._gameInitIndexX, this._gameInitIndexY) 
							|| StageManager.GetInstance().BackgroundKeyCloudChain1(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							gameCube.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						else if (StageManager.GetInstance().BackgroundCloudChain2(this._gameInitIndexX, this._gameInitIndexY) 
							|| StageManager.GetInstance().BackgroundKeyCloudChain2(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							gameCube.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						else if (StageManager.GetInstance().BackgroundCloudChain3(this._gameInitIndexX, this._gameInitIndexY) 
							|| StageManager.GetInstance().BackgroundKeyCloudChain3(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							gameCube.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						
						// Cube6 chain levels are applied outside the else-if sequence above, and
						// each blanks the cell.
						if (StageManager.GetInstance().BackgroundCube6Chain1(this._gameInitIndexX, this._gameInitIndexY)
						) {
							gameCube.EnableChain1();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCube6Chain2(this._gameInitIndexX, this._gameInitIndexY)
						) {
							gameCube.EnableChain2();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCube6Chain3(this._gameInitIndexX, this._gameInitIndexY)
						) {
							gameCube.EnableChain3();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCube6Chain4(this._gameInitIndexX, this._gameInitIndexY)
						) {
							gameCube.EnableChain4();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCube6Chain5(this._gameInitIndexX, this._gameInitIndexY)
						) {
							gameCube.EnableChain5();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCube6CloudChain1(this._gameInitIndexX, this._gameInitIndexY)
						) {
							gameCube.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCube6CloudChain2(this._gameInitIndexX, this._gameInitIndexY)
						) {
							gameCube.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCube6CloudChain3(this._gameInitIndexX, this._gameInitIndexY)
						) {
							gameCube.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}

						// Key-cloud cells on mud enable the cloud level and restore the matching
						// mud background, never blank.
						if (StageManager.GetInstance().BackgroundKeyCloudChain1Mud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundKeyCloudChain1Mud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundKeyCloudChain1Mud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundKeyCloudChain1Mud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundKeyCloudChain2Mud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundKeyCloudChain2Mud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundKeyCloudChain2Mud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundKeyCloudChain2Mud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundKeyCloudChain3Mud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundKeyCloudChain3Mud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundKeyCloudChain3Mud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundKeyCloudChain3Mud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}


						// Clouds and plain chains on mud follow the same rule: the decoration
						// comes from the marker, and the background becomes the mud level.
						if (StageManager.GetInstance().BackgroundCloudChain1Mud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCloudChain1Mud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCloudChain1Mud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCloudChain1Mud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundCloudChain2Mud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCloudChain2Mud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCloudChain2Mud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCloudChain2Mud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundCloudChain3Mud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCloudChain3Mud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCloudChain3Mud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundCloudChain3Mud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundChain1Mud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain1();
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundChain1Mud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain1();
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundChain1Mud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain1();
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundChain1Mud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain1();
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundChain2Mud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain2();
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundChain2Mud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain2();
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundChain2Mud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain2();
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundChain2Mud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain2();
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundChain3Mud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain3();
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundChain3Mud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain3();
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundChain3Mud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain3();
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundChain3Mud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain3();
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundChain4Mud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain4();
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundChain4Mud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain4();
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundChain4Mud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain4();
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundChain4Mud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain4();
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundChain5Mud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain5();
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundChain5Mud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain5();
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundChain5Mud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain5();
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundChain5Mud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableChain5();
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}
						// Plain bombs set the cube's counter from the marker and blank the cell.
						// Chained bombs are handled further down.
						if (StageManager.GetInstance().BackgroundBomb1(this._gameInitIndexX, this._gameInitIndexY, out bombCounter))
						{
							gameCube.SetBombCounter(bombCounter);
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundBomb2(this._gameInitIndexX, this._gameInitIndexY, out bombCounter))
						{
							gameCube.SetBombCounter(bombCounter);
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundBomb3(this._gameInitIndexX, this._gameInitIndexY, out bombCounter))
						{
							gameCube.SetBombCounter(bombCounter);
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundBomb5(this._gameInitIndexX, this._gameInitIndexY, out bombCounter))
						{
							gameCube.SetBombCounter(bombCounter);
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						// Spread ice, musk levels 1 to 3 and DMusk are enabled on the cube. Plain
						// markers blank the cell, and the mud markers below keep the mud level.
						if (StageManager.GetInstance().BackgroundSpreadIce(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMuskSpreadIce();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundMusk1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMusk1();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundMusk2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMusk2();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundMusk3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMusk3();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundDMusk(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableDMusk();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundMusk1Mud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMusk1();
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundMusk1Mud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMusk1();
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundMusk1Mud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMusk1();
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundMusk1Mud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMusk1();
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundMusk2Mud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMusk2();
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundMusk2Mud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMusk2();
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundMusk2Mud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMusk2();
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundMusk2Mud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMusk2();
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundMusk3Mud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMusk3();
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundMusk3Mud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMusk3();
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundMusk3Mud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMusk3();
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundMusk3Mud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableMusk3();
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundDMuskMud1(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableDMusk();
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundDMuskMud2(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableDMusk();
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundDMuskMud3(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableDMusk();
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundDMuskMud4(this._gameInitIndexX, this._gameInitIndexY))
						{
							gameCube.EnableDMusk();
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}

						// Enemies on mud only restore the mud background here, because their type
						// was chosen before creation.
						if (StageManager.GetInstance().BackgroundEnemy1Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy2Mud1(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy3Mud1(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							StageManager.GetInstance().SetBackgroundMud1(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundEnemy1Mud2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy2Mud2(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy3Mud2(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							StageManager.GetInstance().SetBackgroundMud2(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundEnemy1Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy2Mud3(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy3Mud3(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							StageManager.GetInstance().SetBackgroundMud3(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundEnemy1Mud4(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy2Mud4(this._gameInitIndexX, this._gameInitIndexY)
							|| StageManager.GetInstance().BackgroundEnemy3Mud4(this._gameInitIndexX, this._gameInitIndexY)
						)
						{
							StageManager.GetInstance().SetBackgroundMud4(this._gameInitIndexX, this._gameInitIndexY);
						}


						// Chained bombs set both the counter and the chain level, then blank the
						// cell. || takes the counter from the first bomb kind that matches.
						if (StageManager.GetInstance().BackgroundBomb1Chain1(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb2Chain1(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb3Chain1(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb5Chain1(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
						)
						{
							gameCube.SetBombCounter(bombCounter);
							gameCube.EnableChain1();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}

						if (StageManager.GetInstance().BackgroundBomb1Chain2(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb2Chain2(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb3Chain2(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb5Chain2(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
						)
						{
							gameCube.SetBombCounter(bombCounter);
							gameCube.EnableChain2();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundBomb1Chain3(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb2Chain3(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb3Chain3(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb5Chain3(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
						)
						{
							gameCube.SetBombCounter(bombCounter);
							gameCube.EnableChain3();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundBomb1Chain4(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb2Chain4(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb3Chain4(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb5Chain4(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
						)
						{
							gameCube.SetBombCounter(bombCounter);
							gameCube.EnableChain4();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						if (StageManager.GetInstance().BackgroundBomb1Chain5(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb2Chain5(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb3Chain5(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)
							|| StageManager.GetInstance().BackgroundBomb5Chain5(this._gameInitIndexX, this._gameInitIndexY, out bombCounter)

						)
						{
							gameCube.SetBombCounter(bombCounter);
							gameCube.EnableChain5();
							StageManager.GetInstance().SetBackgroundBlank(this._gameInitIndexX, this._gameInitIndexY);
						}
						// The cube joins allCubes, and NotifyCubeBirth runs a second time, now
						// with all decorations and counters applied.
						this.allCubes.Add(cube);
						this.NotifyCubeBirth(cube, birthType, this._gameInitIndexX, this._gameInitIndexY);
					}
					else if (StageManager.GetInstance().BackgroundBlockBlankNoCube(this._gameInitIndexX, this._gameInitIndexY)
						|| StageManager.GetInstance().BackgroundBlankNoCubeMud1(this._gameInitIndexX, this._gameInitIndexY)
						|| StageManager.GetInstance().BackgroundBlankNoCubeMud2(this._gameInitIndexX, this._gameInitIndexY)
						|| StageManager.GetInstance().BackgroundBlankNoCubeMud3(this._gameInitIndexX, this._gameInitIndexY)
						|| StageManager.GetInstance().BackgroundBlankNoCubeMud4(this._gameInitIndexX, this._gameInitIndexY)
					) {
						// No-cube blanks set _data to 0 for their cell. Walls create nothing and
						// leave _data as it was.
						this._data[this._gameInitIndexX, this._gameInitIndexY] = 0;
					}
					// The cursor steps column first, then row. With colum 9, (2, 8) becomes (3,
					// 0).
					this._gameInitIndexY++;
					if (this._gameInitIndexY >= colum)
					{
						this._gameInitIndexY = 0;
						this._gameInitIndexX++;
					}
					if (this._gameInitIndexX >= row)
					{
						// Once the cursor passes the last row, the fill ends. State 2 begins,
						// frame colours update, active boosters show their text, the top banner
						// opens, GamePostInit runs and power tips refresh, in that order.
						this.ToState(2);
						UpdateGameFrameColors();
                        // Booster 1 shows the +5 Moves text and booster 3 the Output x2 text. Both
                        // can show at once.
                        if (JMBoosterPanel.GetInstance().IsBoostEnable(1))
                        {
                            ShowGameText("+5 Moves");
                        }

                        if (JMBoosterPanel.GetInstance().IsBoostEnable(3))
                        {
                            ShowGameText("Output x2");
                        }
						// 上方任务栏出现
						GameTopBannerView.GetInstance().ShowWindow();

						this.GamePostInit();

						this.UpdateAllCubesPowerTips();

					}
				}
			}
			_gameInitFrameIndex++;
		}

		// 每pending一次只允许一个方块下降
		if (this.birthQueue != null && this.birthQueue.Count > 0)
		{
			// Logs birthQueueIndex on every frame that has queued births.
			Debug.Log("birthQueueIndex=" + this.birthQueueIndex);
			// Queued births run one per frame through birthOneCubeDo, with the entry cast to int.
			// The queue is skipped on any frame that returned early above, such as while
			// destroying, during a pending loss or victory, or while paused.
			this.birthQueueIndex++;
			if(this.birthQueueIndex % 1 == 0)
				this.birthOneCubeDo((int)this.birthQueue.Dequeue());
		}

        if (checkPointFlag)
        {
            Debug.Log("GameEngine  Update   leave  normal");
        }
	}
}
