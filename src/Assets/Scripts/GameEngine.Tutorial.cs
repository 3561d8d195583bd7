// The preset layouts of the tutorial stages: the fruit type of each cell, [row, colum] with row 0 the bottom
// row, used by Update while the board is built, until MessageWindow.IsStageTrained(stage).
// Stage 1: swapping (3,4) down onto (2,4) lines up three of fruit 1 on row 2.
// Stage 6: swapping (1,4) up onto (2,4) lines up three of fruit 2 on column 4, between the trapped fruits.
// Stage 14: swapping (5,4) down onto (4,4) lines up five of fruit 1 on row 4.
// Stage 21: swapping (4,3) down onto (3,3) lines up three of fruit 2 on row 3, above the fruit trapped in mud at (2,2).
// Stage 27: swapping (3,4) up onto (4,4) lines up fruit 2 in an L: row 4 from column 2 and column 4 from row 4.
// Stage 34: swapping (6,5) down onto (5,5) lines up three of fruit 3 on row 5 with the clouded fruit at (5,4).
// Stage 208 lies beyond the map (MapPanel.STAGE_NUM), so its layout stays empty.
public partial class GameEngine
{
	int[,] stage1 = new int[,]
	{
		{ 4, 4, 2, 2, 4, 2, 1, 4, 3 },
		{ 2, 1, 1, 4, 2, 4, 2, 1, 1 },
		{ 1, 2, 1, 1, 3, 4, 1, 2, 2 },
		{ 1, 4, 3, 4, 1, 2, 2, 3, 4 },
		{ 4, 3, 4, 1, 4, 3, 3, 2, 3 },
		{ 1, 1, 4, 1, 3, 4, 1, 1, 2 },
		{ 2, 1, 1, 2, 3, 3, 1, 3, 3 },
		{ 1, 4, 1, 2, 2, 1, 4, 4, 2 },
		{ 2, 4, 2, 4, 4, 1, 4, 4, 2 }
	};

	int[,] stage6 = new int[,]
	{
		{ 1, 3, 4, 2, 3, 4, 3, 3, 1 },
		{ 4, 2, 4, 4, 2, 3, 2, 1, 3 },
		{ 2, 4, 1, 4, 1, 2, 3, 1, 1 },
		{ 2, 4, 2, 3, 2, 4, 3, 2, 3 },
		{ 1, 2, 3, 3, 2, 4, 1, 3, 1 },
		{ 4, 3, 1, 1, 3, 3, 4, 4, 1 },
		{ 4, 1, 4, 3, 4, 3, 3, 2, 2 },
		{ 1, 3, 3, 1, 3, 4, 3, 4, 3 },
		{ 1, 2, 3, 3, 1, 3, 1, 3, 1 }
	};

	int[,] stage14 = new int[,]
	{
		{ 1, 2, 3, 1, 3, 1, 4, 3, 4 },
		{ 4, 4, 1, 3, 2, 4, 3, 1, 3 },
		{ 2, 2, 3, 2, 2, 1, 3, 2, 1 },
		{ 1, 3, 2, 4, 4, 3, 2, 1, 3 },
		{ 2, 2, 1, 1, 3, 1, 1, 2, 3 },
		{ 3, 1, 3, 1, 1, 3, 1, 1, 2 },
		{ 4, 1, 1, 4, 4, 2, 2, 4, 3 },
		{ 3, 4, 3, 4, 1, 3, 4, 4, 2 },
		{ 3, 4, 1, 2, 4, 3, 4, 1, 4 }
	};

	int[,] stage21 = new int[,]
	{
		{ 2, 4, 4, 3, 4, 2, 4, 5, 2 },
		{ 5, 5, 3, 1, 1, 3, 5, 4, 1 },
		{ 2, 2, 3, 1, 4, 4, 5, 4, 1 },
		{ 5, 2, 2, 4, 5, 1, 2, 1, 5 },
		{ 1, 4, 2, 2, 3, 4, 4, 2, 2 },
		{ 1, 4, 3, 1, 2, 2, 5, 1, 1 },
		{ 5, 3, 5, 4, 2, 3, 2, 5, 4 },
		{ 3, 3, 4, 5, 4, 3, 4, 4, 3 },
		{ 1, 1, 2, 4, 1, 4, 1, 5, 5 }
	};

	int[,] stage27 = new int[,]
	{
		{ 4, 3, 3, 2, 1, 1, 3, 3, 1 },
		{ 3, 4, 1, 2, 2, 4, 1, 1, 4 },
		{ 4, 1, 4, 3, 1, 4, 3, 2, 3 },
		{ 2, 2, 1, 4, 2, 1, 1, 2, 4 },
		{ 2, 1, 2, 2, 4, 3, 2, 3, 4 },
		{ 1, 3, 4, 4, 2, 1, 3, 2, 3 },
		{ 2, 4, 3, 1, 2, 2, 1, 4, 1 },
		{ 3, 3, 1, 4, 3, 1, 3, 3, 1 },
		{ 3, 4, 4, 3, 1, 1, 3, 2, 4 }
	};

	int[,] stage34 = new int[,]
	{
		{ 5, 3, 5, 1, 2, 1, 4, 3, 1 },
		{ 4, 3, 3, 1, 5, 5, 2, 1, 4 },
		{ 3, 5, 1, 2, 4, 1, 1, 3, 3 },
		{ 5, 1, 4, 2, 5, 3, 3, 4, 3 },
		{ 2, 2, 4, 5, 2, 5, 2, 5, 4 },
		{ 5, 4, 2, 3, 3, 1, 2, 4, 3 },
		{ 4, 1, 5, 3, 2, 3, 4, 3, 4 },
		{ 1, 5, 4, 5, 4, 3, 2, 4, 3 },
		{ 2, 2, 3, 3, 5, 1, 3, 5, 1 }
	};

	int[,] stage208;
}
