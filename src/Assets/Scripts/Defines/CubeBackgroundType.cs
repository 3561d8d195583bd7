// Type given to a GameCubeBackgroundFrame when the board is built; same codes as BackgroundFrameType.
public enum CubeBackgroundType
{
	Pao1 = 18,
	Pao2 = 19,
	Pao3 = 20,
	Pao4 = 21,
	Sand1 = 664,
	Sand2 = 665
}
