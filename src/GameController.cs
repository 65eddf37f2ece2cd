using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour, IGameStarter, IGameFinisher
{
    /// <summary>
    /// 0 until the game has chosen its first level. Both live on across scene loads.
    /// </summary>
    public static int s_LevelNumber = 0;
    public static bool s_ShowMenu = true;
    private static int s_AttempsCount = 0;

    [SerializeField]
    private LevelBuilder _levelBuilder;
    [SerializeField]
    private MovingCamera _movingCamera;
    [SerializeField]
    private GameObject _menu;
    [SerializeField]
    private TutorialController _tutorialController;
    [SerializeField]
    private AdMobHelper _adMobHelper;

    void Awake()
    {
        // The game opens on the first level not finished yet.
        if (s_LevelNumber == 0)
        {
            s_LevelNumber = Mathf.Min(GameData.GetData(DataKey.LevelFinished) + 1, Constants.MAX_LEVEL);
        }
        _levelBuilder.SetLevelData(LevelReader.GetLevelData(s_LevelNumber));
        _levelBuilder.GameStarter = this;
        _levelBuilder.GameFinisher = this;
        if (s_LevelNumber == 1)
        {
            _levelBuilder.TutorialDelegate = _tutorialController;
        }
    }

    void Start()
    {
        // A retry starts without the menu.
        if (!s_ShowMenu)
        {
            _menu.SetActive(false);
            _movingCamera.ForceStart();
        }
    }

    public void StartGame()
    {
        if (_menu.activeSelf)
        {
            _menu.SetActive(false);
            _movingCamera.SmoothStart();
        }
    }

    /// <summary>
    /// The level is failed: every ATTEMPS_COUNT_TO_SHOW_AD-th failed try shows an ad, then the same level
    /// loads again.
    /// </summary>
    public void FinishGame()
    {
        s_ShowMenu = false;
        s_AttempsCount++;
        if (s_AttempsCount % Constants.ATTEMPS_COUNT_TO_SHOW_AD == 0 && GameData.GetData(DataKey.NoAd) != 1)
        {
            _adMobHelper.ShowInterstitial();
        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void LevelCompleted()
    {
        if (s_LevelNumber > GameData.GetData(DataKey.LevelFinished))
        {
            GameData.SetData(DataKey.LevelFinished, s_LevelNumber);
        }
        s_LevelNumber = Mathf.Min(s_LevelNumber + 1, Constants.MAX_LEVEL);
        s_ShowMenu = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
