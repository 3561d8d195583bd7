// Cube codes of the special pieces, as StageManager's gather checks and the layer data use them
// (GetGatherType(i) is compared with (int)CubeTypeDefine.X).
public enum CubeTypeDefine
{
	CUBE_HONEY = 86,
	CUBE_POWER = 663,
	CUBE_CANDY_NORMAL = 666,
	CUBE_FOAM_FIX = 702,
	CUBE_BALL = 745,
	CUBE_PIGGY = 747,
	CUBE_UFO = 751,
	CUBE_WINDMILL = 759,
	CUBE_PINEAPPLE = 763,
	CUBE_BOWLING = 765,
	CUBE_WHEAT_BREAD = 769,
	CUBE_BEAR = 773,
	CUBE_POWER_BOMB_5 = 786,
	CUBE_CAKE = 787
}
