/*
 * Runs the board checks that follow a move. CheckFruitsMoving does its work once each time
 * _checkFruitsMovingFlag is set. It runs the obstacle checks in a fixed order, including
 * CheckSunOutput, which spawns power pieces around sun cells, and CheckBombCounter, which updates
 * every bomb cube. Outside boss mode it then tries to step each trapped fruit to a random
 * neighbouring cell. ChangeToPowerCubeAndInvoke turns one cube inside the visible window into a
 * power cube and destroys it at once.
 */
using UnityEngine;
using System.Collections;
//======================================================
//	class: GameEngine
//	desc: the core of fruits landing 
//======================================================
public partial class GameEngine : MonoBehaviour
{	
	//+++++++++++++++++++++++++++++++++++++++++++++++++++++
	/// <summary>
	/// Checks the sun output.
	/// </summary>
	public void CheckSunOutput ()
	{
		GameObject magicPowerSectionObj ;	
		Vector3 offset;
		
		// Scans every cell. Each sun cell sends one piece to each accepted neighbour in its 3x3
		// block, so at most eight pieces per sun.
		for (int i = 0; i < row; i++) {
			for (int j = 0; j < colum; j++) {
				
				if (StageManager.GetInstance ().BackgroundSun (i, j)) {
					// m and n can fall one step outside the grid; whether such cells are skipped
					// depends on IsValidFruit.
					for (int m = i - 1; m <= i + 1; m++) {
						for (int n = j - 1; n <= j + 1; n++) {
							if (IsValidFruit (m, n)) {
								if (m != i || n != j) {
									magicPowerSectionObj = Instantiate (magicPowerPiecePrefab) as GameObject;	
									magicPowerSectionObj.transform.parent = _gamePanel.transform;
									magicPowerSectionObj.name = "MagicPower";
									
									magicPowerSectionObj.transform.localPosition = GetCubePosition (i, j);						
									magicPowerSectionObj.transform.localScale = new Vector3 (1, 1, 1);
									
									// The offset runs from the target cell to the sun cell. Atan
									// only covers -90 to 90 degrees, so when x is negative, 180 is
									// subtracted to face the other half. For offset (-1,0), Atan
									// gives 0 and the rotation is -180. When x is zero, y/x is
									// infinite and Atan gives plus or minus 90.
									offset = magicPowerSectionObj.transform.localPosition - GetCubePosition (m, n);
									if (offset.x >= 0) {
										magicPowerSectionObj.transform.Rotate (new Vector3 (0, 0, 1), Mathf.Atan (offset.y / offset.x) * 180 / 3.1415926f);					
									} else {
										magicPowerSectionObj.transform.Rotate (new Vector3 (0, 0, 1), Mathf.Atan (offset.y / offset.x) * 180 / 3.1415926f - 180);					
									}
									
									KingBoosterPowerPieceScript piece = magicPowerSectionObj.GetComponent (typeof(KingBoosterPowerPieceScript)) as KingBoosterPowerPieceScript;
									piece.TargetPos = GetCubePosition (m, n);
									piece.PowerFlag = 6;
									piece.CubeObj = _cubeData [m, n];
								}
							}
						}
					}
				}
			}
		}
	}
	
	//+++++++++++++++++++++++++++++++++++++++++++++++++++++
	/// <summary>
	/// Checks the bomb counter.
	/// </summary>
	public void CheckBombCounter ()
	{
		// Bomb cubes are gathered into a list before any counter is updated.
		ArrayList bombGroup = new ArrayList ();
		
		foreach (GameObject cube in allCubes)
		if ((cube.GetComponent (typeof(GameCube)) as GameCube).IsBombCube ())
			bombGroup.Add (cube);	
		
		if (bombGroup.Count <= 0)
			return;
		
		for (int i = 0; i < bombGroup.Count; i++) {
			GameCube gc = ((bombGroup [i] as GameObject).GetComponent (typeof(GameCube)) as GameCube);
			gc.GetCOX ();
			gc.GetCOY ();
			gc.UpdateBombCounter ();
		}
	}
	
