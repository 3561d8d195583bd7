/*
 * Spawns one-shot effect prefabs and sounds for cube events, and keeps the grid's cube bookkeeping
 * in step with cubes as they are born, move, change type and are destroyed. Every effect method
 * clones a prefab, parents it to _gamePanel, resets its local scale to 1 and places it at the
 * given world position with z lowered by 0.1. Two parallel maps, cubesTypeReflection and
 * cubesScriptReflection, are written by the Notify methods and read by the spawn, slide and lookup
 * helpers, while _cubeData is a separate grid used by NotifyFalling and the GameCube getters. The
 * slide checks and DoNotHaveCubesAbove call each other to decide whether a cell can still be fed
 * from above.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// cubeType 0 to 6 each pick their own prefab; any other value spawns nothing. No sound is
	/// played here.
	/// </summary>
	public void PlayFoamDestroyEffect(Vector3 worldPos, int cubeType)
	{
		switch (cubeType)
		{
			case 0: 
				{
					GameObject foamEffect= Object.Instantiate(destroyFoamEffectNormalPrefab) as GameObject;
				foamEffect.transform.parent = _gamePanel.transform; //Hierarchy
				foamEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				foamEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
				}
                 break;   
			case 1:
				{
					GameObject foamEffect= Object.Instantiate(destroyFoamEffect1Prefab) as GameObject;
					foamEffect.transform.parent = _gamePanel.transform;
					foamEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					foamEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
				}
                break;
			case 2:
				{
					GameObject foamEffect= Object.Instantiate(destroyFoamEffect2Prefab) as GameObject;
					foamEffect.transform.parent = _gamePanel.transform;
					foamEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					foamEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
				}
                break;
			case 3:
				{
					GameObject foamEffect= Object.Instantiate(destroyFoamEffect3Prefab) as GameObject;
					foamEffect.transform.parent = _gamePanel.transform;
					foamEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					foamEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
				}
                break;
			case 4:
				{
					GameObject foamEffect= Object.Instantiate(destroyFoamEffect4Prefab) as GameObject;
					foamEffect.transform.parent = _gamePanel.transform;
					foamEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					foamEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
				}
                break;
			case 5:
				{
					GameObject foamEffect= Object.Instantiate(destroyFoamEffect5Prefab) as GameObject;
					foamEffect.transform.parent = _gamePanel.transform;
					foamEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					foamEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
				}
                break;
			case 6:
				{
					GameObject foamEffect= Object.Instantiate(destroyFoamEffect6Prefab) as GameObject;
					foamEffect.transform.parent = _gamePanel.transform;
					foamEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					foamEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
				}
                break;  
        default:
            break;
        }
	}

	//直接变成固态
	public void PlayFoamFixDestroyEffect(Vector3 worldPos)
	{
		GameObject foamEffect= Object.Instantiate(destroyFoamFixPrefab) as GameObject;
		foamEffect.transform.parent = _gamePanel.transform; //Hierarchy
		foamEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		foamEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
	}

	public void PlayMushroomDowngradeEffect1(Vector3 worldPos)
	{
		GameObject mushroomEffect= Object.Instantiate(mushroomDowngradePrefab) as GameObject;
		mushroomEffect.transform.parent = _gamePanel.transform; //Hierarchy
		mushroomEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		mushroomEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
	}



	public void PlayMushroomDowngradeEffect(Vector3 worldPos)
	{
		GameObject mushroomEffect= Object.Instantiate(mushroomDowngradePrefab) as GameObject;
		mushroomEffect.transform.parent = _gamePanel.transform; //Hierarchy
		mushroomEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		mushroomEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);

		// Shifts the effect half a tile along +x and +y in the panel's local space after the world
		// placement, e.g. tileWidth 80 and tileHeight 60 add 40 and 30.
		mushroomEffect.transform.localPosition= new Vector3
			(
				mushroomEffect.transform.localPosition.x+tileWidth/2,	
				mushroomEffect.transform.localPosition.y+tileHeight/2,
				mushroomEffect.transform.localPosition.z
			);		

		MusicManager.GetInstance().PlaySE (49, 100, 4);
	}

	public void PlayBowlingBallDropEffect(Vector3 worldPos)
	{
		GameObject bowlingBallEffect = Object.Instantiate(bowlingBallDropPrefab) as GameObject;
		bowlingBallEffect.transform.parent = _gamePanel.transform; //Hierarchy
		bowlingBallEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		bowlingBallEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);

		MusicManager.GetInstance().PlaySE (45, 100, 4);
	}

	public void PlayBowlingBreakEffect(Vector3 worldPos)
	{
		GameObject bowlingBrokenEffect = Object.Instantiate(bowlingBreakPrefab) as GameObject;
		bowlingBrokenEffect.transform.parent = _gamePanel.transform; //Hierarchy
		bowlingBrokenEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		bowlingBrokenEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);

		MusicManager.GetInstance().PlaySE (45, 100, 4);
	}

	public void PlayPanDropEffect(Vector3 worldPos, int lv)
	{
		// Levels map in reverse order: lv 1 uses prefab_6 and lv 5 uses prefab_2. Level 6 and any
		// other value, such as 0 or 7, fall to prefab_1, so the sound below always plays.
		switch(lv)
		{
			case 1:{
				GameObject panDropEffect = Object.Instantiate (panDropEffectPrefab_6) as GameObject;
				panDropEffect.transform.parent = _gamePanel.transform;
				panDropEffect.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				panDropEffect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - 0.1f);
				break;}
			case 2:{
				GameObject panDropEffect = Object.Instantiate (panDropEffectPrefab_5) as GameObject;
				panDropEffect.transform.parent = _gamePanel.transform;
				panDropEffect.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				panDropEffect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - 0.1f);
				break;}
			case 3:{
				GameObject panDropEffect = Object.Instantiate (panDropEffectPrefab_4) as GameObject;
				panDropEffect.transform.parent = _gamePanel.transform;
				panDropEffect.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				panDropEffect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - 0.1f);
				break;}
			case 4:{
				GameObject panDropEffect = Object.Instantiate (panDropEffectPrefab_3) as GameObject;
				panDropEffect.transform.parent = _gamePanel.transform;
				panDropEffect.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				panDropEffect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - 0.1f);
				break;}
			case 5:{
				GameObject panDropEffect = Object.Instantiate (panDropEffectPrefab_2) as GameObject;
				panDropEffect.transform.parent = _gamePanel.transform;
				panDropEffect.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				panDropEffect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - 0.1f);
				break;}
			case 6:
			default:{
				GameObject panDropEffect = Object.Instantiate (panDropEffectPrefab_1) as GameObject;
				panDropEffect.transform.parent = _gamePanel.transform;
				panDropEffect.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				panDropEffect.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - 0.1f);
                    break;}
       }

		MusicManager.GetInstance().PlaySE (45, 100, 4);
	}

	public void PlayPanBreakEffect(Vector3 worldPos)
	{
		GameObject panDropEffect = Object.Instantiate (panBreakEffectPrefab) as GameObject;
		panDropEffect.transform.parent = _gamePanel.transform; //Hierarchy
		panDropEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		panDropEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);

		MusicManager.GetInstance().PlaySE (45, 100, 4);
	}

	public void PlayBearDropEffect(Vector3 worldPos)
	{
		GameObject bearDropEffect = Object.Instantiate(bearDropEffectPrefab) as GameObject;
		bearDropEffect.transform.parent = _gamePanel.transform;
		bearDropEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		bearDropEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
	
		MusicManager.GetInstance().PlaySE (52, 100, 4);
	}

	public void PlayEggyDowngradeEffect(Vector3 worldPos)
	{
		GameObject eggySpotDowngradeEffect= Object.Instantiate(eggyDowngradePrefab) as GameObject;
		eggySpotDowngradeEffect.transform.parent = _gamePanel.transform; //Hierarchy
		eggySpotDowngradeEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		eggySpotDowngradeEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);

		MusicManager.GetInstance().PlaySE (45, 100, 4);
	}

	public void PlayEnemyDowngradeEffect(Vector3 worldPos)
	{
		GameObject enemyEffect= Object.Instantiate(enemyDowngradePrefab) as GameObject;
		enemyEffect.transform.parent = _gamePanel.transform; //Hierarchy
		enemyEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		enemyEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);

		MusicManager.GetInstance().PlaySE (45, 100, 4);
	}

	public void PlayPiggyDowngradeEffect(Vector3 worldPos, int magicIndex)
	{
		GameObject effect;

		// Only 1 and 2 have prefabs; any other index returns before parenting and before the
		// sound, so nothing is shown or heard.
		if(magicIndex==1)
		{
		    effect= Object.Instantiate(piggyDowngradePrefab1) as GameObject;
		}
		else if(magicIndex==2)
		{
			effect= Object.Instantiate(piggyDowngradePrefab2) as GameObject;
		}
		else
		{
			return;
		}

		effect.transform.parent = _gamePanel.transform; //Hierarchy
		effect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		effect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);

		MusicManager.GetInstance().PlaySE (45, 100, 4);
	}

	private void CheckDestroyTypeWall(int xCo,int yCo,int cubeType) 
	{
		// The lower row bound is _currentWindowStartRow rather than 0, so cells below the current
		// window are ignored; in-range cells are passed to every handler below in this fixed
		// order.
		if(xCo<_currentWindowStartRow||xCo>=row)
		{
			return;
		}
		if(yCo<0||yCo>=colum)
		{
			return;
		}
		DestroyEnemyWithTarget (xCo,yCo);
		DestroyBallWithTarget (xCo,yCo);
		DestroyBugWithTarget (xCo,yCo);
		GrowFlowerWithTarget (xCo,yCo);
		GrowUFOWithTarget (xCo,yCo);
		GrowWasherWithTarget (xCo,yCo);
		GrowEggyWithTarget (xCo,yCo);
		GrowBallSpotWithTarget (xCo,yCo);
		GrowEggyPotWithTarget (xCo,yCo);
		GrowBowlingWithTarget (xCo,yCo);
		GrowBearWithTarget (xCo,yCo);
		GrowPanWithTarget (xCo,yCo, cubeType);
		GrowPumpkinWithTarget (xCo,yCo);
		IncreaseFruitsOutputWithTarget (xCo, yCo);
		GrowHoneyPotWithTarget (xCo, yCo);
		DestroyMushroomWithTarget (xCo,yCo);	
		DestroyFoamWithTarget (xCo,yCo, cubeType);	
		DestroyFoamFixWithTarget (xCo,yCo, cubeType);
		DestroySoapWithTarget (xCo,yCo);
		DestroyCandyBoxWithTarget (xCo,yCo, cubeType);	
		DestroyCandyPotWithTarget (xCo,yCo, cubeType);	
		GrowHatWithTarget (xCo,yCo, cubeType);
		GrowWindmillWithTarget (xCo,yCo, cubeType);
		DestroyCloudKeyWithTarget(xCo, yCo);
		DestroyCloudCube6WithTarget (xCo,yCo);	
		DestroyCloudWallWithTarget (xCo,yCo);	
		DestroyMuskWithTarget (xCo,yCo);	
	}

	private void UpdateCubeObject(int xCo, int yCo)
	{
	}

	/// <summary>
	/// Out-of-range coordinates are ignored.
	/// </summary>
	public void NotifyFalling(int xCo,int yCo,GameObject cube)
	{
		if(xCo<0||xCo>=row)
			return;
		if(yCo<0||yCo>=colum)
			return;
		// Clears the slot only if it still holds this exact cube, so a cube that has already taken
		// the slot is not erased by a late notice from the one that left.
		if(cube.Equals(_cubeData[xCo,yCo]))
			_cubeData[xCo,yCo]=null;
	}
	
	/// <summary>
	/// No bounds check: callers must pass coordinates inside _data.
	/// </summary>
	public void NotifyDestroying(int xCo,int yCo,GameObject cube)
	{
		_data[xCo,yCo]=-1;
	}
	
	void birthOneCube(int colum)
	{
		birthOneCubeDo(colum);
	}
	
	/// <summary>
	/// The parameter colum is a column index and hides the column-count field of the same name
	/// inside this method; xCo is a row index.
	/// </summary>
	void birthOneCubeDo(int colum)
	{
		int xCo = row;
		// Walks down from the top while the cell below is open, unfixed and empty in
		// cubesScriptReflection. Example with row 9: cells 8 and 7 empty and cell 6 occupied gives
		// 9, 8, 7, so the cube is born at row 7.
		while(xCo > 0 && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, colum) && !IsCubeFixed(xCo - 1, colum) && cubesScriptReflection[xCo - 1, colum] == null)
			xCo--;
		// xCo still equal to row means the top cell is blocked or filled, so nothing spawns.
		if(xCo >= row)
			return;
		int birthType = GenerateRandomType(xCo, colum);
		GameObject cube = Object.Instantiate(cubePrefab) as GameObject;
		cube.transform.parent = _gamePanel.transform;
		cube.transform.localScale = new Vector3(1f, 1f, 1f);
		SetBirthPlace(cube, xCo, colum);
		// Keeps the new cube at least one tile above the cube in the cell below, raising it when
		// SetBirthPlace put it lower.
		float aboveY = GetCubePosYWithTarget(xCo - 1, colum) + tileHeight;
		if(aboveY > cube.transform.localPosition.y)
			cube.transform.localPosition = new Vector3(cube.transform.localPosition.x, aboveY, cube.transform.localPosition.z);
		GameCube gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
		gameCube.SetGameCoordinate(xCo, colum);
		gameCube.StartMove(1f);
		gameCube.SetCubeType(birthType, false);
		// Registers the cube in both reflection maps at its target cell before it arrives, so the
		// next spawn in this column sees the cell as taken.
		NotifyCubeBirth(cube, birthType, xCo, colum);
		allCubes.Add(cube);
		// These four types are given a bomb counter taken from the matching stage base value.
		if(birthType == 111)
			gameCube.SetBombCounter(_stageBomb1CounterBase);
		if(birthType == 136)
			gameCube.SetBombCounter(_stageBomb2CounterBase);
		if(birthType == 161)
			gameCube.SetBombCounter(_stageBomb3CounterBase);
		if(birthType == 186)
			gameCube.SetBombCounter(_stageBomb5CounterBase);
	}
	
	void AddFalling(GameObject obj)
	{
		fallingCubes.Add(obj);
	}
	
	void RemoveFalling(GameObject obj)
	{
		// An object not in fallingCubes is left alone.
		if(fallingCubes.Contains(obj))
		{
			fallingCubes.Remove(obj);
		}
	}
	
	/// <summary>
	/// True when the diagonal cell (xCo+1, yCo+1) is open and still has a supply of cubes above it.
	/// The bounds leave room for that +1 on both axes, e.g. (2,3) inspects (3,4).
	/// </summary>
	private bool CanSlideFromRight(int xCo,int yCo)
	{	
		if(xCo<0||xCo>=row-1)
			return false;
		if(yCo<0||yCo>=colum-1)
			return false;
		//带右斜线方块,不能移动
		if(StageManager.GetInstance().BackgroundBlockWall(xCo,yCo)||IsCubeFixed(xCo,yCo))
			return false;
		if(StageManager.GetInstance().BackgroundBlockWall(xCo+1,yCo+1)||IsCubeFixed(xCo+1,yCo+1))
			return false;
		if(DoNotHaveCubesAbove(xCo+1,yCo+1))
			return false;
		return true;
	}
	
	/// <summary>
	/// Mirror of CanSlideFromRight using (xCo+1, yCo-1), which is why yCo must be at least 1.
	/// </summary>
	private bool CanSlideFromLeft(int xCo,int yCo)
	{
		if(xCo<0||xCo>=row-1)
			return false;
		if(yCo<1||yCo>=colum)
			return false;
		//带右斜线方块,不能移动
		if(StageManager.GetInstance().BackgroundBlockWall(xCo,yCo)||IsCubeFixed(xCo,yCo))
			return false;
		if(StageManager.GetInstance().BackgroundBlockWall(xCo+1,yCo-1)||IsCubeFixed(xCo+1,yCo-1))
			return false;
		if(DoNotHaveCubesAbove(xCo+1,yCo-1))
			return false;
		return true;
	}
	
	/// <summary>
	/// True only when no cube can still reach this cell by falling straight down or sliding in
	/// diagonally. Out-of-range, wall, fixed and occupied cells all return false. The recursion
	/// with the slide checks ends because each nested call looks at a higher row, so depth is
	/// bounded by row.
	/// </summary>
	private bool DoNotHaveCubesAbove(int xCo,int yCo)
	{
		bool debugThis=false;
		if(debugThis)
				Debug.Log("DoNotHaveCubesAbove   enter ["+xCo+","+yCo+"]");
		if(xCo<0||xCo>=row)
			return false;
		if(yCo<0||yCo>=colum)
			return false;
		int targetFrameX,targetFrameY;
		//有可以滑落的方块阻挡，则不能移动
		if( (StageManager.GetInstance().BackgroundFrameVolumOut(xCo+1,yCo,out targetFrameX,out targetFrameY)==true)
			&&IsFallableCube(targetFrameX,targetFrameY)==true)
			return false;

		//带右斜线方块,不能移动
		if(StageManager.GetInstance().BackgroundBlockWall(xCo,yCo)||IsCubeFixed(xCo,yCo))
		{
			if(debugThis)
				Debug.Log("DoNotHaveCubesAbove  FALSE  wall block");
			return false;
		}
		if(HaveCubeWithTargetExChained(xCo,yCo))
		{
			if(debugThis)
				Debug.Log("DoNotHaveCubesAbove  FALSE  HaveCubeWithTarget");
			return false;
		}
		// Scans upward one row at a time. The first cube found, or a fallable cube reached through
		// a frame, means supply exists; a wall or fixed cell ends the scan with true; a cell that
		// can be fed diagonally means false. Reaching the top with none of these also returns
		// true.
		for(int j=xCo+1;j<row;j++)
		{
			if(HaveCubeWithTargetExChained(j,yCo))
			{
				if(debugThis)
					Debug.Log("DoNotHaveCubesAbove  HaveCubeWithTarget ["+j+","+yCo+"]");
				return false;
			}
			//有可以滑落的方块阻挡，则不能移动
			if( (StageManager.GetInstance().BackgroundFrameVolumOut(j+1,yCo,out targetFrameX,out targetFrameY)==true)
				&&IsFallableCube(targetFrameX,targetFrameY)==true)
				return false;

			//带右斜线方块,可以移动
			if(StageManager.GetInstance().BackgroundBlockWall(j,yCo)||IsCubeFixed(j,yCo))
			{
				return true;
			}
			//有能成功滑落下游的能力，则无法向上移动
			if(CanSlideFromLeft(j,yCo)||CanSlideFromRight(j,yCo))
			{
				if(debugThis)
					Debug.Log("DoNotHaveCubesAbove  FALSE  CanSlideFromLeft or right");
				return false;
			}
		}
		return true;
	}

	public void NotifyDestroyCubes(int xCo,int yCo,GameObject cube)
	{
		bool debugThis=false;
		if( xCo==0 && yCo==1)
		{
			debugThis=false;
		}	
		if( xCo==0 && yCo==6)
		{
			debugThis=false;
		}
		if(debugThis)
			Debug.Log("NotifyDestroyCubes  ["+xCo+","+yCo+"]   enter  cubesTypeReflection[xCo,yCo]="+cubesTypeReflection[xCo,yCo]);
		// Clears both maps only when the slot still holds this cube. A destroy notice for a cube
		// that has already been replaced leaves the newcomer in place. No bounds check is made.
		if(cubesTypeReflection[xCo,yCo]>0
		   &&cube.Equals(cubesScriptReflection[xCo,yCo].gameObject))
		{
			if(debugThis)
				Debug.Log("NotifyDestroyCubes  ["+xCo+","+yCo+"] set to null");
			cubesTypeReflection[xCo,yCo]=0;
			cubesScriptReflection[xCo,yCo]=null;
		}
		if(debugThis)
			Debug.Log("NotifyDestroyCubes  ["+xCo+","+yCo+"]   leave  cubesTypeReflection[xCo,yCo]="+cubesTypeReflection[xCo,yCo]);
	}

	/// <summary>
	/// Overwrites both maps at the cell without checking what was there.
	/// </summary>
	public void NotifyCubeBirth(GameObject cube,int cubeType,int xCo,int yCo)
	{
		cubesTypeReflection[xCo,yCo]=cubeType;
		cubesScriptReflection[xCo,yCo]=cube.GetComponent(typeof(GameCube)) as GameCube;	
	}

	//cube's position changed
	public void NotifyMoveCubes(int lastX,int lastY,GameObject cube,int cubeType,int xCo,int yCo)
	{
		bool debugThis=false;
		if( xCo==0 && yCo==1)
		{
			debugThis=false;
		}
		if( xCo==0 && yCo==6)
		{
			debugThis=false;
		}
		// A negative lastX or lastY means there is no previous slot. The old slot is cleared
		// before the new one is written, so when old and new coordinates match, the cube ends up
		// registered rather than wiped.
		if(lastX>=0&&lastY>=0
		   &&cubesTypeReflection[lastX,lastY]>0
		   &&cube.Equals(cubesScriptReflection[lastX,lastY].gameObject))
		{
			if(debugThis)
				Debug.Log("NotifyMoveCubes  ["+lastX+","+lastY+"] set to null");
			cubesTypeReflection[lastX,lastY]=0;
			cubesScriptReflection[lastX,lastY]=null;
		}
		if(debugThis)
			Debug.Log("NotifyMoveCubes  ["+xCo+","+yCo+"] set to cube");
		cubesTypeReflection[xCo,yCo]=cubeType;
		cubesScriptReflection[xCo,yCo]=cube.GetComponent(typeof(GameCube)) as GameCube;	
		if(debugThis)
			Debug.Log("NotifyMoveCubes  leave  ["+xCo+","+yCo+"]  cubesTypeReflection[xCo,yCo]="+cubesTypeReflection[xCo,yCo]);
	}
	
	//cube type changed 
	public void NotifyCubeTypeChange(int xCo,int yCo,GameObject cube,int cubeType)
	{
		bool debugThis=false;
		if( xCo==0 && yCo==1)
		{
			debugThis=false;
		}
		if( xCo==0 && yCo==6)
		{
			debugThis=false;
		}
		if(debugThis)
			Debug.Log("NotifyCubeTypeChange  ["+xCo+","+yCo+"] set to cube");
		cubesTypeReflection[xCo,yCo]=cubeType;	
	}
	
	/// <summary>
	/// Reads _cubeData, not the reflection maps, and returns null for out-of-range or empty cells.
	/// </summary>
	public GameCube GetCubeScriptWithTarget(int xCo,int yCo)
	{
		if(xCo<0||xCo>=row)
		{
			return null;
		}
		if(yCo<0||yCo>=colum)
		{
			return null;
		}
		if(_cubeData[xCo,yCo]==null)
			return null;
		return _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
	}

	/// <summary>
	/// Does the same lookup as GetCubeScriptWithTarget and makes no change to the cube.
	/// </summary>
	public GameCube ResetRotateCubeScriptWithTarget(int xCo,int yCo)
	{
		if(xCo<0||xCo>=row)
		{
			return null;
		}
		if(yCo<0||yCo>=colum)
		{
			return null;
		}
		if(_cubeData[xCo,yCo]==null)
			return null;
		GameCube gameCube= _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		return gameCube;
	}

	/// <summary>
	/// True only for an in-range occupied cell whose cube is not moving, not being destroyed and
	/// not fixed.
	/// </summary>
	bool CubeValid(int xCo,int yCo)
	{
		if(xCo<0||xCo>=row)
		{
			return false;
		}
		if(yCo<0||yCo>=colum)
		{
			return false;
		}
		if(_cubeData[xCo,yCo]==null)
			return false;
		GameCube gameCube= _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		if(gameCube.IsMoving()||gameCube.IsDestroying())
			return false;
		if(gameCube.IsFixedCube())
			return false;
		return true;
	}

	private bool IsDiamondCube(int xCo,int yCo)
	{
		// Uses the same window-based lower row bound as CheckDestroyTypeWall.
		if(xCo<_currentWindowStartRow||xCo>=row)
			return false;
		if(yCo<0||yCo>=colum)
			return false;
		if(cubesTypeReflection[xCo,yCo]<=0)
			return false;
		GameCube gameCube=cubesScriptReflection[xCo,yCo];
		// Rejects a map entry whose cube reports other coordinates, so a stale reflection slot is
		// never taken for a diamond.
		if(gameCube.GetCOX()!=xCo
		   ||gameCube.GetCOY()!=yCo)
		{
			return false;
		}
		//正在移动的方块忽略
		if(gameCube.IsMoving())
			return false;
		// Only type 64 counts here.
		if(gameCube.GetCubeType()==64)
		{
			return true;
		}
		return false;
	}
}
