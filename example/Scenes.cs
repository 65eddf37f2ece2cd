// The scenes that Unity would load, built in code on the engine stand-in.
using System;
using System.Reflection;
using Talteto;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each scene is built in code: objects are created, components added and serialized fields filled
/// by reflection, giving what a scene file would give.
/// </summary>
public static class Scenes
{
    public const string c_Game = "Game";
    public const string c_Level2d = "Level2d";

    /// <summary>
    /// Has to run before either scene is loaded, since loading looks the builder up by this name.
    /// </summary>
    public static void Register()
    {
        SceneManager.RegisterScene(c_Game, BuildGame);
        SceneManager.RegisterScene(c_Level2d, BuildLevel2d);
    }

    public static void BuildGame()
    {
        // Prefabs stay under an inactive holder, so that they don't run.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        // The ball. Its Rigidbody is what lets the engine report trigger contact between it and
        // the blocks, whose colliders are triggers.
        GameObject player = Child(prefabs, "Player");
        player.tag = "Player";
        player.AddComponent<TwoButtonsPlayer>();
        player.AddComponent<SphereCollider>().radius = 0.2f;
        player.AddComponent<Rigidbody>();
        LevelBuilder levelBuilder = new GameObject("LevelBuilder").AddComponent<LevelBuilder>();
        // Names and values alternate, and each name has to match a LevelBuilder field exactly. The
        // script on each block decides how it reacts; the start block has none.
        Set(levelBuilder, "startBlock", Block(prefabs, "StartBlock", null), "finishBlock", Block(prefabs, "FinishBlock", typeof(FinishController)),
            "defaultBlock", Block(prefabs, "DefaultBlock", typeof(PlatformContoller)), "solidBlock", Block(prefabs, "SolidBlock", typeof(SolidPlatfromController)),
            "turnBlock", Block(prefabs, "TurnBlock", typeof(PlatformContoller)), "solidTurnBlock", Block(prefabs, "SolidTurnBlock", typeof(SolidPlatfromController)),
            "doubleJumpBlock", Block(prefabs, "DoubleJumpBlock", typeof(PlatformContoller)),
            "solidDoubleJumpBlock", Block(prefabs, "SolidDoubleJumpBlock", typeof(SolidPlatfromController)), "player", player);

        GameObject camera = new GameObject("Main Camera");
        // Pitched 40 degrees down and turned 45 degrees about the vertical axis, so the camera
        // looks at the level diagonally from above.
        camera.transform.rotation = Quaternion.Euler(40, 45, 0);
        MovingCamera movingCamera = camera.AddComponent<MovingCamera>();
        new GameObject("Sky").AddComponent<GradientSkyObject>();
        AdMobHelper adMobHelper = new GameObject("AdMobHelper").AddComponent<AdMobHelper>();
        TutorialController tutorial = new GameObject("Tutorial").AddComponent<TutorialController>();
        Text[] tips = new Text[3];
        // Tip1 to Tip3, each inactive so that it stays hidden until shown.
        for (int i = 0; i < tips.Length; i++)
        {
            GameObject tip = Child(tutorial.gameObject, "Tip" + (i + 1));
            tip.SetActive(false);
            tips[i] = tip.AddComponent<Text>();
        }
        Set(tutorial, "_tips", tips);

        GameObject menu = new GameObject("Menu");
        MainMenuController mainMenuController = menu.AddComponent<MainMenuController>();
        Purchaser purchaser = menu.AddComponent<Purchaser>();
        // The purchaser reports its results to the main menu controller through this field.
        Set(purchaser, "_delegate", mainMenuController);
        // 4410 samples at 44100 Hz on one channel: a clip of a tenth of a second.
        AudioClip click = AudioClip.Create("Click", 4410, 1, 44100, false);

        GameObject mainMenu = Child(menu, "MainMenu");
        MenuButton(mainMenu, "Levels", click, mainMenuController.ShowSelectLevelMenu);
        MenuButton(mainMenu, "Settings", click, mainMenuController.ShowSettings);
        MenuButton(mainMenu, "Share", click, mainMenuController.ShareClicked);
        MenuButton(mainMenu, "RateUs", click, mainMenuController.RateUsClicked);
        // Kept so that its Button can be handed to the controller below.
        GameObject noAds = MenuButton(mainMenu, "NoAds", click, mainMenuController.PurchaseClicked);

        GameObject selectLevelMenu = Child(menu, "SelectLevelMenu");
        selectLevelMenu.SetActive(false);
        SelectLevelController selectLevelController = selectLevelMenu.AddComponent<SelectLevelController>();
        // One button per level, Constants.MAX_LEVEL of them in order, so index i holds level i +
        // 1.
        LevelButton[] levelButtons = new LevelButton[Constants.MAX_LEVEL];
        for (int i = 0; i < levelButtons.Length; i++)
        {
            // A fresh variable for each pass, so each click handler keeps its own level; capturing
            // i would give every handler the value that i has after the loop.
            int level = i + 1;
            GameObject levelButton = MenuButton(selectLevelMenu, "Level" + level, click, () => selectLevelController.SelectLevel(level));
            levelButtons[i] = levelButton.AddComponent<LevelButton>();
            // Each button gets two children named with its level: a text for its number and a lock
            // icon.
            Set(levelButtons[i], "_textNumber", Child(levelButton, "Number" + level).AddComponent<Text>(), "_lockIcon", Child(levelButton, "Lock" + level));
        }
        Set(selectLevelController, "_buttons", levelButtons);
        MenuButton(selectLevelMenu, "Back", click, mainMenuController.ShowMainPage);

        GameObject settingsMenu = Child(menu, "SettingsMenu");
        settingsMenu.SetActive(false);
        MenuButton(settingsMenu, "Sound", click, mainMenuController.SoundClicked);
        GameObject soundOffIcon = Child(settingsMenu, "SoundOff");
        soundOffIcon.SetActive(false);
        GameObject buttonsPanel = Child(settingsMenu, "Buttons");
        GameObject restore = MenuButton(buttonsPanel, "Restore", click, mainMenuController.RestorePurchaseClicked);
        GameObject vk = MenuButton(buttonsPanel, "VK", click, mainMenuController.VKClicked);
        MenuButton(settingsMenu, "Back", click, mainMenuController.ShowMainPage);

        GameObject finalMenu = Child(menu, "FinalMenu");
        finalMenu.SetActive(false);
        MenuButton(finalMenu, "Back", click, mainMenuController.ShowMainPage);
        // Filled only now, once every panel and button that it refers to exists.
        Set(mainMenuController, "_selectLevelMenu", selectLevelMenu, "_settingsMenu", settingsMenu, "_finalMenu", finalMenu,
            "_mainMenu", mainMenu, "_purchaser", purchaser, "_soundOffIcon", soundOffIcon, "_noadsButton", noAds.GetComponent<Button>(),
            "_settingsRestoreButton", restore, "_settingsVKButton", vk, "_settingsButtonsPanel", buttonsPanel);

        // The fields set here are in place before GameController's Awake, since the engine sends
        // Awake only after the whole builder has returned.
        GameController gameController = new GameObject("GameController").AddComponent<GameController>();
        Set(gameController, "_levelBuilder", levelBuilder, "_movingCamera", movingCamera, "_menu", menu,
            "_tutorialController", tutorial, "_adMobHelper", adMobHelper);
    }

