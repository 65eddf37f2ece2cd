using UnityEngine;

/// <summary>
/// Builds the level in 3D on the XZ plane from LevelData. SetLevelData must be called before Start,
/// which reads the data once and then drops it.
/// </summary>
public class LevelBuilder : MonoBehaviour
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


    [SerializeField]
    GameObject player;

    Vector2 _levelPosition;
    Vector2Int _gridSize;

    LevelData _levelData;

    public IGameStarter GameStarter;
    public ITutorialDelegate TutorialDelegate;
    public IGameFinisher GameFinisher;

    // Use this for initialization
    void Start()
    {
        var cells = _levelData.level;
        // Width comes from the first row, so every row is expected to have the same length. An
        // empty level throws here.
        _gridSize = new Vector2Int(cells[0].cells.Length, cells.Length);
        // Centers the grid on the origin. For a 6x4 grid this gives (-3, 2), so cell (0,0) sits at
        // x -2.5, z 1.5.
        _levelPosition = new Vector2(-_gridSize.x / 2f, _gridSize.y / 2f);
        for (int i = 0; i < _gridSize.y; i++)
        {
            for (int j = 0; j < _gridSize.x; j++)
            {
                // Columns run along +x and rows run toward -z, half a cell in from the corner.
                Vector3 position = new Vector3(_levelPosition.x + j + 0.5f, 0, _levelPosition.y - i - 0.5f );
                var block = cells[i].cells[j];
                CreateObjectAtPosition(block, position, new Vector2Int(i, j));
            }
        }
        // Released after building. Building again would need a fresh SetLevelData.
        _levelData = null;
    }

    Vector3 ConvertGridPositionToWorld(Vector2Int gridPosition)
    {
        return new Vector3(_levelPosition.x + gridPosition.x - 0.5f, 0, _levelPosition.y - _gridSize.y + gridPosition.y  - 0.5f);
    }

    void CreateObjectAtPosition(int objectType, Vector3 currentPosition, Vector2Int gridPosition)
    {
        GameObject parentObject = null;
        switch (objectType)
        {
            case 1: // default side, bottom, top
                parentObject = GameObject.Instantiate(defaultBlock, currentPosition, Quaternion.identity);
                break;
            case 2: // solid block
                parentObject = GameObject.Instantiate(solidBlock, currentPosition, Quaternion.identity);
                break;
            case 3: // turn block left down - right up
            case 4: // turn block up left - down right
            case 5: // turn block right up - left down
            case 6: // turn block down right - up left
                // Codes 3..6 become 0, 90, 180 and 270 degrees about Y. The other rotated groups
                // follow the same offset pattern.
                parentObject = GameObject.Instantiate(turnBlock, currentPosition, Quaternion.Euler(0, 90 * (objectType - 3), 0));
                break;
            case 7: // solid turn block left down - right up
            case 8: // solid turn block up left - down right
            case 9: // solid turn block right up - left down
            case 10: // solid turn block down right - up left
                parentObject = GameObject.Instantiate(solidTurnBlock, currentPosition, Quaternion.Euler(0, 90 * (objectType - 7), 0));
                break;
            case 11: // double jump block left - right
            case 12: // double jump block right - left
            case 13: // double jump block top - bottom
            case 14: // double jump block bottom - top
                parentObject = GameObject.Instantiate(doubleJumpBlock, currentPosition, Quaternion.Euler(0, 90 * (objectType - 11), 0));
                break;
            case 15: // start block + player
                parentObject = GameObject.Instantiate(startBlock, currentPosition, Quaternion.identity);
                // The player spawns 0.2 above the start block. Each start cell spawns its own
                // player.
                var playerObject = GameObject.Instantiate(player, new Vector3(currentPosition.x, currentPosition.y + 0.2f, currentPosition.z), 
                                                Quaternion.identity);
                // The player prefab must carry TwoButtonsPlayer, because the result is used
                // without a check.
                TwoButtonsPlayer twoButtonsPlayer = playerObject.GetComponent<TwoButtonsPlayer>();
                twoButtonsPlayer.GameStarter = GameStarter;
                twoButtonsPlayer.TutorialDelegate = TutorialDelegate;
                twoButtonsPlayer.GameFinisher = GameFinisher;
                break;
            case 16: // finish block
                parentObject = GameObject.Instantiate(finishBlock, currentPosition, Quaternion.identity);
                FinishController fc = parentObject.GetComponent<FinishController>();
                if (fc != null)
                {
                    fc.GameFinisher = GameFinisher;
                }
                break;
            case 17: // solid double jump block left - right
            case 18: // solid double jump block right - left
            case 19: // solid double jump block top - bottom
            case 20: // solid double jump block bottom - top
                parentObject = GameObject.Instantiate(solidDoubleJumpBlock, currentPosition, Quaternion.Euler(0, 90 * (objectType - 17), 0));
                break;

            // Any other code, including 0, leaves the cell empty.
            default:
                break;
        }
        // Every created block with a PlatformContoller receives the same GameFinisher.
        if (parentObject != null)
        {
            PlatformContoller pc = parentObject.GetComponent<PlatformContoller>();
            if (pc != null)
            {
                pc.GameFinisher = GameFinisher;
            }
        }
    }

    /// <summary>
    /// Must be called before Start runs.
    /// </summary>
    public void SetLevelData(LevelData levelData )
    {
        _levelData = levelData;
    }
}
