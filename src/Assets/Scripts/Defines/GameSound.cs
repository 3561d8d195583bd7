// Sounds of the treasure layers (mud, pao, sand) for MusicManager.PlaySE(id, volume, source):
// the ids are MusicManager's SE_CLIP_* numbers; BUBBLE_DOWNGRADE and DOWNGRADE_TO_SAND are the sources.
public enum GameSound
{
	TREASURE_DOWNGRADE_TO_SAND = 3,
	TREASURE_BUBBLE_DOWNGRADE = 4,
	TREASURE_SAND_DISAPPEAR = 20,
	TREASURE_DOWNGRADE = 45,
	TREASURE_PAO_TO_SAND = 52
}
