/*
 * Reads and writes named integers in PlayerPrefs, saving to disk on every write so that progress
 * is kept.
 */
using UnityEngine;

public class GameData
{
    /// <summary>
    /// 0 when never set.
    /// </summary>
    public static int GetData(DataKey key)
    {
        return PlayerPrefs.GetInt(key.ToString());
    }

    public static void SetData(DataKey key, int value)
    {
        PlayerPrefs.SetInt(key.ToString(), value);
        PlayerPrefs.Save();
    }
}
