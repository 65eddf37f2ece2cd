using UnityEngine;

/// <summary>
/// Builds the level in 2D on the XY plane from the same cell codes. It also asks LevelGrid to
/// generate a grid of matching size.
/// </summary>
public class LevelBuilder2d : MonoBehaviour
{
    [SerializeField]
    GameObject startBlock;
    [SerializeField]
    GameObject finishBlock;
    [SerializeField]
    GameObject defaultBlock;
    [SerializeField]
    GameObject solidBlock;
    [SerializeField]
    GameObject turnBlock;
    [SerializeField]
    GameObject solidTurnBlock;
    [SerializeField]
    GameObject doubleJumpBlock;
    [SerializeField]
    GameObject solidDoubleJumpBlock;

    Vector2 _levelPosition;
    Vector2Int _gridSize;

    LevelData _levelData;

    /// <summary>
    /// Not serialized, so it has to be assigned from code before Start, or the GenerateGrid call
    /// throws.
    /// </summary>
    [System.NonSerialized]
    public ILevelGridGeneratable LevelGrid;

    // Use this for initialization
    void Start()
    {
        var cells = _levelData.level;
        _gridSize = new Vector2Int(cells[0].cells.Length, cells.Length);
        LevelGrid.GenerateGrid(_gridSize);
        // Same centering as the 3D builder. For a 6x4 grid, cell (0,0) sits at (-2.5, 1.5).
        _levelPosition = new Vector2(-_gridSize.x / 2f, _gridSize.y / 2f);
        for (int i = 0; i < _gridSize.y; i++)
        {
            for (int j = 0; j < _gridSize.x; j++)
            {
                // Rows go down in y, columns go right in x.
                Vector3 position = new Vector3(_levelPosition.x + j + 0.5f, _levelPosition.y - i - 0.5f, 0 );
                var block = cells[i].cells[j];
                CreateObjectAtPosition(block, position, new Vector2Int(i, j));
            }
        }
        //walls
        CreateObjectAtPosition(2, new Vector3(_levelPosition.x - 1 + 0.5f, _levelPosition.y + 1 - 0.5f, 0), Vector2Int.zero); // left top
        // Only four solid blocks are added as walls, each one cell diagonally outside a grid
        // corner. For a 6x4 grid they land at (-3.5, 2.5), (-3.5, -2.5), (3.5, 2.5) and (3.5,
        // -2.5).
        CreateObjectAtPosition(2, new Vector3(_levelPosition.x - 1 + 0.5f, _levelPosition.y - _gridSize.y - 0.5f, 0), Vector2Int.zero); // left bottom
        CreateObjectAtPosition(2, new Vector3(_levelPosition.x + _gridSize.x + 0.5f, _levelPosition.y + 1 - 0.5f, 0), Vector2Int.zero); // right top
        CreateObjectAtPosition(2, new Vector3(_levelPosition.x + _gridSize.x + 0.5f, _levelPosition.y - _gridSize.y - 0.5f, 0), Vector2Int.zero); // right bottom
        _levelData = null;
    }

    /// <summary>
    /// gridPosition.x is the row and gridPosition.y is the column, matching Start. In a 6x4 grid,
    /// (1,2) gives (-0.5, 0.5). It relies on _levelPosition, which Start sets.
    /// </summary>
    Vector3 ConvertGridPositionToWorld(Vector2Int gridPosition)
    {
        return new Vector3(_levelPosition.x + gridPosition.y + 0.5f, _levelPosition.y - gridPosition.x - 0.5f, 0);
    }

