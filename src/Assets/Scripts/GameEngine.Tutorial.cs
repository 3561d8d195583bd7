// The preset layouts of the tutorial stages: the fruit type of each cell, [row, colum] with row 0 the bottom
// row, used by Update while the board is built, until MessageWindow.IsStageTrained(stage).
// Stage 1: swapping (3,4) down onto (2,4) lines up three of fruit 1 on row 2.
// Stage 6: swapping (1,4) up onto (2,4) lines up three of fruit 2 on column 4, between the trapped fruits.
// The stage data holds stages 1 to 13 (MapPanel.STAGE_NUM); stages 14, 21, 27, 34 and 208 are not among them,
// so their layouts stay empty.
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

	int[,] stage14;
	int[,] stage21;
	int[,] stage27;
	int[,] stage34;
	int[,] stage208;
}
