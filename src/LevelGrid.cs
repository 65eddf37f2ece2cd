/*
 * Fills the flat level view with cells. On Awake it registers with LevelBuilder2d and hands it the
 * data of level GameController.s_LevelNumber; GenerateGrid lays one cell per grid place under this
 * object.
 */
using UnityEngine;

public class LevelGrid : MonoBehaviour, ILevelGridGeneratable
{
    [SerializeField]
    private LevelBuilder2d _levelBuilder;
    [SerializeField]
    private GameObject _cellPrefab;

    void Awake()
    {
        _levelBuilder.LevelGrid = this;
        _levelBuilder.SetLevelData(LevelReader.GetLevelData(GameController.s_LevelNumber));
    }

    /// <summary>
    /// One cell on each place of the grid, laid out as LevelBuilder2d lays its blocks.
    /// </summary>
    public void GenerateGrid(Vector2Int size)
    {
        Vector2 levelPosition = new Vector2(-size.x / 2f, size.y / 2f);
        for (int i = 0; i < size.y; i++)
        {
            for (int j = 0; j < size.x; j++)
            {
                // The grid is centred on the origin, with rows going down: size (4, 3) gives a
                // start of (-2, 1.5), the first cell at (-1.5, 1) and the last, i = 2 and j = 3,
                // at (1.5, -1).
                Vector3 position = new Vector3(levelPosition.x + j + 0.5f, levelPosition.y - i - 0.5f, 0);
                GameObject cell = GameObject.Instantiate(_cellPrefab, position, Quaternion.identity);
                cell.transform.parent = transform;
            }
        }
    }
}