    void CreateObjectAtPosition(int objectType, Vector3 currentPosition, Vector2Int gridPosition)
    {
        switch (objectType)
        {
            case 1: // default side
                GameObject.Instantiate(defaultBlock, currentPosition, Quaternion.identity);
                break;
            case 2: // solid block
                GameObject.Instantiate(solidBlock, currentPosition, Quaternion.identity);
                break;
            case 3: // turn block left down - right up
            case 4: // turn block up left - down right
            case 5: // turn block right up - left down
            case 6: // turn block down right - up left
                // The extra -1 shifts rotations by a quarter turn. Code 3 gives 90, 4 gives 0, 5
                // gives -90 and 6 gives -180 degrees about Z.
                GameObject.Instantiate(turnBlock, currentPosition, Quaternion.Euler(0, 0, -90 * (objectType - 1 - 3)));
                break;
            case 7: // solid turn block left down - right up
            case 8: // solid turn block up left - down right
            case 9: // solid turn block right up - left down
            case 10: // solid turn block down right - up left
                GameObject.Instantiate(solidTurnBlock, currentPosition, Quaternion.Euler(0, 0, -90 * (objectType - 1 - 7)));
                break;
            case 11: // double jump block left - right
            case 12: // double jump block right - left
            case 13: // double jump block top - bottom
            case 14: // double jump block bottom - top
                GameObject.Instantiate(doubleJumpBlock, currentPosition, Quaternion.Euler(0, 0, -90 * (objectType - 1 - 11)));
                break;
            // Unlike the 3D builder, no player is spawned here.
            case 15: // start block
                GameObject.Instantiate(startBlock, currentPosition, Quaternion.identity);

                break;
            case 16: // finish block
                GameObject.Instantiate(finishBlock, currentPosition, Quaternion.identity);
                break;
            case 17: // solid double jump block left - right
            case 18: // solid double jump block right - left
            case 19: // solid double jump block top - bottom
            case 20: // solid double jump block bottom - top
                GameObject.Instantiate(solidDoubleJumpBlock, currentPosition, Quaternion.Euler(0, 0, -90 * (objectType - 1 - 17)));
                break;

            default:
                break;
        }
    }

    #region GeneratableCell

    /// <summary>
    /// Always returns a new empty container object, even for unknown codes. Any block is placed
    /// inside it as a child.
    /// </summary>
    GameObject CreateObjectInsideCellAtPosition(int objectType, Vector3 currentPosition)
    {
        GameObject newCell = new GameObject();
        switch (objectType)
        {
            case 1: // default side
                GameObject defaultCell = GameObject.Instantiate(defaultBlock, currentPosition, Quaternion.identity);
                // Assigning parent keeps the block at its world position.
                defaultCell.transform.parent = newCell.transform;
                break;
            case 2: // solid block
                GameObject solidCell = GameObject.Instantiate(solidBlock, currentPosition, Quaternion.identity);
                solidCell.transform.parent = newCell.transform;
                break;
            case 3: // turn block left down - right up
            case 4: // turn block up left - down right
            case 5: // turn block right up - left down
            case 6: // turn block down right - up left
                GameObject turnCell = GameObject.Instantiate(turnBlock, currentPosition, Quaternion.Euler(0, 0, -90 * (objectType - 1 - 3)));
                turnCell.transform.parent = newCell.transform;
                break;
            case 7: // solid turn block left down - right up
            case 8: // solid turn block up left - down right
            case 9: // solid turn block right up - left down
            case 10: // solid turn block down right - up left
                GameObject solidTurnCell = GameObject.Instantiate(solidTurnBlock, currentPosition,
                                                Quaternion.Euler(0, 0, -90 * (objectType - 1 - 7)));
                solidTurnCell.transform.parent = newCell.transform;
                break;
            case 11: // double jump block left - right
            case 12: // double jump block right - left
            case 13: // double jump block top - bottom
            case 14: // double jump block bottom - top
                GameObject doubleJumpCell = GameObject.Instantiate(doubleJumpBlock, currentPosition,
                                                Quaternion.Euler(0, 0, -90 * (objectType - 1 - 11)));
                doubleJumpCell.transform.parent = newCell.transform;
                break;
            case 15: // start block
                GameObject startCell = GameObject.Instantiate(startBlock, currentPosition, Quaternion.identity);
                startCell.transform.parent = newCell.transform;
                break;
            case 16: // finish block
                GameObject finishCell = GameObject.Instantiate(finishBlock, currentPosition, Quaternion.identity);
                finishCell.transform.parent = newCell.transform;
                break;
            case 17: // solid double jump block left - right
            case 18: // solid double jump block right - left
            case 19: // solid double jump block top - bottom
            case 20: // solid double jump block bottom - top
                GameObject solidDoubleJumpCell = GameObject.Instantiate(solidDoubleJumpBlock, currentPosition,
                                                Quaternion.Euler(0, 0, -90 * (objectType - 1 - 17)));
                solidDoubleJumpCell.transform.parent = newCell.transform;
                break;

            default:
                break;
        }
        return newCell;
    }

    /// <summary>
    /// Builds one cell at (row, column). Start must already have run so the grid offset is set.
    /// </summary>
    public GameObject BuildCell(int objectType, Vector2Int gridPosition)
    {
        Vector3 worldPosition = ConvertGridPositionToWorld(gridPosition);
        return CreateObjectInsideCellAtPosition(objectType, worldPosition);
    }

    #endregion

    /// <summary>
    /// Must be called before Start runs.
    /// </summary>
    public void SetLevelData(LevelData levelData)
    {
        _levelData = levelData;
    }
}
