/*
 * Builds and queries the board of a tile-matching game, as one part of the GameEngine class. The
 * background is built first: one tile per cell, with its sprite picked by the first matching
 * StageManager test, plus blank per-cell arrays for frame layers and destroy flags. The rest works
 * on the live cubes in _cubeData and allCubes, limited to rows from _currentWindowStartRow up to
 * row. Row x maps to the vertical axis and column y to the horizontal one, and a higher row index
 * sits higher on screen, so row i+1 is the row above row i. Refill, diagonal sliding, fruit swaps,
 * bug copying and bomb effects all check walls, fixed cells and moving cubes before they touch a
 * cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Builds the board background. The tile and shadow layers are made first, then the per-cell
	/// arrays are allocated, then the frame layer is made, and last each cell gets a background
	/// sprite. At the end SetAllCubePowerUnShadow runs once, after every block exists.
	/// </summary>
	void GenerateGameBackground()
	{
		GenerateGameTileBackground();
		GenerateGameDiamondTipsShadow();
		
		if(_background1Panel != null)
		{
			_background1Panel.gameObject.SetActive(true);
			_backgroundTilePanel.gameObject.SetActive(true);
		}
			
		
		int i, j;
		
		GameObject block;
		
		UISprite blockSprite;
		
		// The arrays are sized to at least 10 rows by 9 columns even on smaller boards. For
		// example row=8 and colum=7 give 10x9 arrays and 11x10 border flag arrays. The cell loop
		// below still fills only row x colum entries.
		int bRow = row;
		int bCol = colum;
		if(bRow < 10)
		{
			bRow = 10;
		}
		if(bCol < 9)
		{
			bCol = 9;
		}
		
		
		_backgroundBlock = new GameObject[bRow, bCol];
		
		_backgroundFrameArrow = new GameObject[bRow, bCol];
		_backgroundFrameBorderRight = new GameObject[bRow, bCol];
		_backgroundFrameBorderBottom = new GameObject[bRow, bCol];
		
		_backgroundFrameColor = new GameObject[bRow, bCol];
		_backgroundFrameVolutionIn = new GameObject[bRow, bCol];
		_backgroundFrameVolutionOut = new GameObject[bRow, bCol];
		
		_backgroundFrameSand = new GameObject[bRow, bCol];
		_backgroundFramePao = new GameObject[bRow, bCol];
		
		backgroundBlockDestroyFlag = new bool[bRow, bCol];
		// The border destroy flags get one extra row and column, so an index of bRow or bCol is
		// still in range for the edges past the last cell.
		_backgroundFrameBorderBottomDestroyFlag = new bool[bRow + 1, bCol + 1];
		_backgroundFrameBorderRightDestroyFlag = new bool[bRow + 1, bCol + 1];
		
		shadowRowFlag = new bool[bRow];
		shadowColumFlag = new bool[bCol];
		
		
		// Called only after all frame arrays and flags exist, because it runs later in the method
		// than their allocation.
		GenerateGameFrameBackground();
		
		
		for(i = 0; i < row; i++)
		{
			for(j = 0; j < colum; j++)
			{
				// Debug overlay: when testCube is set, each cell also gets a 48x48 marker at z -4
				// that is told its row and column.
				if(testCube)
				{
					GameObject cubeTest = Instantiate(cubeTestPrefab) as GameObject;
					cubeTest.transform.parent = _backgroundPanel.transform;
					cubeTest.transform.localScale = new Vector3(48,48,1);
					cubeTest.transform.localPosition = new Vector3( j*tileWidth , i*tileHeight,-4);
					(cubeTest.GetComponent(typeof( CubeTestScript ) ) as CubeTestScript).SetCoordinates(i,j);
				}
				
				// Each background block is placed at the cell's lower-left corner (j*tileWidth,
				// i*tileHeight), with no half-tile offset, at z 1, behind the cubes. It is stored
				// in _backgroundBlock before any branch can destroy it.
				block = Instantiate(cubeBackgroundPrefab) as GameObject;
				_backgroundBlock[i ,  j] = block;
				block.transform.parent = _backgroundPanel.transform;
				block.transform.localScale = new Vector3(tileWidth,tileHeight,1);

				block.transform.localPosition = new Vector3( j*tileWidth , i*tileHeight,1);
				blockSprite = block.GetComponent(typeof(UISprite)) as UISprite;
				
				// The branches are tested in order and only the first match counts, so a sun cell
				// never reaches the mud tests. The four mud chains each group every stage variant
				// (blank, bug, mushroom, chain, cloud, musk, enemy, key and frame) that shares one
				// mud level. Each chain maps to its own CubeMud sprite drawn at depth 10.
				if(StageManager.GetInstance().BackgroundSun( i , j ) )
				{
					blockSprite.spriteName = "cubeSun";
	 		 		blockSprite.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundBlockWall( i , j ))
				{
					// Wall cells keep no background sprite. The array entry still refers to the
					// destroyed object, which Unity's overloaded == reports as null once the
					// destruction finishes at the end of the frame.
					UnityEngine.Object.Destroy(blockSprite.gameObject);
				}
				else if(StageManager.GetInstance().BackgroundMud1( i , j ) ||		
					StageManager.GetInstance().BackgroundBlankNoCubeMud1( i , j ) ||
					StageManager.GetInstance().BackgroundBugMud1( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom1Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom2Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom3Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom4Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom5Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundChain1Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundChain2Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundChain3Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundChain4Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundChain5Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundCloudWall1Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundCloudWall2Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundCloudWall3Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundMusk1Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundMusk2Mud1( i , j ) ||
				    StageManager.GetInstance().BackgroundMusk3Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundDMuskMud1( i , j ) ||
					StageManager.GetInstance().BackgroundEnemy1Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundEnemy2Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundEnemy3Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundCloudChain1Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundCloudChain2Mud1( i , j ) ||
					StageManager.GetInstance().BackgroundCloudChain3Mud1( i , j ) ||
						
					StageManager.GetInstance().BackgroundKeyCloudChain1Mud1( i , j ) ||	
					StageManager.GetInstance().BackgroundKeyCloudChain2Mud1( i , j ) ||	
					StageManager.GetInstance().BackgroundKeyCloudChain3Mud1( i , j ) ||
						
				    StageManager.GetInstance().BackgroundFrameMud1( i , j )
					)
				{
					blockSprite.spriteName = "CubeMud1";
	 		 		blockSprite.alpha = 1;
					blockSprite.transform.localPosition = new Vector3(blockSprite.transform.localPosition.x , blockSprite.transform.localPosition.y , blockSprite.transform.localPosition.z);
						
					blockSprite.depth = 10;
				}
				else if(StageManager.GetInstance().BackgroundMud2( i , j ) ||
					StageManager.GetInstance().BackgroundBlankNoCubeMud2( i , j ) ||
					StageManager.GetInstance().BackgroundBugMud2( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom1Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom2Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom3Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom4Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom5Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundChain1Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundChain2Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundChain3Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundChain4Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundChain5Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundCloudWall1Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundCloudWall2Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundCloudWall3Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundMusk1Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundMusk2Mud2( i , j ) ||
				    StageManager.GetInstance().BackgroundMusk3Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundDMuskMud2( i , j ) ||
					StageManager.GetInstance().BackgroundEnemy1Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundEnemy2Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundEnemy3Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundCloudChain1Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundCloudChain2Mud2( i , j ) ||
					StageManager.GetInstance().BackgroundCloudChain3Mud2( i , j ) ||
					
					StageManager.GetInstance().BackgroundKeyCloudChain1Mud2( i , j ) ||	
					StageManager.GetInstance().BackgroundKeyCloudChain2Mud2( i , j ) ||	
					StageManager.GetInstance().BackgroundKeyCloudChain3Mud2( i , j ) ||
					
					StageManager.GetInstance().BackgroundFrameMud2( i , j )
					)
				{
					blockSprite.spriteName = "CubeMud2";
	 		 		blockSprite.alpha = 1;
					
					blockSprite.transform.localPosition = new Vector3(blockSprite.transform.localPosition.x , blockSprite.transform.localPosition.y , blockSprite.transform.localPosition.z);
						
					blockSprite.depth = 10;
				}
				else if(StageManager.GetInstance().BackgroundMud3( i , j ) ||
					StageManager.GetInstance().BackgroundBlankNoCubeMud3( i , j ) ||
				        StageManager.GetInstance().BackgroundBugMud3( i , j ) ||
					
					StageManager.GetInstance().BackgroundBlankMushroom1Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom2Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom3Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom4Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom5Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundChain1Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundChain2Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundChain3Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundChain4Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundChain5Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundCloudWall1Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundCloudWall2Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundCloudWall3Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundMusk1Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundMusk2Mud3( i , j ) ||
				        StageManager.GetInstance().BackgroundMusk3Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundDMuskMud3( i , j ) ||
					StageManager.GetInstance().BackgroundEnemy1Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundEnemy2Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundEnemy3Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundCloudChain1Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundCloudChain2Mud3( i , j ) ||
					StageManager.GetInstance().BackgroundCloudChain3Mud3( i , j ) ||
					
					StageManager.GetInstance().BackgroundKeyCloudChain1Mud3( i , j ) ||	
					StageManager.GetInstance().BackgroundKeyCloudChain2Mud3( i , j ) ||	
					StageManager.GetInstance().BackgroundKeyCloudChain3Mud3( i , j ) ||
					
					StageManager.GetInstance().BackgroundFrameMud3( i , j )
					)
				{
					blockSprite.spriteName = "CubeMud3";
	 		 		blockSprite.alpha = 1;
					blockSprite.transform.localPosition = new Vector3(blockSprite.transform.localPosition.x , blockSprite.transform.localPosition.y , blockSprite.transform.localPosition.z);
						
					blockSprite.depth = 10;
				}
				else if(StageManager.GetInstance().BackgroundMud4( i , j ) ||
					StageManager.GetInstance().BackgroundBlankNoCubeMud4( i , j ) ||
					StageManager.GetInstance().BackgroundBugMud4( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom1Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom2Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom3Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom4Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundBlankMushroom5Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundChain1Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundChain2Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundChain3Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundChain4Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundChain5Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundCloudWall1Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundCloudWall2Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundCloudWall3Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundMusk1Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundMusk2Mud4( i , j ) ||
				    StageManager.GetInstance().BackgroundMusk3Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundDMuskMud4( i , j ) ||
					StageManager.GetInstance().BackgroundEnemy1Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundEnemy2Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundEnemy3Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundCloudChain1Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundCloudChain2Mud4( i , j ) ||
					StageManager.GetInstance().BackgroundCloudChain3Mud4( i , j ) ||
					
					StageManager.GetInstance().BackgroundKeyCloudChain1Mud4( i , j ) ||	
					StageManager.GetInstance().BackgroundKeyCloudChain2Mud4( i , j ) ||	
					StageManager.GetInstance().BackgroundKeyCloudChain3Mud4( i , j ) ||
					
					StageManager.GetInstance().BackgroundFrameMud4( i , j )
					)
				{
					blockSprite.spriteName = "CubeMud4";
	 		 		blockSprite.alpha = 1;
					blockSprite.transform.localPosition = new Vector3(blockSprite.transform.localPosition.x , blockSprite.transform.localPosition.y , blockSprite.transform.localPosition.z);
						
					blockSprite.depth = 10;
				}
				else if(StageManager.GetInstance().BackgroundBlockGold( i , j )  )
				{
					// Gold, blank and any cell that matches nothing all hide the sprite and
					// destroy it, so only sun and mud cells keep a visible tile.
					blockSprite.alpha = 0;
					UnityEngine.Object.Destroy(blockSprite.gameObject);
				}
				else if(StageManager.GetInstance().BackgroundBlockBlank(i , j ))
				{
					blockSprite.alpha = 0;
					UnityEngine.Object.Destroy(blockSprite.gameObject);
				}
				else
				{
					blockSprite.alpha = 0;
					UnityEngine.Object.Destroy(blockSprite.gameObject);
				}
			}
		}
		SetAllCubePowerUnShadow();
	}

	/// <summary>
	/// Returns the local centre of cell (x, y), where x is the row and y the column. For example,
	/// with 80x80 tiles, (2, 3) gives (3*80+40, 2*80+40, -0.5) = (280, 200, -0.5). The z of -0.5
	/// puts cubes in front of the background blocks at z 1.
	/// </summary>
	public Vector3 GetCubePosition(int x , int y)
	{
		return new Vector3( y * tileWidth + tileWidth/2 , x * tileHeight + tileHeight/2 , -0.5f);
	}
	
	/// <summary>
	/// Same centre as GetCubePosition, but in world space. The tile size is scaled by this object's
	/// localScale, not by the panel's, and then offset by the world position of _gamePanel.
	/// </summary>
	public Vector3 GetCubeWorldPosition(int x , int y)
	{
		float tw = tileWidth * this.transform.localScale.x;
		float th = tileHeight * this.transform.localScale.y;
		
		
		return new Vector3( _gamePanel.transform.position.x + y * tw + tw/2 ,  _gamePanel.transform.position.y + x * th + th/2 , -0.5f);
	}
	
	#region functions
	/// <summary>
	/// Distance to move in the current frame: the per-second speed times Time.deltaTime.
	/// GetCubeFallSpeed returns the same rate without the frame scaling.
	/// </summary>
	public float GetCubeMoveSpeed()
	{
		return _cubeMoveSpeed * Time.deltaTime;
	}
	
	public float GetCubeFallSpeed()
	{
		return _cubeMoveSpeed;
	}
	#endregion
	
	/// <summary>
	/// Finds the highest row in column yCo that is neither a wall nor fixed, and compares it with
	/// the highest such row on the whole board. Because GetToppestRow is the board-wide maximum,
	/// the result is true only when this column reaches that top row. A column with no open cell
	/// counts as row 0.
	/// </summary>
	public bool CanTouchToppestRow(int yCo)
	{
		int toppestRow = 0;
		
		for(int i = 0 ; i < row ; i ++)
		{
			if(!StageManager.GetInstance().BackgroundBlockWall( i , yCo ) && !IsCubeFixed( i , yCo ))
			{
				toppestRow = i;
			}
		}
		
		if(toppestRow >= GetToppestRow())
			return true;
		return false;
	}
	
	/// <summary>
	/// Scans downward from the top row and returns the first row that has any open cell, meaning
	/// not a wall and not fixed. Returns 0 when no row is open, which looks the same as an open row
	/// 0.
	/// </summary>
	public int GetToppestRow()
	{
		for(int i = row - 1 ; i >= 0 ; i --)
		{
			for(int j = 0 ; j < colum ; j ++)
			{
				if(!StageManager.GetInstance().BackgroundBlockWall( i , j ) && !IsCubeFixed(i , j))
				{
					return i;
				}
			}
		
		}
		
		return 0;
	}
	
	/// <summary>
	/// Cubes are first gathered into a separate list, because removing items from allCubes while a
	/// foreach runs over it would throw InvalidOperationException. Any cube whose row coordinate is
	/// row or more, above the board, is removed and destroyed.
	/// </summary>
	void DestoryCubesAboveRow()
	{
		ArrayList cubesForDestroy = new ArrayList();
		
		foreach(GameObject obj in this.allCubes)
		{
			if( ( obj.GetComponent(typeof( GameCube ) ) as GameCube ).GetCOX() >= row )
			{
				cubesForDestroy.Add(obj);
			}
		}
		
		foreach(GameObject obj in cubesForDestroy)
		{
			allCubes.Remove(obj);
			UnityEngine.Object.Destroy(obj);
		}
	}
	
	/// <summary>
	/// Starts a one-level fall for every cell in the view window that is open, holds no cube in
	/// _cubeData and has no cube heading into it. The HaveCubeWithTarget test keeps a cell that a
	/// cube is already moving into from being refilled twice.
	/// </summary>
	void CheckEmptyCubeAll()
	{
		for(int i = _currentWindowStartRow ; i < row ; i++)
		{
			for(int j = 0 ; j < colum ; j ++)
			{
				if(!StageManager.GetInstance().BackgroundBlockWall(i , j) && !IsCubeFixed( i , j ) && !HaveCubeWithTarget( i , j ) && _cubeData[i , j] == null )
				{
					FallOneLevel(i , j);
				}
			}
		}
	}
	
	/// <summary>
	/// Fills at most one empty cell per call by sliding a cube in diagonally. It returns true as
	/// soon as one cube moves, and returns false while the view window is moving or when nothing
	/// could slide.
	/// </summary>
	bool CheckEmptyCubeSlide()
	{
		if(IsViewWindowMoving())
		{
			return false;
		}
		
		for(int i = _currentWindowStartRow ; i < row ; i++)
		{
			for(int j = 0 ; j < colum ; j ++)
			{
				// Unlike CheckEmptyCubeAll, this test does not exclude fixed cells.
				bool emptyCube = (!StageManager.GetInstance().BackgroundBlockWall(i , j) && !HaveCubeWithTarget( i , j ) && _cubeData[i , j] == null );
				if(emptyCube)
				{
					//try to slide down
					bool isDownBlockAvailable = StageManager.GetInstance().BackgroundBlockWall(i+1, j);	
					// The slide is tried only when the cell at row i+1, directly above, is a wall,
					// which means nothing can fall straight down into this cell.
					if(isDownBlockAvailable) 
					{
						bool slideDirect;
						// Random.Range with int arguments leaves out the upper bound, so rand is 1
						// or 2 with even odds. This picks whether the left or the right upper
						// diagonal is tried first, so slides don't always favour one side.
						int rand = UnityEngine.Random.Range(1,3);
						if(rand == 1) {
							slideDirect = true;
						}
						else {
							slideDirect = false;
						}
						
						
							
						if(slideDirect == true) {
							if(CubeValid(i+1, j - 1)) {
								GameCube cube01 = _cubeData[i+ 1 , j - 1 ].GetComponent(typeof( GameCube ) ) as GameCube ;
								// The cube at (i+1, j-1) is given the empty cell as its new
								// coordinate and starts moving there. FallOneLevel is then called
								// on the cell it left, so the gap moves upward to be refilled.
								cube01.SetGameCoordinate( i , j );
								cube01.StartMove(1f);
								FallOneLevel(i+1 , j - 1);
								return true;
							}
							else if(CubeValid(i+1, j + 1)) {
								GameCube cube01 = _cubeData[i+ 1, j + 1 ].GetComponent(typeof( GameCube ) ) as GameCube ;
								cube01.SetGameCoordinate( i , j );
								cube01.StartMove(1f);
								FallOneLevel(i+1, j + 1);
								return true;
							}
						} else {
							
							if(CubeValid(i+1, j + 1)) {
								GameCube cube01 = _cubeData[i+ 1 , j + 1 ].GetComponent(typeof( GameCube ) ) as GameCube ;
								cube01.SetGameCoordinate( i , j );
								cube01.StartMove(1f);
								FallOneLevel(i+1 , j + 1);
								return true;
							}
							else if(CubeValid(i+1, j - 1)) {
								GameCube cube01 = _cubeData[i+ 1, j - 1 ].GetComponent(typeof( GameCube ) ) as GameCube ;
								cube01.SetGameCoordinate( i , j );
								cube01.StartMove(1f);
								FallOneLevel(i+1, j - 1);
								return true;
							}
						}
						
						
					}
				}
			}
		}
			
		return false;
	}
	
	/// <summary>
	/// Runs the check as a coroutine started by its string name, which lets StopCoroutine with the
	/// same name cancel it.
	/// </summary>
	public void CheckDisappearAfterBossAttack()
	{
		StartCoroutine ("CheckDisappearAfterBossAttackCo");
	}
	
	IEnumerator CheckDisappearAfterBossAttackCo() {
 		// The 0.95 second wait gives cubes changed by the boss attack time to settle before the
 		// board is checked for a possible move.
 		yield return new WaitForSeconds(0.95f);

		// If no swap is possible after the attack, the whole game is re-initialised so the player
		// is never left stuck.
		if(!CheckIfCanSwitch())
		{
			UnityEngine.Debug.Log("There is no swich after boss attack you can do. Should restart this game!!!");
			GameReinit();
		}
	}

	#region public interface
	/// <summary>
	/// A cell is usable only when its row is between _currentWindowStartRow and row-1, its column
	/// is between 0 and colum-1, and it is neither a wall nor fixed.
	/// </summary>
	bool IsValidXY(int xCo , int yCo)
	{
		if(xCo < _currentWindowStartRow || xCo >= row)
			return false;
		if(yCo < 0 || yCo >= colum)
			return false;
		if(StageManager.GetInstance().BackgroundBlockWall( xCo , yCo ))
		   	return false;
		if(IsCubeFixed( xCo , yCo ))
			return false;
		  
		return true;
	}
	#endregion
	
	/// <summary>
	/// Tells every live cube to push its state through OutputUpdate. The order follows allCubes.
	/// </summary>
	void SyncCubeDatas()
	{
		foreach(var value in this.allCubes)
		{
			( (value as GameObject).GetComponent(typeof( GameCube ) ) as GameCube ).OutputUpdate();
		}
	}
	
	//fruits area
	bool CheckFruitCanMoveTo(int xCo , int yCo )
	{
		if(xCo < _currentWindowStartRow || xCo >= row)
			return false;
		if(yCo < 0 || yCo >= colum)
			return false;
		if(StageManager.GetInstance().BackgroundBlockWall( xCo , yCo ) || IsCubeFixed( xCo , yCo ))
			return false;
		
		if(_cubeData[ xCo , yCo] == null)
			return false;
		
		if(( _cubeData[ xCo , yCo].GetComponent(typeof( GameCube ) ) as GameCube ).IsNonDraggableCube())
			return false;
		
		
		return true;
	}
	
	/// <summary>
	/// Swaps a fruit with the cube at (xCo, yCo) by exchanging their game coordinates and starting
	/// a slow move for both. The guards repeat those of CheckFruitCanMoveTo, so the call does
	/// nothing when that check would fail.
	/// </summary>
	void MoveFruitsTo(GameObject fruitObj , int xCo , int yCo )
	{
		if(xCo < _currentWindowStartRow || xCo >= row)
			return;
		if(yCo < 0 || yCo >= colum)
			return;
		if(StageManager.GetInstance().BackgroundBlockWall( xCo , yCo ) || IsCubeFixed( xCo , yCo ))
			return;
		if (_cubeData [xCo, yCo] == null)
			return;
		
		GameCube cube = ( _cubeData[ xCo , yCo].GetComponent(typeof( GameCube ) ) as GameCube );
		if(cube.IsNonDraggableCube())
			return;
		int cubeX = cube.GetCOX();
		int cubeY = cube.GetCOY();
		
		GameCube fruitScript = ( fruitObj.GetComponent(typeof( GameCube ) ) as GameCube );
		int fruitX = fruitScript.GetCOX();
		int fruitY = fruitScript.GetCOY();
		
		// A fruit whose TrappedType is 2 stays where it is. The check comes after both coordinates
		// are read but before either cube is changed, so nothing is half swapped.
		if(fruitScript.TrappedType == 2)
			return;

		cube.SetGameCoordinate(fruitX , fruitY);
		cube.StartMoveSlow();
		
		fruitScript.SetGameCoordinate(cubeX , cubeY);
		fruitScript.StartMoveSlow();
	}
	//fruits area end
	//bug area
	
	public bool BugDestroyed
	{
		get
		{
			return _bugDestroyed;
		}
		set
		{
			_bugDestroyed = value;
		}
	}
	
	/// <summary>
	/// Makes the cell at (tX, tY) a type 27 cube that appears to travel from the source cell (xCo,
	/// yCo). Both cells must lie inside the view window. Returns true only when a cube was created
	/// or converted.
	/// </summary>
	public bool BugDuplicateToCube(int xCo , int yCo, int tX , int tY )
	{
		if(xCo < _currentWindowStartRow || xCo >= row)
			return false;
		if(yCo < 0 || yCo >= colum)
			return false;
		if(tX < _currentWindowStartRow || tX >= row)
			return false;
		if(tY < 0 || tY >= colum)
			return false;
		
		if(_cubeData[ tX , tY] == null)
		{
			// An empty target is filled only when its _data value is 0 and it is not a wall,
			// mushroom, foam, fixed foam or hat cell.
			if( _data[tX , tY] == 0 && !StageManager.GetInstance().BackgroundBlockWall( tX , tY ) && !IsCubeMushroom( tX , tY ) && !IsCubeFoam( tX , tY ) && !IsCubeFoamFix( tX , tY ) && !IsCubeHat( tX , tY) )
		    {
					GameObject cubeObj = Instantiate(cubePrefab) as GameObject;
					
					
					cubeObj.transform.parent = _gamePanel.transform;
					cubeObj.transform.localScale = new Vector3(1,1,1);
					
					GameCube cube_ = ( cubeObj.GetComponent(typeof( GameCube ) ) as GameCube );
					
					
					// The new cube is placed at the source cell but given the target as its
					// coordinate, so StartMoveSlow moves it visibly from source to target. It
					// joins allCubes and NotifyCubeBirth records it, so the rest of the engine
					// tracks it like any other cube.
					cube_.transform.localPosition = GetCubePosition(xCo , yCo);
					cube_.SetGameCoordinate(tX , tY);
					
					
					cube_.SetCubeType( 27 , false);
					cube_.StartMoveSlow();
					
					allCubes.Add(cubeObj);
					
					NotifyCubeBirth( cubeObj , 27 , tX , tY);
					return true;
		    }
			return false;
		}
		else
		{
			GameCube cube_ = ( _cubeData[ tX , tY].GetComponent(typeof( GameCube ) ) as GameCube );
			
			// An occupied target is converted only when its cube allows bug copying and is not
			// moving, being destroyed or falling, so a cube in mid-animation is never taken over.
			if(cube_.IsNonBugCanDuplicateCube())
				return false;

			if(cube_.IsMoving() || cube_.IsDestroying() || cube_.IsFalling())
				return false;
			
			// The existing cube jumps to the source cell and keeps its own coordinate, so
			// StartMoveSlow moves it back to the target and shows the same travel effect.
			cube_.transform.localPosition = GetCubePosition(xCo , yCo);
	
			cube_.SetCubeType( 27 , false);
			
			cube_.StartMoveSlow();
			
			return true;
		}
	}
	/// <summary>
	/// Applies the effect of a bomb of type bType to the 3x3 block around (xCo, yCo). Rows are
	/// limited to the nine rows starting at _currentWindowStartRow, and columns to the board. Cells
	/// with a negative reflected type or no script are skipped. Any bType that matches no case
	/// changes nothing, but the switch check at the end still runs.
	/// </summary>
	public void NotifyBombAt(int xCo , int yCo , int bType , GameCube cubeScript)
	{
		int rand = 0;
		for(int i = xCo - 1 ; i <= xCo + 1 ; i ++)
		{
			for(int j = yCo - 1 ; j <= yCo + 1 ; j ++)
			{
				if(i < _currentWindowStartRow || i >= (_currentWindowStartRow + 9))
					continue;
				if(j < 0 || j >= colum)
					continue;
				if(cubesTypeReflection[i , j] >= 0 && cubesScriptReflection[i , j] != null)
				{
					switch(bType)
					{
					// Type 111 turns each ordinary cube of type 1 to 7, except 6, that is not
					// trapped into type 27. The NoCheck notify is used for each cell so the switch
					// check can run once at the end.
					case 111:
						if(cubesScriptReflection[i,j].GetCubeType() < 1 || cubesScriptReflection[i,j].GetCubeType() > 7 || cubesScriptReflection[i,j].GetCubeType() == 6 || cubesScriptReflection[i,j].Trapped)
						{
							continue;
						}
						cubesScriptReflection[i,j].SetCubeType( 27 , false );
						NotifyCubeTypeChangedNoCheck( i , j , 27 , cubesScriptReflection[i,j] );
						continue;
						
					// Type 136 adds a chain to each cube that is not trapped. The variant enabled
					// is the case that matches rand.
					case 136:
						if(cubesScriptReflection[i,j].Trapped) {
							continue;
						}
						rand = UnityEngine.Random.Range(1,2);
						switch( rand )
						{
						case 1:
							cubesScriptReflection[i,j].EnableChain1();
							break;
						case 2:
							cubesScriptReflection[i,j].EnableChain2();
							break;
						case 3:
							cubesScriptReflection[i,j].EnableChain3();
							break;
						case 4:
							cubesScriptReflection[i,j].EnableChain4();
							break;
						case 5:
							cubesScriptReflection[i,j].EnableChain5();
							break;
						default:
							break;
						}
						continue;
						
					// Type 161 works like 136 but enables a cloud chain variant instead.
					case 161:
						if(cubesScriptReflection[i,j].Trapped) {
							continue;
						}
						rand = UnityEngine.Random.Range(1,2);
						switch( rand )
						{
						case 1:
							cubesScriptReflection[i,j].EnableChainCloud1();
							break;
						case 2:
							cubesScriptReflection[i,j].EnableChainCloud2();
							break;
						case 3:
							cubesScriptReflection[i,j].EnableChainCloud3();
							break;
						default:
							break;
						}
						continue;
						
					// Type 186 uses the same ordinary-cube filter as 111 and replaces the cube
					// with the block type chosen by rand, setting OutputNum to 1. The change is
					// then reported with the cube's new type. The break here leaves only the inner
					// switch, and the loop carries on just as with the continue used by the other
					// cases.
					case 186:
						if(cubesScriptReflection[i,j].GetCubeType() < 1 || cubesScriptReflection[i,j].GetCubeType() > 7 || cubesScriptReflection[i,j].GetCubeType() == 6 || cubesScriptReflection[i,j].Trapped)continue;
						rand = UnityEngine.Random.Range(1,2);
						switch(rand)
						{
						case 1:
							cubesScriptReflection[i,j].SetCubeType( BLOCKS_8 , false );
							cubesScriptReflection[i,j].OutputNum = 1;
							break;
						case 2:
							cubesScriptReflection[i,j].SetCubeType( BLOCKS_9 , false );
							cubesScriptReflection[i,j].OutputNum = 1;
							break;
						case 3:
							cubesScriptReflection[i,j].SetCubeType( BLOCKS_10 , false );
							cubesScriptReflection[i,j].OutputNum = 1;
							break;
						case 4:
							cubesScriptReflection[i,j].SetCubeType( BLOCKS_11 , false );
							cubesScriptReflection[i,j].OutputNum = 1;
							break;
						case 5:
							cubesScriptReflection[i,j].SetCubeType( 12 , false );
							cubesScriptReflection[i,j].OutputNum = 1;
							break;
						
						}
						NotifyCubeTypeChangedNoCheck( i , j , cubesScriptReflection[i,j].GetCubeType() , cubesScriptReflection[i,j] );
						break;
					}
				}
			}
		}
		
		// One pending switch check after every cell is changed, instead of one per changed cube.
		NotifyPendingCheckIfCanSwitch();
	}

	/// <summary>
	/// Counter of cubes moving along arrows. Code outside this method is expected to raise and
	/// lower it, and IsCubeArrowMoving reports true while it is above zero.
	/// </summary>
	public int CubeArrowMovingNum
	{
		get
		{
			return _cubeArrowMovingNum;
		}
		set
		{
			_cubeArrowMovingNum = value;
		}
	}

	public bool IsCubeArrowMoving()
	{
		return _cubeArrowMovingNum > 0;
	}
}
