// Cube types compared with GameCube.GetCubeType().
public enum GameCubeType
{
	CLOUD_CUBE_6 = 6,
	COLORBALL = 745
}