	public void CheckFruitsMoving ()
	{
		// The flag is cleared before the checks run, so one set of the flag yields one pass.
		if (!_checkFruitsMovingFlag)
			return;
					
		_checkFruitsMovingFlag = false;
		
		CheckBugDuplicate ();
		CheckSpreadIceSpread ();
		CheckArrowMove ();
		CheckColorTypeChange ();
		CheckMuskMove ();
		CheckSandMove ();
		CheckDMuskJump ();
		CheckPiggyJump ();
		CheckSunOutput (); //check sun output and produce powers
		CheckBombCounter ();
		
		// In boss mode only the obstacle checks run; trapped fruits stay where they are.
		if (StageManager.GetInstance ().StageMode == StageManager.STAGE_MODE_BOSS) {
			return;
		}
		
		GameCube gCube ;
		int rNum ;
		
		if (_trappedFruit1 != null) {
			gCube = _trappedFruit1.GetComponent (typeof(GameCube)) as GameCube ;
			// Random.Range with integers excludes the upper bound, so rNum is 1 to 4. The loop
			// tries all four directions, starting at rNum and wrapping around; for example 3 tries
			// 3, 4, 1, 2. Setting i to 10 stops it after the first move.
			rNum = Random.Range (1, 5);
			
			for (int i = 0; i < 4; i++) {
				switch (rNum) {
				case 1:
					if (CheckFruitCanMoveTo ((gCube.GetCOX ()), (gCube.GetCOY () - 1))) {
						MoveFruitsTo (_trappedFruit1, (gCube.GetCOX ()), (gCube.GetCOY () - 1));
						i = 10;
					}
					break;
				case 2:
					if (CheckFruitCanMoveTo ((gCube.GetCOX () + 1), gCube.GetCOY ())) {
						MoveFruitsTo (_trappedFruit1, (gCube.GetCOX () + 1), gCube.GetCOY ());
						i = 10;
					}
					break;
				case 3:
					if (CheckFruitCanMoveTo (gCube.GetCOX (), (gCube.GetCOY () + 1))) {
						MoveFruitsTo (_trappedFruit1, gCube.GetCOX (), (gCube.GetCOY () + 1));
						i = 10;
					}
					break;
				case 4:
					if (CheckFruitCanMoveTo ((gCube.GetCOX () - 1), gCube.GetCOY ())) {
						MoveFruitsTo (_trappedFruit1, (gCube.GetCOX () - 1), gCube.GetCOY ());
						i = 10;
					}
					break;
				}
				
				rNum++;
				if (rNum > 4)
					rNum = 1;				
			}
		}
		
		
		// The second trapped fruit is handled the same way, after the first one has already moved.
		if (_trappedFruit2 != null) {
			gCube = _trappedFruit2.GetComponent (typeof(GameCube)) as GameCube ;
			rNum = Random.Range (1, 5);
			
			for (int i = 0; i < 4; i++) {
				switch (rNum) {
				case 1:
					if (CheckFruitCanMoveTo ((gCube.GetCOX ()), (gCube.GetCOY () - 1))) {
						MoveFruitsTo (_trappedFruit2, (gCube.GetCOX ()), (gCube.GetCOY () - 1));
						i = 10;
					}
					break;
				case 2:
					if (CheckFruitCanMoveTo ((gCube.GetCOX () + 1), gCube.GetCOY ())) {
						MoveFruitsTo (_trappedFruit2, gCube.GetCOX () + 1, gCube.GetCOY ());
						i = 10;
					}
					break;
				case 3:
					if (CheckFruitCanMoveTo (gCube.GetCOX (), (gCube.GetCOY () + 1))) {
						MoveFruitsTo (_trappedFruit2, gCube.GetCOX (), (gCube.GetCOY () + 1));
						i = 10;
					}
					break;
				case 4:
					if (CheckFruitCanMoveTo ((gCube.GetCOX () - 1), gCube.GetCOY ())) {
						MoveFruitsTo (_trappedFruit2, gCube.GetCOX () - 1, gCube.GetCOY ());
						i = 10;
					}
					break;
				}
				
				rNum++;
				if (rNum > 4)
					rNum = 1;				
			}
		}
	}
	
	/// <summary>
	/// Changes to power cube And Boom
	/// </summary>
	/// <param name="xCo">x co.</param>
	/// <param name="yCo">y co.</param>
	private void ChangeToPowerCubeAndInvoke (int xCo, int yCo)
	{
		// Only the 9 rows starting at _currentWindowStartRow are accepted; with a start of 5, rows
		// 5 to 13 pass. Out-of-range or empty cells return silently.
		if (xCo < _currentWindowStartRow || (xCo >= _currentWindowStartRow + 9))
			return;			
		if (yCo < 0 || (yCo >= colum))
			return;			
		
		if (_cubeData [xCo, yCo] == null)
			return;
		
		GameCube c = _cubeData [xCo, yCo].GetComponent (typeof(GameCube)) as GameCube;
		// Cube types above 7 are left unchanged.
		if (c.GetCubeType () > 7)
			return;

		c.ChangeToPowerCube (1);
		c.PowerFruitsLiveOneStepFlag = true;
		c.DestroyMe (0, true);
	}
}
