// Type of a GameCubeBackgroundFrame: the sand and pao layer codes (StageManager _stageDataSand/_stageDataPao).
public enum BackgroundFrameType
{
	PAO_1 = 18,
	PAO_2 = 19,
	PAO_3 = 20,
	PAO_4 = 21,
	SAND_1 = 664,
	SAND_2 = 665
}
