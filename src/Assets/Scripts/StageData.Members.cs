using System;
using UnityEngine;

// StageData: the stage that StageManager loads, its layers and its targets.
// The layers of every stage are in StageData.Stages.cs; row 0 is the bottom row of the board.
public partial class StageData
{
	static StageData _instance = null;

	// main layer: the board rows, then 3 more rows (GetStageRow() = rows - 3);
	// row GetStageRow() + 1 holds the per-column "no diamond is born here" flag
	int[,] _data;
	int[,] _dataArrow;
	int[,] _dataBorder;
	int[,] _dataColor;
	int[,] _dataVolution;
	int[,] _dataSand;
	int[,] _dataMud;
	int[,] _dataPao;
	int[,] _dataChain;

	int _stageMode;
	int _stageMoves;
	int _cubeTypeCount;
	int _targetScore;
	int _fullScore;
	int[] _gatherType = new int[4];
	int[] _gatherTarget = new int[4];
	int[] _rescueCredit = new int[4];
	int[] _bossCubeType = new int[3];
	int _bossTarget;
	int _diamondTarget;
	int _eggTarget;
	int _pigTarget;
	int _colorSeq;
	bool _birthBall;

	// Loads the stage into StageManager's layer arrays and returns the wall count.
	public int GetStageData(int stage, ref int[,] data, ref int[,] arrow, ref int[,] border, ref int[,] color, ref int[,] volution,
		ref int[,] sand, ref int[,] mud, ref int[,] pao, ref int[,] chain, out int stageMode, out int moves, out int cubeTypeCount)
	{
		// The stage is clamped to 1..MapPanel.STAGE_NUM, so 0 loads stage 1 and a number that is
		// too high loads the last stage.
		if (stage > MapPanel.STAGE_NUM)
			stage = MapPanel.STAGE_NUM;
		if (stage < 1)
			stage = 1;
		LoadStage(StageLayout(stage));
		// Only stages before OTHER_MODES_FIRST_STAGE that are not boss stages get their gather
		// targets from SetGatherStage.
		if (stage < OTHER_MODES_FIRST_STAGE && _stageMode != StageManager.STAGE_MODE_BOSS)
		{
			SetGatherStage(stage);
		}

		// Each target array must be at least GetStageRow() by GetStageColum(), or CopyLayer
		// throws.
		CopyLayer(_data, data);
		CopyLayer(_dataArrow, arrow);
		CopyLayer(_dataBorder, border);
		CopyLayer(_dataColor, color);
		CopyLayer(_dataVolution, volution);
		CopyLayer(_dataSand, sand);
		CopyLayer(_dataMud, mud);
		CopyLayer(_dataPao, pao);
		CopyLayer(_dataChain, chain);

		stageMode = _stageMode;
		moves = _stageMoves;
		cubeTypeCount = _cubeTypeCount;
		Debug.Log("StageData  stage " + stage + " mode=" + stageMode + " moves=" + moves + " size=" + GetStageRow() + "x" + GetStageColum());
		return GetStageWallNum();
	}

	// StageManager changes its copy while the stage is played; the stage data stays as written
	void CopyLayer(int[,] src, int[,] dst)
	{
		// dst is cleared first, so cells outside the copied area, rows from GetStageRow() up among
		// them, are 0 and hold nothing from an earlier stage.
		Array.Clear(dst, 0, dst.Length);
		for (int i = 0; i < GetStageRow(); i++)
		{
			for (int j = 0; j < GetStageColum(); j++)
			{
				dst[i, j] = src[i, j];
			}
		}
	}

	// The counted targets are the pieces that the stage starts with: StageManager.GetGatherNum
	// takes the pieces left on the board from them.
	int CountCells(int[,] layer, params int[] ranges)
	{
		int num = 0;
		for (int i = 0; i < GetStageRow(); i++)
		{
			for (int j = 0; j < GetStageColum(); j++)
			{
				if (InRanges(layer[i, j], ranges))
				{
					num++;
				}
			}
		}
		return num;
	}

	// ranges: pairs of first and last code
	bool InRanges(int code, int[] ranges)
	{
		// ranges must have an even length, and both ends count: (24, 26, 623, 634) matches 24 to
		// 26 and 623 to 634.
		for (int k = 0; k < ranges.Length; k += 2)
		{
			if (code >= ranges[k] && code <= ranges[k + 1])
			{
				return true;
			}
		}
		return false;
	}

