/*
 * Returns a random corn reward near ten per level: level 5 gives 40 to 59.
 */
using UnityEngine;

public class CornsManager  {

    private const int CORNS_PER_LEVEL = 10;

    public static int LevelToCorns(int heroID, int level)
    {
        int baseValue = level * CORNS_PER_LEVEL;
        int min = (int)(baseValue * 0.8f);
        int max = (int)(baseValue * 1.2f);

        return Random.Range(min, max);
    }

}
