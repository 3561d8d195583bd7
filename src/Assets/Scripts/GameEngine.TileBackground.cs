/*
 * Builds and removes the board's background visuals and runs a flood fill that marks power-tip
 * cells. Per-cell flags from the StageManager singleton decide which cells get tiles, shadows and
 * edge strips; tiles and edge strips go under _backgroundTilePanel, and the diamond tip markers go
 * under _powerPanel. DestroyGameTileBackground later clears both panels.
 * GenerateGameDiamondTipsShadow must run before UpdateGameDiamondTipsShadow, because it resets the
 * frame counter and fills diamondTipsSprites, which the update reads on each call. Victory
 * particles are tagged with the name vParticle, which is how ShowVictoryParticle and
 * HideVictoryParticle recognise them.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour {

    /// <summary>
    /// Recursive method for power tips shadow display.
    /// </summary>
    /// <returns>The power tips.</returns>
    /// <param name="xCo">x col</param>
    /// <param name="yCo">y row.</param>
    /// <param name="type">Type.</param>
    /// <param name="target">Target.</param>
    private int CheckPowerTips(int xCo, int yCo, int type, GameCube target)
    {
        // result counts the cells tagged by this call and its recursion. Setting
        // PowerTipsTargetCube before recursing is what stops the fill from coming back to a cell,
        // so a cell that already holds any target is skipped and adds zero.
        int result = 0;
        //validate the boundary

        //this is used to slip all the test to be base on the window row position
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 9)
        {
            // Only the 9 rows starting at _currentWindowStartRow are searched; with a start of 4,
            // rows 4 to 12 qualify and row 13 returns 0.
            return result;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return result;
        }

        if (_cubeData[xCo, yCo] == null)
        {
            return result;
        }
        GameCube gc = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        // The fill also stops at power cubes, at masked cells and at cells whose _data type
        // differs from the requested type.
        if (gc.IsPowerCube())
        {
            return result;
        }
        if (gc.IsMusked())
        {
            return result;
        }
        if (_data[xCo, yCo] != type)
        {
            return result;
        }
        if (gc.PowerTipsTargetCube != null)
        {
            return result;
        }
        // Example: three matching, untagged cells in a line, entered at the middle one. The middle
        // cell adds 1 and its left and right neighbours each add 1. Their outer neighbours return
        // 0, and when they look back the middle cell is already tagged, so the total is 3.
        result++;
        gc.PowerTipsTargetCube = target;
        result += CheckPowerTips(xCo - 1, yCo, type, target);
        result += CheckPowerTips(xCo + 1, yCo, type, target);
        result += CheckPowerTips(xCo, yCo - 1, type, target);
        result += CheckPowerTips(xCo, yCo + 1, type, target);
        return result;
    }
	
	/// <summary>
	/// Do some checking when the game has finished initialization
	/// </summary>
	private void GamePostInit()
	{
		// For each cell the blank-no-cube mud checks form an else-if chain, so at most one of
		// levels 1 to 4 is applied, and the lowest matching level wins. The frame mud checks after
		// it are independent, so one cell can get several Set calls, run in order 1 to 4 after any
		// blank one.
		for(int i=0; i < row; i++)
		{
			for(int j=0; j < colum; j++)
			{
				if(StageManager.GetInstance().BackgroundBlankNoCubeMud1(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud1(i, j);
				}
				else if(StageManager.GetInstance().BackgroundBlankNoCubeMud2(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud2(i, j);
				}
				else if(StageManager.GetInstance().BackgroundBlankNoCubeMud3(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud3(i, j);
				}
				else if(StageManager.GetInstance().BackgroundBlankNoCubeMud4(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud4(i, j);
				}
				if(StageManager.GetInstance().BackgroundFrameMud1(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud1(i, j);
				}
				if(StageManager.GetInstance().BackgroundFrameMud2(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud2(i, j);
				}
				if(StageManager.GetInstance().BackgroundFrameMud3(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud3(i, j);
				}
				if(StageManager.GetInstance().BackgroundFrameMud4(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud4(i, j);
				}
			}
		}
	}
	
	/// <summary>
	/// Whether the wall is on the border.
	/// Search at the 4 direction until there is a blank space or reach board.
	/// </summary>
	/// <returns><c>true</c> if wall on border; otherwise, <c>false</c>.</returns>
	/// <param name="xCo">X co.</param>
	/// <param name="yCo">Y co.</param>
	private bool IsWallOnBorder(int xCo, int yCo)
	{
		// Out-of-range coordinates return false here, while NotValidCube treats them as invalid.
		if(xCo < 0 || xCo >= row)
		{
			return false;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		//left
		bool blank = false;
		// Each direction scans from the cell to the board edge, leaving out the cell itself. If
		// every cell on that path is a wall, the method returns true at once. A cell on an edge
		// has an empty scan in that direction, so xCo = 0 always returns true.
		for(int i=0; i<xCo; i++)
		{
			if(!StageManager.GetInstance().BackgroundWallSingle(i, yCo))
			{
				blank = true;
			}
		}
		if(!blank)
		{
			return true;
		}
		//right
		blank = false;
		for(int i=xCo+1; i<row; i++)
		{
			if(!StageManager.GetInstance().BackgroundWallSingle(i, yCo))
			{
				blank = true;
			}
		}
		if(!blank)
		{
			return true;
		}
		//bottom
		blank = false;
		for(int i=0; i<yCo; i++)
		{
			if(!StageManager.GetInstance().BackgroundWallSingle(xCo, i))
			{
				blank = true;
			}
		}
		if(!blank)
		{
			return true;
		}
		//top
		blank = false;
		for(int i=yCo+1; i<colum; i++)
		{
			if(!StageManager.GetInstance().BackgroundWallSingle(xCo, i))
			{
				blank = true;
			}
		}
		if(!blank)
		{
			return true;
		}
		// Reached only when each of the four directions has at least one non-wall cell.
		return false;
	}
	
	/// <summary>
	/// Determines whether the specified xCo yCo cannot hold a cube.
	/// </summary>
	/// <returns><c>true</c> if the specified xCo yCo is outside the board, a wall or a sun; otherwise, <c>false</c>.</returns>
	/// <param name="xCo">X co.</param>
	/// <param name="yCo">Y co.</param>
	private bool NotValidCube(int xCo, int yCo)
	{
		// The board edge, walls and sun cells all count as invalid, so the edge-strip code in
		// GenerateGameTileBackground treats the outside of the board the same as a wall.
		if(xCo < 0 || xCo >= row)
		{
			return true;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return true;
		}
		if(StageManager.GetInstance().BackgroundWallSingle(xCo, yCo) || StageManager.GetInstance().BackgroundSun(xCo, yCo))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Destroies the game tile background.
	/// </summary>
	private void DestroyGameTileBackground()
	{
		// childCount is read once. Unity's Destroy is deferred to the end of the frame, so
		// GetChild(i) still indexes the original children for the whole loop. On both panels,
		// children named backgroundNot survive and every other child is removed.
		int childNum = _backgroundTilePanel.transform.childCount;
		for(int i=0; i<childNum; i++)
		{
			if(!_backgroundTilePanel.transform.GetChild(i).name.Equals("backgroundNot"))
			{
				GameObject.Destroy(_backgroundTilePanel.transform.GetChild(i).gameObject);
			}
		}
		childNum = _powerPanel.transform.childCount;
		for(int i=0; i<childNum; i++)
		{
			if(!_powerPanel.transform.GetChild(i).name.Equals("backgroundNot"))
			{
				GameObject.Destroy(_powerPanel.transform.GetChild(i).gameObject);
			}
		}
	}

	/// <summary>
	/// Lines all four screen edges with particles every 60 units at z -10. Each one is named
	/// vParticle so that HideVictoryParticle can find it.
	/// </summary>
	public void ShowVictoryParticle()
	{
		//to avoid double show
		if (_gameParticleObjs.transform.Find("vParticle") != null) {
			
			return;
		}
		// The screen size in pixels is scaled by UICameraSize, so plus or minus half of each value
		// marks a screen edge in GameView local units.
		float realWidth = Screen.width*MyUIRoot.GetInstance().UICameraSize();
		float realHeight = Screen.height*MyUIRoot.GetInstance().UICameraSize();
		
		// y runs from 0 to realHeight/2 inclusive, placing four particles per step at plus and
		// minus y on both sides; at y = 0 the two pairs land on the same spots. With realHeight
		// 600, y takes the values 0, 60, ..., 300, which is 6 steps and 24 particles.
		for (float y=0; y <= realHeight/2; y+=60) {
			GameObject vp0 = GameObject.Instantiate(gameVictoryParticlePrefab) as GameObject;
			vp0.transform.parent = GameView.GetInstance().transform;
            vp0.transform.localScale = new Vector3(1f, 1f, 1f);
			vp0.transform.localPosition = new Vector3(-realWidth/2, (float)y, -10);
			vp0.name = "vParticle";
			
			GameObject vp1 = GameObject.Instantiate(gameVictoryParticlePrefab) as GameObject;
			vp1.transform.parent = GameView.GetInstance().transform;
            vp1.transform.localScale = new Vector3(1f, 1f, 1f);
			vp1.transform.localPosition = new Vector3(-realWidth/2, (float)-y, -10);
			vp1.name = "vParticle";
			
			GameObject vp2 = GameObject.Instantiate(gameVictoryParticlePrefab) as GameObject;
			vp2.transform.parent = GameView.GetInstance().transform;
            vp2.transform.localScale = new Vector3(1f, 1f, 1f);
			vp2.transform.localPosition = new Vector3(realWidth/2, (float)y, -10);
			vp2.name = "vParticle";
			
			GameObject vp3 = GameObject.Instantiate(gameVictoryParticlePrefab) as GameObject;
			vp3.transform.parent = GameView.GetInstance().transform;
            vp3.transform.localScale = new Vector3(1f, 1f, 1f);
			vp3.transform.localPosition = new Vector3(realWidth/2, (float)-y, -10);
			vp3.name = "vParticle";
		}
		// x stays below realWidth/2, so no particle on the top or bottom edge lands on the left or
		// right edge column already filled by the loop above.
		for (float x=0; x<realWidth/2; x+=60) {
			GameObject vp0 = GameObject.Instantiate(gameVictoryParticlePrefab) as GameObject;
			vp0.transform.parent = GameView.GetInstance().transform;
            vp0.transform.localScale = new Vector3(1f, 1f, 1f);
			vp0.transform.localPosition = new Vector3((float)x, -realHeight/2, -10);
			vp0.name = "vParticle";
			
			GameObject vp1 = GameObject.Instantiate(gameVictoryParticlePrefab) as GameObject;
			vp1.transform.parent = GameView.GetInstance().transform;
            vp1.transform.localScale = new Vector3(1f, 1f, 1f);
			vp1.transform.localPosition = new Vector3((float)x, realHeight/2, -10);
			vp1.name = "vParticle";
			
			GameObject vp2 = GameObject.Instantiate(gameVictoryParticlePrefab) as GameObject;
			vp2.transform.parent = GameView.GetInstance().transform;
            vp2.transform.localScale = new Vector3(1f, 1f, 1f);
			vp2.transform.localPosition = new Vector3((float)-x, -realHeight/2, -10);
			vp2.name = "vParticle";
			
			GameObject vp3 = GameObject.Instantiate(gameVictoryParticlePrefab) as GameObject;
			vp3.transform.parent = GameView.GetInstance().transform;
            vp3.transform.localScale = new Vector3(1f, 1f, 1f);
			vp3.transform.localPosition = new Vector3((float)-x, realHeight/2, -10);
			vp3.name = "vParticle";
		}
	}

	public void HideVictoryParticle()
	{
		//remove the victory particle.
		int childNum = GameView.GetInstance().transform.childCount;
		// Only GameView children named vParticle are destroyed. Because Destroy is deferred, the
		// indices stay valid while looping to the count read before the loop.
		for(int i=0; i<childNum; i++)
		{
			GameObject go = GameView.GetInstance().transform.GetChild(i).gameObject;
			if(go.name.Equals("vParticle"))
			{
				GameObject.Destroy(go);
			}
		}
		// After the particles are removed, the touch-to-use message window is closed.
		MessageWindow.GetInstance().CloseTouchToUseWindow();
	}
	
	public void ShowGameBackgroundParticle()
	{
		// The splash starts first, with 0.4f passed to StartVictorySplash, and then the edge
		// particles are spawned.
		BackgroundSplashSprite.GetInstance().StartVictorySplash(0.4f);
		ShowVictoryParticle();
	}
	
	public void HideGameBackgroundParticle()
	{
		
		// Reverses ShowGameBackgroundParticle: hides the splash, then removes the particles, which
		// also closes the touch-to-use window.
		BackgroundSplashSprite.GetInstance().HideSplash();
		HideVictoryParticle();
	}
	
	/// <summary>
	/// Meant to be called repeatedly, and does nothing unless the stage gathers diamonds. It
	/// depends on GenerateGameDiamondTipsShadow having set diamondTipsSprites and diamondTipsNum.
	/// </summary>
	private void UpdateGameDiamondTipsShadow()
	{
		if(!StageManager.GetInstance().IsGatherDiamond())
		{
			return;
		}
		// The counter is incremented before it is tested, so it is never tested at 0. Every 5th
		// count spawns a flash over tip tIndex - 1, offset by 15 on x and y. With diamondTipsNum
		// 3, counts 5, 10 and 15 flash tips 0, 1 and 2. No more flashes appear until the count
		// exceeds 15 + DIMAOND_TIPS_FRAME_GAP_TOTAL and resets to 0.
		diamondTipsFrameIndex++;
		if(diamondTipsFrameIndex % 5 == 0)
		{
			int tIndex = diamondTipsFrameIndex/5;
			if(tIndex <= diamondTipsNum)
			{
			    GameObject diamond = GameObject.Instantiate(diamondTipsPrefab) as GameObject;
			    diamond.transform.parent = _powerPanel.transform;
			    diamond.transform.localScale = new Vector3(30, 30, 1);
                diamond.transform.localPosition = new Vector3(diamondTipsSprites[tIndex - 1].transform.localPosition.x + 15, diamondTipsSprites[tIndex - 1].transform.localPosition.y + 15f, diamondTipsSprites[tIndex - 1].transform.localPosition.z);
                diamond.name = "diamondTipsFlash";
			}
		}
		if(diamondTipsFrameIndex > 5 * diamondTipsNum + DIMAOND_TIPS_FRAME_GAP_TOTAL)
		{
			diamondTipsFrameIndex = 0;
		}
	}
	
	private void GenerateGameDiamondTipsShadow()
	{
		if(!StageManager.GetInstance().IsGatherDiamond())
		{
			return;
		}
		// Resetting both counters restarts the flash sequence in UpdateGameDiamondTipsShadow from
		// the first tip.
		diamondTipsFrameIndex = 0;
		diamondTipsNum = 0;
		// Sized for one marker per column. Only the first diamondTipsNum entries are filled,
		// packed in column order, and wall and sun columns are skipped.
		diamondTipsSprites = new UISprite[colum];
		//shadow of the last row
		int row_i = StageManager.GetInstance().GetBottomRow();
		
		for(int col_i=0; col_i<colum; col_i++)
		{
			if(!StageManager.GetInstance().BackgroundWallSingle(row_i, col_i) && 
			   !StageManager.GetInstance().BackgroundSun(row_i, col_i))
			{
				GameObject diamBg = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
				diamBg.transform.parent = _powerPanel.transform;
				diamBg.transform.localScale = new Vector3(30, 30, 1);
                // Centres the 30-unit marker across the tile and places it 30 below the bottom
                // row. With tileWidth 90, column 2 gives x = 180 + 30 = 210.
                diamBg.transform.localPosition = new Vector3(col_i * tileWidth + (tileWidth - 30) / 2, row_i * tileHeight - 30f, 1);
				diamBg.name = "DiamondTips";
				UISprite sp = diamBg.GetComponent(typeof(UISprite)) as UISprite;
				sp.spriteName = "CubeDiamondShadow";
				sp.depth = 20;
				sp.alpha = 0.9f;
				diamondTipsSprites[diamondTipsNum++] = sp;
			}
		}
	}

	private void GenerateGameTileBackground()
	{
		// Each cell can get a shadow, a tile, a second drop shadow and up to four edge strips, all
		// placed under _backgroundTilePanel.
		for(int row_i=0; row_i<row; row_i++)
		{
			for(int col_i=0; col_i<colum; col_i++)
			{
				// Every non-wall cell gets this shadow, sun cells included. It is 110 units wide,
				// shifted 15 left and 15 down, and drawn at depth -1 with alpha 0.6.
				if(!StageManager.GetInstance().BackgroundWallSingle(row_i, col_i))
				{
					GameObject bgTileShadow = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
					bgTileShadow.transform.parent = _backgroundTilePanel.transform;
					bgTileShadow.transform.localScale = new Vector3(110, 110, 1);
					bgTileShadow.transform.localPosition = new Vector3(col_i * tileWidth - 15, row_i * tileHeight - 15, 1);
					bgTileShadow.name = "BgShadow";
					UISprite sp = bgTileShadow.GetComponent(typeof(UISprite)) as UISprite;
					sp.spriteName = "CubeShadow";
					sp.depth = -1;
					sp.alpha = 0.6f;
				}
				if(!StageManager.GetInstance().BackgroundWallSingle(row_i, col_i) && 
				   !StageManager.GetInstance().BackgroundSun(row_i, col_i))
				{
					GameObject bgTile = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
					bgTile.transform.parent = _backgroundTilePanel.transform;
					bgTile.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					bgTile.transform.localPosition = new Vector3(col_i * tileWidth, row_i * tileHeight, 1);
					// Only playable cells (neither wall nor sun) are stored in
					// _backgroundBlockObjs; this method leaves the other entries untouched.
					_backgroundBlockObjs[row_i, col_i] = bgTile;
					UISprite sp = bgTile.GetComponent(typeof(UISprite)) as UISprite;
					//normal game
					if(tileBgType == 1)
					{
						// Every tileBgType branch and both checkerboard parities assign tileBg7,
						// so the look of the tile comes from the 30% black tint set below.
						if((row_i+col_i)%2==0)
						{
							sp.spriteName = "tileBg7";
						}
						else
						{
							sp.spriteName = "tileBg7";
						}
					}
					else if(tileBgType == 2)
					{
						if((row_i+col_i)%2==0)
						{
							sp.spriteName = "tileBg7";
						}
						else
						{
							sp.spriteName = "tileBg7";
						}
					}
					else
					{
						if((row_i+col_i)%2==0)
						{
							sp.spriteName = "tileBg7";
						}
						else
						{
							sp.spriteName = "tileBg7";
						}
					}
					sp.color = new Color(0f, 0f, 0f, 0.3f);
					// Drawn only when edge strips are off and shadows are on. The sprite depends
					// on tileBgType: 1 gives tileBg1-Shadow, 2 gives tileBg3-Shadow and any other
					// value gives tileBg5-Shadow. It is 15 larger, shifted 15 down and drawn at
					// depth -2. bgTile is reused only after the tile was stored in
					// _backgroundBlockObjs, so the array keeps the tile.
					if(!displayTileBgBorder && displayTileBgShadow)
					{
						bgTile = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
						bgTile.transform.parent = _backgroundTilePanel.transform;
						bgTile.transform.localScale = new Vector3(tileWidth+15, tileHeight+15, 1);
						bgTile.transform.localPosition = new Vector3(col_i * tileWidth, row_i * tileHeight - 15, 1);
						sp = bgTile.GetComponent(typeof(UISprite)) as UISprite;
						if(tileBgType == 1)
						{
							sp.spriteName = "tileBg1-Shadow";
						}
						else if(tileBgType == 2)
						{
							sp.spriteName = "tileBg3-Shadow";
						}
						else
						{
							sp.spriteName = "tileBg5-Shadow";
						}
						sp.depth = -2;
					}
				}
				//border
				if(displayTileBgBorder && !NotValidCube(row_i, col_i))
				{
					// A strip is placed on each side whose neighbour is invalid. tileC and tileR
					// pick the cap style for its two ends: 3 when the diagonal cell past that end
					// is valid, 1 when the next cell along the side is valid, and 2 otherwise.
					// Every side branch sets both values, so nothing carries over from one side to
					// the next.
					int tileC = 1; //default vertical
					int tileR = 1; //default horizontal
					int offsetV = 9;
					// Example for cell (0,0) when (0,1) is valid: row -1 is off the board, so a
					// bottom strip is placed. (-1,1) is invalid and (0,1) is valid, so tileC is 1.
					// (-1,-1) and (0,-1) are invalid, so tileR is 2, giving TileBorder_1_2.
					if(NotValidCube(row_i-1, col_i))
					{
						//has bottom border
						if(!NotValidCube(row_i-1, col_i+1))
						{
							tileC = 3;
						}
						else if(!NotValidCube(row_i, col_i+1))
						{
							tileC = 1;
						}
						else
						{
							tileC = 2;
						}
						if(!NotValidCube(row_i-1, col_i-1))
						{
							tileR = 3;
						}
						else if(!NotValidCube(row_i, col_i-1))
						{
							tileR = 1;
						}
						else
						{
							tileR = 2;
						}
						GameObject borderGo = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
						borderGo.transform.parent = _backgroundTilePanel.transform;
						borderGo.name = "bottomBoarder"+row_i+"_"+col_i;
						// Each strip ends up named GameBoarder; the name that includes the
						// position is replaced right away.
						borderGo.name = "GameBoarder";
						UISprite sp = borderGo.GetComponent(typeof(UISprite)) as UISprite;
						sp.spriteName = "TileBorder_"+tileC+"_"+tileR;
						sp.color = tileBorderColor;
						sp.MarkAsChanged();
						// The 98 by 18 scale is set after MakePixelPerfect, so it overrides the
						// pixel-perfect size.
						sp.MakePixelPerfect();
						sp.transform.localScale = new Vector3(98, 18, 1);
						borderGo.transform.localPosition = new Vector3((col_i+1) * tileWidth + offsetV, row_i * tileHeight, 1);
						// All four sides use the same strip sprite, rotated 180 degrees for the
						// bottom, not at all for the top, 90 for the left and 270 for the right.
						// Each position is shifted by offsetV along its edge.
						borderGo.transform.Rotate(new Vector3(0, 0, 1), 180);
					}
					if(NotValidCube(row_i+1, col_i))
					{
						//has top border
						if(!NotValidCube(row_i+1, col_i-1))
						{
							tileC = 3;
						}
						else if(!NotValidCube(row_i, col_i-1))
						{
							tileC = 1;
						}
						else
						{
							tileC = 2;
						}
						if(!NotValidCube(row_i+1, col_i+1))
						{
							tileR = 3;
						}
						else if(!NotValidCube(row_i, col_i+1))
						{
							tileR = 1;
						}
						else
						{
							tileR = 2;
						}
						GameObject borderGo = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
						borderGo.transform.parent = _backgroundTilePanel.transform;
						borderGo.name = "topBoarder"+row_i+"_"+col_i;
						borderGo.name = "GameBoarder";
						UISprite sp = borderGo.GetComponent(typeof(UISprite)) as UISprite;
						sp.spriteName = "TileBorder_"+tileC+"_"+tileR;
						sp.color = tileBorderColor;
						sp.MarkAsChanged();
						sp.MakePixelPerfect();
						sp.transform.localScale = new Vector3(98, 18, 1);
						borderGo.transform.localPosition = new Vector3(col_i * tileWidth - offsetV, (row_i+1) * tileHeight, 1);
					}
					if(NotValidCube(row_i, col_i-1))
					{
						//has left border
						if(!NotValidCube(row_i-1, col_i-1))
						{
							tileC = 3;
						}
						else if(!NotValidCube(row_i-1, col_i))
						{
							tileC = 1;
						}
						else
						{
							tileC = 2;
						}
						if(!NotValidCube(row_i+1, col_i-1))
						{
							tileR = 3;
						}
						else if(!NotValidCube(row_i+1, col_i))
						{
							tileR = 1;
						}
						else
						{
							tileR = 2;
						}
						GameObject borderGo = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
						borderGo.transform.parent = _backgroundTilePanel.transform;
						borderGo.name = "leftBoarder"+row_i+"_"+col_i;
						borderGo.name = "GameBoarder";
						UISprite sp = borderGo.GetComponent(typeof(UISprite)) as UISprite;
						sp.spriteName = "TileBorder_"+tileC+"_"+tileR;
						sp.color = tileBorderColor;
						sp.MarkAsChanged();
						sp.MakePixelPerfect();
						sp.transform.localScale = new Vector3(98, 18, 1);
						borderGo.transform.localPosition = new Vector3(col_i * tileWidth, row_i * tileHeight - offsetV, 1);
						borderGo.transform.Rotate(new Vector3(0, 0, 1), 90);
					}
					if(NotValidCube(row_i, col_i+1))
					{
						//has right border
						if(!NotValidCube(row_i+1, col_i+1))
						{
							tileC = 3;
						}
						else if(!NotValidCube(row_i+1, col_i))
						{
							tileC = 1;
						}
						else
						{
							tileC = 2;
						}
						if(!NotValidCube(row_i-1, col_i+1))
						{
							tileR = 3;
						}
						else if(!NotValidCube(row_i-1, col_i))
						{
							tileR = 1;
						}
						else
						{
							tileR = 2;
						}
						GameObject borderGo = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
						borderGo.transform.parent = _backgroundTilePanel.transform;
						borderGo.name = "rightBoarder"+row_i+"_"+col_i;
						borderGo.name = "GameBoarder";
						UISprite sp = borderGo.GetComponent(typeof(UISprite)) as UISprite;
						sp.spriteName = "TileBorder_"+tileC+"_"+tileR;
						sp.color = tileBorderColor;
						sp.MarkAsChanged();
						sp.MakePixelPerfect();
						sp.transform.localScale = new Vector3(98, 18, 1);
						borderGo.transform.localPosition = new Vector3((col_i+1) * tileWidth, (row_i+1) * tileHeight + offsetV, 1);
						borderGo.transform.Rotate(new Vector3(0, 0, 1), 270);
					}
				}
			}
		}
	}

	/// <summary>
	/// Update the gem frame colour
	/// </summary>
	public void UpdateGameFrameColors()
	{

	}
	
	/// <summary>
	/// Returns the sprite only when the stage marks the cell as a colour frame and
	/// _backgroundFrameColor holds an object there, and null otherwise. The coordinates are not
	/// range-checked, so they must lie inside the array.
	/// </summary>
	public UISprite GetBackgroundFrameColorSprite(int xCo, int yCo)
	{
		if(StageManager.GetInstance().BackgroundFrameColor(xCo, yCo) && 
		   _backgroundFrameColor[xCo, yCo] != null)
		{
			return _backgroundFrameColor[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
		}
		return null;
	}
}
