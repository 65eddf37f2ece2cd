using UnityEngine;

class LevelReader
{
    public static LevelData GetLevelData(int level)
    {
        TextAsset textAsset = Resources.Load("Levels/" + level.ToString()) as TextAsset;
        string json = textAsset.text;
        LevelData obj = JsonUtility.FromJson<LevelData>(json);
        return obj;
    }
}
