// Power types of a power cube: the type numbers of GameEngine.InvokePowerGemEx and GameCube.GetPowerType.
// The SPECIAL_* combinations turn a cube into the same power as their base type.
public enum SpecialCubeType
{
	BOMB_ONCE = 1,
	ROCKET_ROW = 2,
	ROCKET_COL = 3,
	ROCKET_CROSS = 4,
	SUPERPOWER = 5,
	BOMB_FIVE = 6,
	DESTROY_ALL = 7,
	SPECIAL_SUGER_BOMB = 8,
	SPECIAL_BOMBFIVE_BOMBFIVE = 9,
	SPECIAL_ROCKET_ROW = 10,
	SPECIAL_ROCKET_COL = 11,
	SPECIAL_SUGER_SUGER = 12
}
