/*
 * Builds a grid of cells, x columns by y rows, as LevelGrid does.
 */
using UnityEngine;

public interface ILevelGridGeneratable
{
    void GenerateGrid(Vector2Int size);
}
