/*
 * Holds a level as rows of integer cell codes, which JsonUtility can fill, or as an empty grid of
 * a given size.
 */
using UnityEngine;

[System.Serializable]
public class LevelData
{
    [System.Serializable]
    public struct CellsRow
    {
        public int[] cells;
    }

    public CellsRow[] level;

    public LevelData( int sizeX, int sizeY)
    {
        level = new CellsRow[sizeY];
        for(int i = 0; i < level.Length; i++)
        {
            // Each row gets its own zero-filled array of sizeX codes.
            level[i].cells = new int[sizeX];
        }
    }
}
