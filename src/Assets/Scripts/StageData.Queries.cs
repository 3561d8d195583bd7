public partial class StageData
{
	/// <summary>
	/// Counts cells holding any code from 721 to 744 inclusive. Rows stop at GetStageRow(), so the
	/// three extra rows are skipped, and the column bound comes from the engine, not from this
	/// array.
	/// </summary>
	public int GetCandyPotNum()
	{
		int num = 0;
		for (int i = 0; i < GetStageRow(); i++)
		{
			for (int j = 0; j < GameEngine.GetInstance().colum; j++)
			{
				if (_data[i, j] >= 721 && _data[i, j] <= 744)
				{
					num++;
				}
			}
		}
		return num;
	}

	public bool HaveEggyPot()
	{
		// Stops at the first cell equal to 764, so at most one match is ever needed.
		for (int i = 0; i < GetStageRow(); i++)
		{
			for (int j = 0; j < GameEngine.GetInstance().colum; j++)
			{
				if (_data[i, j] == 764)
				{
					return true;
				}
			}
		}
		return false;
	}

	public int GetStageTargetPao()
	{
		int num = 0;
		// The row count comes from _data even though the cells are read from _dataPao, so both
		// grids need at least that many rows.
		for (int i = 0; i < GetStageRow(); i++)
		{
			for (int j = 0; j < GameEngine.GetInstance().colum; j++)
			{
				if (_dataPao[i, j] == 18 || _dataPao[i, j] == 19 || _dataPao[i, j] == 20 || _dataPao[i, j] == 21)
				{
					num++;
				}
			}
		}
		return num;
	}

	public int GetStageTargetFoam()
	{
		int num = 0;
		for (int i = 0; i < GetStageRow(); i++)
		{
			for (int j = 0; j < GameEngine.GetInstance().colum; j++)
			{
				// Accepts the 36 codes from 666 to 701 plus the six codes from 780 to 785.
				// GetStageFoamColorNum counts only the first block.
				if (_data[i, j] == 666 || _data[i, j] == 667 || _data[i, j] == 668 || _data[i, j] == 669 || _data[i, j] == 670 || _data[i, j] == 671 || _data[i, j] == 672 || _data[i, j] == 673 || _data[i, j] == 674 || _data[i, j] == 675 || _data[i, j] == 676 || _data[i, j] == 677 || _data[i, j] == 678 || _data[i, j] == 679 || _data[i, j] == 680 || _data[i, j] == 681 || _data[i, j] == 682 || _data[i, j] == 683 || _data[i, j] == 684 || _data[i, j] == 685 || _data[i, j] == 686 || _data[i, j] == 687 || _data[i, j] == 688 || _data[i, j] == 689 || _data[i, j] == 690 || _data[i, j] == 691 || _data[i, j] == 692 || _data[i, j] == 693 || _data[i, j] == 694 || _data[i, j] == 695 || _data[i, j] == 696 || _data[i, j] == 697 || _data[i, j] == 698 || _data[i, j] == 699 || _data[i, j] == 700 || _data[i, j] == 701 || _data[i, j] == 780 || _data[i, j] == 781 || _data[i, j] == 782 || _data[i, j] == 783 || _data[i, j] == 784 || _data[i, j] == 785)
				{
					num++;
				}
			}
		}
		return num;
	}

	public int GetStageTargetFoamFix()
	{
		int num = 0;
		for (int i = 0; i < GetStageRow(); i++)
		{
			for (int j = 0; j < GameEngine.GetInstance().colum; j++)
			{
				if (_data[i, j] == 702 || _data[i, j] == 703 || _data[i, j] == 704 || _data[i, j] == 705 || _data[i, j] == 706 || _data[i, j] == 707)
				{
					num++;
				}
			}
		}
		return num;
	}

	public int GetStageFoamColorNum()
	{
		int num = 0;
		for (int i = 0; i < GetStageRow(); i++)
		{
			for (int j = 0; j < GameEngine.GetInstance().colum; j++)
			{
				// Same range test as the first block of GetStageTargetFoam, without 780 to 785.
				if (_data[i, j] >= 666 && _data[i, j] <= 701)
				{
					num++;
				}
			}
		}
		return num;
	}

	public int GetStageKeyNum()
	{
		int num = 0;
		for (int i = 0; i < GetStageRow(); i++)
		{
			for (int j = 0; j < GameEngine.GetInstance().colum; j++)
			{
				if (_data[i, j] == 64 || _data[i, j] == 93 || _data[i, j] == 94 || _data[i, j] == 95 || _data[i, j] == 647 || _data[i, j] == 648 || _data[i, j] == 649 || _data[i, j] == 650 || _data[i, j] == 651 || _data[i, j] == 652 || _data[i, j] == 653 || _data[i, j] == 654 || _data[i, j] == 655 || _data[i, j] == 656 || _data[i, j] == 657 || _data[i, j] == 658)
				{
					num++;
				}
			}
		}
		return num;
	}

	public int GetStageWallNum()
	{
		int num = 0;
		if (_data == null)
		{
			return 0;
		}
		// Scans a fixed 11 by 9 area instead of GetStageRow() and GetStageColum(). Only a null
		// _data is guarded.
		for (int i = 0; i < 11; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (_data[i, j] == 1 || _data[i, j] == 8 || _data[i, j] == 9 || _data[i, j] == 10 || _data[i, j] == 11 || _data[i, j] == 12 || _data[i, j] == 59)
				{
					num++;
				}
			}
		}
		return num;
	}

	public int GetToppestRow()
	{
		// Walks downward from the highest playable row and returns the first row with any cell
		// other than 1 or 59. If there is no such row, it falls back to the top row; with a null
		// _data that fallback is -1.
		for (int num = GetStageRow() - 1; num >= 0; num--)
		{
			for (int i = 0; i < GetStageColum(); i++)
			{
				if (_data[num, i] != 1 && _data[num, i] != 59)
				{
					return num;
				}
			}
		}
		return GetStageRow() - 1;
	}

	public int GetBottomRow()
	{
		// Mirror of GetToppestRow: scans upward and falls back to 0.
		for (int i = 0; i < GetStageRow(); i++)
		{
			for (int j = 0; j < GetStageColum(); j++)
			{
				if (_data[i, j] != 1 && _data[i, j] != 59)
				{
					return i;
				}
			}
		}
		return 0;
	}

	public int GetStageRow()
	{
		if (_data == null)
		{
			return 0;
		}
		// The last three rows of the array are not playable. For example, 14 rows give 11.
		return _data.GetLength(0) - 3;
	}

	public int GetStageColum()
	{
		if (_data == null)
		{
			return 0;
		}
		return _data.GetLength(1);
	}

	public bool DiamondForbiddenBirthInColum(int c)
	{
		if (c < 0 || c >= GetStageColum())
		{
			// Out-of-range columns count as forbidden.
			return true;
		}
		// Reads the second extra row above the playable area. For example, with 14 array rows this
		// is index 12. A 0 there allows a diamond in that column.
		if (_data[GetStageRow() + 1, c] == 0)
		{
			return false;
		}
		return true;
	}
}
