using System.Collections;
using UnityEngine;

// The turn of play: the end of a swap, the fall into emptied cells, the births at the top, and leaving a stage.
public partial class GameEngine : MonoBehaviour
{
	// A cube has come to rest on its cell (GameCube.Update; a freed diamond from NotifyCubeNChained).
	public void CubeAtPosition(int xCo, int yCo, int t, GameObject cube)
	{
		if (xCo < 0 || xCo >= row || yCo < 0 || yCo >= colum)
		{
			return;
		}
		_data[xCo, yCo] = t;
		_cubeData[xCo, yCo] = cube;

		// a diamond that can fall no lower is gathered
		if (t == 64 && (xCo == 0 || StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo)))
		{
			(cube.GetComponent(typeof(GameCube)) as GameCube).PendingDiamondGather();
		}

		if (_switching)
		{
			if ((xCo == _switchingCube1X && yCo == _switchingCube1Y) || (xCo == _switchingCube2X && yCo == _switchingCube2Y))
			{
				_switchingCount++;
				if (_switchingCount >= 2)
				{
					SwitchFinished();
				}
			}
			return;
		}

		// the board has come to rest: a cell that is still empty gets its fall or slide now
		if (gameInitFinished && !HaveMovingCubes())
		{
			CheckEmptyCubeAll();
		}
	}

	// Both swapped cubes have arrived: a match (or a super bomb, or two power cubes) costs a move and starts the cascade; anything else swaps back.
	private void SwitchFinished()
	{
		if (_switchingPass)
		{
			_switching = false;
			return;
		}
		GameCube cube1 = _cubeData[_switchingCube1X, _switchingCube1Y].GetComponent(typeof(GameCube)) as GameCube;
		GameCube cube2 = _cubeData[_switchingCube2X, _switchingCube2Y].GetComponent(typeof(GameCube)) as GameCube;
		bool powerSwitch = cube1.IsPowerSuperBomb() || cube2.IsPowerSuperBomb() || _powerCubesCombine;

		bool matched = CheckDisappearAll();
		if (powerSwitch)
		{
			// two super bombs clear the whole board
			if (_powerCubesCombine && _powerCubeScript1 != null)
			{
				_powerCubeScript1.ChangeToPowerCube((int)SpecialCubeType.DESTROY_ALL);
			}
			if (cube1.IsPowerCube())
			{
				cube1.DestroyMe(0, true);
			}
			if (cube2.IsPowerCube())
			{
				cube2.DestroyMe(0, true);
			}
			_superBombTargetCube = null;
		}
		if (!matched && !powerSwitch)
		{
			ReSwitch();
			return;
		}
		_switching = false;
		_userPlayedThisRound = true;
		StageManager.GetInstance().StageMoves--;
		ComboManager.GetInstance().Match();
		GameTopBannerView.GetInstance().UpdateMoves();

		// Update runs the obstacles' turn (CheckFruitsMoving) or the loss once the board is still
		_checkFruitsMovingFlag = true;
		_pendingCheckFruitsMoveFlag = true;
		_pendingCheckFruitsFrameIndex = 0;
	}

	// Cell (xCo, yCo) has been emptied: the cubes above it fall into the empty cells, following a portal where there is one.
	// The empty cells left at the top get new cubes, or, under a wall or a fixed cube, a cube sliding in from beside it.
	public void FallOneLevel(int xCo, int yCo)
	{
		Queue empty = new Queue();
		int x = xCo, y = yCo, last = 0, nx, ny;
		for (int n = 0; n < row * colum && x >= 0 && x < row && y >= 0 && y < colum; n++)
		{
			if (StageManager.GetInstance().BackgroundBlockWall(x, y) || IsCubeFixed(x, y))
			{
				break;
			}
			GameCube cube = cubesScriptReflection[x, y];
			if (cube == null || empty.Count > 0)
			{
				last = x * 100 + y;
				empty.Enqueue(last);
			}
			if (cube != null && empty.Count > 1)
			{
				int target = (int)empty.Dequeue();
				if (target % 100 == y)
				{
					cube.FallNLevel(x - target / 100);
				}
				else
				{
					cube.SetGameCoordinate(target / 100, target % 100);
					if (!cube.IsDestroying())
					{
						cube.StartFall();
					}
				}
			}
			if (!StageManager.GetInstance().BackgroundFrameVolumOut(x, y, out nx, out ny))
			{
				nx = x + 1;
				ny = y;
			}
			x = nx;
			y = ny;
		}
		if (empty.Count == 0)
		{
			return;
		}
		if (x >= row)
		{
			for (int births = empty.Count; births > 0; births--)
			{
				birthOneCube(y);
			}
			return;
		}
		int lx = last / 100, ly = last % 100;
		for (int side = -1; side <= 1; side += 2)
		{
			if (lx + 1 >= row || ly + side < 0 || ly + side >= colum)
			{
				continue;
			}
			GameCube slide = cubesScriptReflection[lx + 1, ly + side];
			if (slide == null || slide.IsDestroying() || !(side < 0 ? CanSlideFromLeft(lx, ly) : CanSlideFromRight(lx, ly)))
			{
				continue;
			}
			slide.SetGameCoordinate(lx, ly);
			slide.StartFall();
			FallOneLevel(lx + 1, ly + side);
			if (empty.Count > 1)
			{
				FallOneLevel(xCo, yCo);
			}
			return;
		}
	}

	// Ends the destroying phase that Update holds the board in (destroyingCubesFlag).
	private IEnumerator DestroyingCubesStopCo()
	{
		yield return new WaitForSeconds(0.1f);
		destroyingCubesFlag = false;
		destroyingCubesFrameIndex = 0;
		destroyingCubesLastIndex = 0;
	}

	// Leaves the stage (the fail window's Home and Replay, or too many reshuffles): the board and its effects go,
	// and the state that GameStart does not set itself is reset.
	public void GameDestroy()
	{
		foreach (GameObject cube in allCubes)
		{
			Destroy(cube);
		}
		allCubes.Clear();
		DestroyGameBackground();
		HideGameBackgroundParticle();
		ToState(0);
		_gamePlaying = false;
		_switching = false;
		_pendingCheckIfCanSwitch = false;
		_pendingCheckEmpty = false;
		_pendingCheckFruitsMoveFlag = false;
		_pendingGameLose = false;
		_pendingGameVictory = false;
		_splashTime = false;
		_gameReinitFlaging = false;
		_gameNewReinitFlaging = false;
		reinitTryTimes = 0;
		destroyingCubesFlag = false;
		_viewWindowSlipping = false;
		_trappedFruit1 = null;
		_trappedFruit2 = null;
		// The bullets still flying to the top banner belong to the stage left (landing, they would win it again);
		// they go with their counts, and so do the counts of the power pieces that DestroyGameBackground took.
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.GetComponent(typeof(GatherBullet)) != null || child.GetComponent(typeof(GatherCandyBulletScript)) != null
				|| child.GetComponent(typeof(GatherGeneralSpriteBulletScript)) != null)
			{
				Destroy(child.gameObject);
			}
		}
		flyingGatherBulletNum = 0;
		flyingGatherBulletSpriteNum = 0;
		_powerFlyNum = 0;
		_powerGenNum = 0;
	}
}
