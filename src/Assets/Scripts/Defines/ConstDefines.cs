// Shared constants: the frame rate and the power types that a super bomb passes on
// (SuperPowerScript.PowerFlag holds GameCube.GetPowerType() of the partner cube).
public class ConstDefines
{
	public const int FPS = 30;

	public const int NORMAL_CUBE_TYPE_SQUARE_PRIZE = 1;
	public const int NORMAL_CUBE_TYPE_NEW_CLEAR_LINE_HORIZONTAL = 2;
	public const int NORMAL_CUBE_TYPE_NEW_CLEAR_LINE_VERTICAL = 3;
	public const int NORMAL_CUBE_TYPE_CROSS_PRIZE = 4;
	public const int NORMAL_CUBE_TYPE_HEXAGON_PRIZE = 6;
}
