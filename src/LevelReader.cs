/*
 * Loads the text asset "Levels/<level>" from Resources and parses its JSON into a LevelData.
 */
using UnityEngine;

class LevelReader
{
    public static LevelData GetLevelData(int level)
    {
        TextAsset textAsset = Resources.Load("Levels/" + level.ToString()) as TextAsset;
        string json = textAsset.text;
        return JsonUtility.FromJson<LevelData>(json);
    }
}