	// a cell counts once when the main layer and another layer both hold the piece
	int CountCellsWithLayer(int[,] layer, int first, int last, params int[] ranges)
	{
		int num = 0;
		for (int i = 0; i < GetStageRow(); i++)
		{
			for (int j = 0; j < GetStageColum(); j++)
			{
				// first and last are inclusive bounds on the other layer.
				if (InRanges(_data[i, j], ranges) || (layer[i, j] >= first && layer[i, j] <= last))
				{
					num++;
				}
			}
		}
		return num;
	}

	// The gather target as it is counted: a bird target is written as the egg it hatches from (32-34)
	// and gathered as a bird (35); GetGatherTypeEx gives the egg (StageManager.GetGatherBirtStartType).
	public int GetGatherType(int i)
	{
		int type = GetGatherTypeEx(i);
		if (type >= 32 && type <= 34)
			return 35;
		return type;
	}

	public int GetGatherTypeEx(int i)
	{
		// i is 1-based, from 1 to 4; any other value gives 0.
		if (i < 1 || i > 4)
			return 0;
		return _gatherType[i - 1];
	}

	public void GetStageTargetScore(out int targetScore, out int fullScore)
	{
		targetScore = _targetScore;
		fullScore = _fullScore;
	}

	public void GetStageGatherTarget(out int target1, out int target2, out int target3, out int target4)
	{
		target1 = _gatherTarget[0];
		target2 = _gatherTarget[1];
		target3 = _gatherTarget[2];
		target4 = _gatherTarget[3];
	}

	// the trapped fruits to free, and how many matches beside each one it takes
	public int GetRescueTarget(out int credit1, out int credit2, out int credit3, out int credit4)
	{
		credit1 = _rescueCredit[0];
		credit2 = _rescueCredit[1];
		credit3 = _rescueCredit[2];
		credit4 = _rescueCredit[3];
		// Besides the credits, returns the count of main layer cells with code 22 or 23.
		return CountCells(_data, 22, 23);
	}

	public int GetEnemyTarget()
	{
		return CountCells(_data, 24, 26, 623, 634);
	}

	public int GetBossTarget()
	{
		return _bossTarget;
	}

	public int GetBossCubeType(int i)
	{
		// i is 1-based, from 1 to 3; any other value gives 0.
		if (i < 1 || i > 3)
			return 0;
		return _bossCubeType[i - 1];
	}

	public int GetDiamondTarget()
	{
		return _diamondTarget;
	}

	public int GetMushroomTarget()
	{
		return CountCells(_data, 8, 12, 39, 58);
	}

	public int GetEggTarget()
	{
		return _eggTarget;
	}

	public int GetFlowerTarget()
	{
		return CountCells(_data, 36, 38);
	}

	public int GetPigTarget()
	{
		return _pigTarget;
	}

	public int GetColorSeq()
	{
		return _colorSeq;
	}

	public int GetMuskTarget()
	{
		return CountCells(_data, 602, 605, 607, 622);
	}

	// chain, chain on mud, bug, bomb and cube 6 in chains, or a chain of the chain layer
	public int GetChainedTarget()
	{
		// The first pair (3, 7) bounds the chain layer; the rest are main layer ranges: 3 to 7, 66
		// to 85, 212 to 600 and 659.
		return CountCellsWithLayer(_dataChain, 3, 7, 3, 7, 66, 85, 212, 600, 659, 659);
	}

	public int GetTargetSand()
	{
		return CountCells(_dataSand, 664, 665);
	}

	public int GetCloudWallTarget()
	{
		return CountCells(_data, 96, 110);
	}

	// every cell with mud: the mud codes of the main layer, or the mud layer
	public int GetStageTargetMud()
	{
		// Mud layer codes 18 to 21, or main layer codes in the seven ranges after them.
		return CountCellsWithLayer(_dataMud, 18, 21, 14, 21, 28, 31, 39, 58, 66, 85, 99, 110, 607, 658);
	}

	public bool HaveWasher()
	{
		return CountCells(_data, 714, 714) > 0;
	}

	public bool HaveSoap()
	{
		return CountCells(_data, 715, 715) > 0;
	}

	// balls (745) are born among the new fruits
	public bool IsBirthBall()
	{
		return _birthBall;
	}
}
