using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the host starts and runs it.
static class Play
{
    // A fresh start of the program on the given level (0: the game chooses), with nothing stored.
    public static void Launch(int level, string scene = Scenes.c_Game)
    {
        PlayerPrefs.DeleteAll();
        GameController.s_LevelNumber = level;
        GameController.s_ShowMenu = true;
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Store.s_approvePurchases = false;
        AudioListener.volume = 1;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Step(0);
    }

    public static void Reload()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Engine.Step(0);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.True(Program.Run(command), command);
        }
    }

    // Each move, then a little more than a jump.
    public static void Moves(params string[] moves)
    {
        foreach (string move in moves)
        {
            Run(move, "wait 0.25");
        }
    }

    public static bool Shows(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static GameObject Ball
    {
        get { return GameObject.FindGameObjectWithTag("Player"); }
    }

    public static int Blocks
    {
        get { return GameObject.FindGameObjectsWithTag("Block").Length; }
    }

    // What the program printed while the commands ran.
    public static string Output(params string[] commands)
    {
        StringWriter writer = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(writer);
        try
        {
            Run(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return writer.ToString();
    }
}
