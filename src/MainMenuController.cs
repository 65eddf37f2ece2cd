/*
 * Drives the main menu. Start picks the opening panel and adjusts the settings layout. The public
 * handlers switch between the main, level-select, settings and final panels, or forward to
 * sharing, store links, the purchaser and the global volume.
 */
using PartaGames.Social;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    [SerializeField]
    private GameObject _selectLevelMenu;
    [SerializeField]
    private GameObject _settingsMenu;
    [SerializeField]
    private GameObject _finalMenu;
    [SerializeField]
    private GameObject _mainMenu;
    [SerializeField]
    private Purchaser _purchaser;
    [SerializeField]
    private GameObject _soundOffIcon;
    [SerializeField]
    private Button _noadsButton;
    [SerializeField]
    private GameObject _settingsRestoreButton;
    [SerializeField]
    private GameObject _settingsVKButton;
    [SerializeField]
    private GameObject _settingsButtonsPanel;
	// Use this for initialization
	void Start ()
    {
        // The flag is stored at once, so the final menu opens only
        // on the first visit after finishing.
        if (GameData.GetData(DataKey.LevelFinished) == Constants.MAX_LEVEL && GameData.GetData(DataKey.FinishSceneShowed) == 0)
        {
            _finalMenu.SetActive(true);
            _mainMenu.SetActive(false);
            GameData.SetData(DataKey.FinishSceneShowed, 1);
        }
        // A stored NoAd flag of 1 disables the no-ads purchase button from the start;
        // NoAdPurchased does the same during the session.
        if (GameData.GetData(DataKey.NoAd) == 1)
        {
            _noadsButton.interactable = false;
        }
        // Net panel shift: the restore button is always hidden (-50). On non-Russian systems the
        // VK button is also hidden (+50), giving 0. Russian systems keep the VK button, and the
        // panel moves down 50 units.
        float buttonsOffset = 0;
        _settingsRestoreButton.SetActive(false);
        buttonsOffset -= 50f;
        if (Application.systemLanguage != SystemLanguage.Russian)
        {
            _settingsVKButton.SetActive(false);
            buttonsOffset += 50f;
        }
        _settingsButtonsPanel.transform.position += new Vector3(0, buttonsOffset, 0);
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Each Show method activates one panel and hides the main one; ShowMainPage reverses this.
    /// </summary>
    public void ShowSelectLevelMenu()
    {
        _selectLevelMenu.SetActive(true);
        _mainMenu.SetActive(false);
    }

    public void ShowSettings()
    {
        _settingsMenu.SetActive(true);
        _mainMenu.SetActive(false);
    }

    public void ShowMainPage()
    {
        // Hides every submenu, including the final one, so this works as the return path from any
        // of them.
        _settingsMenu.SetActive(false);
        _selectLevelMenu.SetActive(false);
        _finalMenu.SetActive(false);
        _mainMenu.SetActive(true);
    }

    public void ShareClicked()
    {
        NativeShare.Share("Maze Ball", "Maze Ball. Android: https://play.google.com/store/apps/details?id=com.example.mazeball and iOS: https://itunes.apple.com/app/id0000000000");
    }

    public void RateUsClicked()
    {
        Application.OpenURL(Constants.GetCurrentPlatformAppLink());
    }

    public void SoundClicked()
    {
        // Only exact zero counts as muted; any other volume is set to 0 and shows the sound-off
        // icon.
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
            _soundOffIcon.SetActive(false);
        }
        else
        {
            AudioListener.volume = 0;
            _soundOffIcon.SetActive(true);
        }
    }

    public void RestorePurchaseClicked()
    {
        _purchaser.RestorePurchases();
    }

    public void PurchaseClicked()
    {
        _purchaser.BuyNonConsumable();
    }

    public void VKClicked()
    {
        Application.OpenURL(Constants.SOCIAL_LINK);
    }

    public void NoAdPurchased()
    {
        _noadsButton.interactable = false;
    }
}