    // The level laid out flat, with its grid, for screenshots of level N (GameController.s_LevelNumber).
    public static void BuildLevel2d()
    {
        // Blocks here get no script, and there is no ball, camera or menu: this scene only lays
        // the level out.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        LevelBuilder2d levelBuilder = new GameObject("LevelBuilder2d").AddComponent<LevelBuilder2d>();
        Set(levelBuilder, "startBlock", Block(prefabs, "StartBlock", null), "finishBlock", Block(prefabs, "FinishBlock", null),
            "defaultBlock", Block(prefabs, "DefaultBlock", null), "solidBlock", Block(prefabs, "SolidBlock", null),
            "turnBlock", Block(prefabs, "TurnBlock", null), "solidTurnBlock", Block(prefabs, "SolidTurnBlock", null),
            "doubleJumpBlock", Block(prefabs, "DoubleJumpBlock", null), "solidDoubleJumpBlock", Block(prefabs, "SolidDoubleJumpBlock", null));
        GameObject cell = Child(prefabs, "Cell");
        // Tagged so that State can count the cells.
        cell.tag = "Cell";
        LevelGrid levelGrid = new GameObject("LevelGrid").AddComponent<LevelGrid>();
        // LevelGrid's Awake then registers itself with the builder and loads the level in
        // GameController.s_LevelNumber, which Main sets before loading this scene.
        Set(levelGrid, "_levelBuilder", levelBuilder, "_cellPrefab", cell);
        new GameObject("ScreenCapture").AddComponent<MyScreenCapture>();
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // Parenting ties the child's activity to its parent's, so everything under an inactive
        // holder stays inactive.
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Every block is tagged "Block", which State counts, and gets a trigger box of 0.9 by 0.4 by
    /// 0.9. The script is added as a component only when it is not null.
    /// </summary>
    private static GameObject Block(GameObject parent, string name, Type script)
    {
        GameObject block = Child(parent, name);
        block.tag = "Block";
        BoxCollider box = block.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(0.9f, 0.4f, 0.9f);
        if (script != null)
        {
            block.AddComponent(script);
        }
        return block;
    }

    private static GameObject MenuButton(GameObject parent, string name, AudioClip click, UnityAction onClick)
    {
        GameObject button = Child(parent, name);
        Set(button.AddComponent<ClickSound>(), "_default", click);
        // The listener goes on the object's Button, which has to be present by now, since no
        // Button is added here; ClickSound gets the shared click clip as its _default field.
        button.GetComponent<Button>().onClick.AddListener(onClick);
        return button;
    }

    // Sets fields by their names, as a scene sets [SerializeField] fields.
    private static void Set(object target, params object[] namesAndValues)
    {
        // Steps two at a time: namesAndValues[i] is a field name and [i + 1] its value, so ("a",
        // 1, "b", 2) sets a, then b.
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            // Finds an instance field of target's class, public or not, though private fields of
            // base classes are not found. A name that it cannot find gives a null FieldInfo, and
            // SetValue then throws NullReferenceException.
            FieldInfo field = target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            field.SetValue(target, namesAndValues[i + 1]);
        }
    }
}
