// The host: what Unity does for the game here. It loads a scene and runs its frames from typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Length of one frame, a sixtieth of a second; each command that the host knows advances the
    /// game by frames of this length.
    /// </summary>
    private const float c_FrameTime = 1f / 60;
    private static readonly string[] s_panels = { "MainMenu", "SelectLevelMenu", "SettingsMenu", "FinalMenu" };

    // No arguments: the game. "2d N": the flat view of level N (1 when left out).
    public static void Main(string[] args)
    {
        Scenes.Register();
        if (args.Length > 0 && args[0] == "2d")
        {
            // Set before the scene is loaded, because the level's Awake reads it; a second
            // argument that is not a whole number makes int.Parse throw.
            GameController.s_LevelNumber = args.Length > 1 ? int.Parse(args[1]) : 1;
            SceneManager.LoadScene(Scenes.c_Level2d);
        }
        else
        {
            SceneManager.LoadScene(Scenes.c_Game);
        }
        Engine.Step(0);
        Console.WriteLine(State());
        string line;
        // Reads commands until the input ends; the state line is printed again only after a
        // command that ran.
        while ((line = Console.ReadLine()) != null)
        {
            if (Run(line))
            {
                Console.WriteLine(State());
            }
        }
    }

    // w, a, d, s: that key for one frame; touch X; click NAME; wait SECONDS. False for a command it doesn't know.
    public static bool Run(string command)
    {
        // At most two parts: the command word and everything after the first space, so a name with
        // spaces such as "Main Camera" stays whole.
        string[] words = command.Trim().Split(' ', 2);
        float number = 0;
        // Both readings of the argument are tried up front, and the case guards pick the one that
        // matters; the invariant culture makes "0.5" parse the same on every machine.
        bool hasNumber = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        switch (words[0])
        {
            case "w":
            case "a":
            case "d":
            case "s":
                // "w" becomes "W", the name of KeyCode.W.
                Input.PressKey(Enum.Parse<KeyCode>(words[0].ToUpperInvariant()));
                break;
            case "touch" when hasNumber:
                Input.BeginTouch(number);
                break;
            // Pointer-down on an EventTrigger goes first, then the button's click, in the order
            // that a real press gives them.
            case "click" when target != null && target.GetComponent<Button>() != null:
                EventTrigger trigger = target.GetComponent<EventTrigger>();
                if (trigger != null)
                {
                    trigger.OnPointerDown(new PointerEventData());
                }
                target.GetComponent<Button>().OnPointerClick(new PointerEventData());
                break;
            case "wait" when hasNumber:
                // The loop steps one frame fewer than the rounded count, because the frame after
                // the switch makes up the last one. For example, "wait 0.5" gives Round(30) = 30,
                // so 29 frames here plus that one, 0.5 seconds; "wait 0.01" rounds to 1 and steps
                // only that one frame.
                for (int i = 1; i < Math.Round(number / c_FrameTime); i++)
                {
                    Engine.Step(c_FrameTime);
                }
                break;
            default:
                Console.WriteLine("Unknown command, or no such button showing: " + command);
                return false;
        }
        // Every known command ends with this frame; Engine.Step clears input at its end, so a key
        // press or touch lasts exactly this frame.
        Engine.Step(c_FrameTime);
        return true;
    }

    /// <summary>
    /// One console line. In the flat scene it gives the level with block and cell counts. Otherwise
    /// it gives the level, whichever of the four panels Find returns, the ball's position or
    /// "none", and the block count.
    /// </summary>
    public static string State()
    {
        int blocks = GameObject.FindGameObjectsWithTag("Block").Length;
        if (SceneManager.GetActiveScene().name == Scenes.c_Level2d)
        {
            return "level " + GameController.s_LevelNumber + " | blocks " + blocks + " | cells " + GameObject.FindGameObjectsWithTag("Cell").Length;
        }
        GameObject ball = GameObject.FindGameObjectWithTag("Player");
        return "level " + GameController.s_LevelNumber + " | panels: " + string.Join(" ", s_panels.Where(p => GameObject.Find(p) != null))
            + " | ball " + (ball == null ? "none" : ball.transform.position.ToString()) + " | blocks " + blocks;
    }
}
