/*
 * Unlocks level buttons up to one past the last finished level; choosing one stores it in
 * GameController statics and reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectLevelController : MonoBehaviour
{
    [SerializeField]
    LevelButton[] _buttons;

	// Use this for initialization
	void Start ()
    {
        int maxLevel = _buttons.Length;
        int levelFinished = GameData.GetData(DataKey.LevelFinished);
        int levelAvailable = levelFinished + 1;
        for(int i = 0; i < maxLevel; i++)
        {
            LevelButton lb = _buttons[i];
            // For example, with LevelFinished at 2, levelAvailable is 3, so buttons 0 to 2 show 1
            // to 3 and the rest lock.
            if (levelAvailable > i) // level is available
            {
                lb.SetNumber(i + 1);
            }
            else
            {
                lb.Lock();
            }
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void SelectLevel(int level)
    {
        GameController.s_LevelNumber = level;
        GameController.s_ShowMenu = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
