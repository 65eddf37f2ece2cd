using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Talteto;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    private static Transform Camera
    {
        get { return GameObject.Find("Main Camera").transform; }
    }

    [Fact]
    public void Play_FinishingALevelStoresItAndLoadsTheNextBehindTheMenu()
    {
        Play.Launch(1);
        Assert.True(Play.Shows("MainMenu"));
        Play.Run("w", "wait 0.25");
        Assert.False(Play.Shows("Menu"));
        Assert.Equal(-1f, Play.Ball.transform.position.z, 3);
        Assert.InRange(Camera.position.y, 4.1f, 4.7f);
        Play.Moves("w", "w", "w");
        Assert.Equal(1, GameData.GetData(DataKey.LevelFinished));
        Assert.Equal(2, GameController.s_LevelNumber);
        Assert.True(Play.Shows("MainMenu"));

        // A level finished again stores nothing lower.
        GameData.SetData(DataKey.LevelFinished, 3);
        GameController.s_LevelNumber = 1;
        Play.Reload();
        Play.Moves("w", "w", "w", "w");
        Assert.Equal(3, GameData.GetData(DataKey.LevelFinished));
    }

    [Fact]
    public void Steer_TouchesAndKeysTurnAQuarterAndJump()
    {
        Play.Launch(3);
        Play.Moves("touch 100", "touch 1000", "touch 100", "touch 700", "touch 100", "touch 100");
        Assert.Equal(3, GameData.GetData(DataKey.LevelFinished));
        Play.Moves("w", "w", "d", "w", "w", "a", "w");
        Assert.Equal(4, GameData.GetData(DataKey.LevelFinished));
    }

    [Fact]
    public void JumpBuffer_OnlyTheFirstMoveOfTheSecondHalfRunsAfterTheLanding()
    {
        Play.Launch(1);
        Play.Run("w", "wait 0.03", "w", "wait 0.25");
        Assert.Equal(-1f, Play.Ball.transform.position.z, 3);
        Play.Run("w", "wait 0.12", "w", "d", "wait 0.3");
        Assert.Equal(1f, Play.Ball.transform.position.z, 3);
        Assert.Equal(0f, Play.Ball.transform.position.x, 3);
    }

    [Fact]
    public void Camera_TurnsBehindTheBall()
    {
        Play.Launch(2);
        Play.Moves("w", "w");
        Assert.Equal(45f, Camera.localEulerAngles.y);
        Play.Run("a", "wait 0.45");
        Assert.Equal(270f, Play.Ball.transform.localEulerAngles.y);
        Assert.Equal(225f, Camera.localEulerAngles.y);
    }

    [Fact]
    public void Fail_RetriesTheSameLevelWithoutTheMenuAndSolidBlocksStay()
    {
        Play.Launch(3);
        Play.Moves("w", "d", "w", "a");
        Assert.Equal(6, Play.Blocks);
        Assert.True(Play.Shows("SolidBlock(Clone)"));

        Play.Run("wait 1");
        Assert.Equal(7, Play.Blocks);
        Assert.Equal(-2f, Play.Ball.transform.position.z, 3);
        Assert.Equal(3, GameController.s_LevelNumber);
        Assert.False(Play.Shows("Menu"));
        Assert.Equal(4.8f, Camera.position.y);

        Play.Run("a", "wait 0.3");
        Assert.Equal(0f, Play.Ball.transform.localEulerAngles.y);
        Assert.Equal(7, Play.Blocks);
    }

    [Fact]
    public void Ads_EveryFifthFailedTryShowsOneUnlessNoAdIsStored()
    {
        Play.Launch(1);
        string[] tenFails = Enumerable.Repeat(new[] { "a", "wait 0.3" }, 10).SelectMany(c => c).ToArray();
        Assert.Equal(2, Regex.Matches(Play.Output(tenFails), "Interstitial").Count);
        GameData.SetData(DataKey.NoAd, 1);
        Assert.DoesNotContain("Interstitial", Play.Output(tenFails));
    }

    [Fact]
    public void Menu_SwitchesPanelsSoundShareRateAndSettingsButtons()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            Play.Launch(1);
            Play.Run("click Settings");
            Assert.True(Play.Shows("SettingsMenu"));
            Assert.False(Play.Shows("MainMenu"));
            Assert.False(Play.Shows("Restore"));
            Assert.False(Play.Shows("VK"));
            Assert.Equal(0f, GameObject.Find("Buttons").transform.position.y);
            Play.Run("click Sound");
            Assert.Equal(0f, AudioListener.volume);
            Assert.True(Play.Shows("SoundOff"));
            Play.Run("click Sound");
            Assert.Equal(1f, AudioListener.volume);
            Assert.False(Play.Shows("SoundOff"));
            Play.Run("click Back", "click Levels");
            Assert.True(Play.Shows("SelectLevelMenu"));
            Play.Run("click Back");
            Assert.Contains(Constants.IOS_APP_LINK, Play.Output("click Share"));
            Assert.Contains(Constants.ANDROID_APP_LINK, Play.Output("click RateUs"));

            CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
            Play.Reload();
            Play.Run("click Settings");
            Assert.True(Play.Shows("VK"));
            Assert.Equal(-50f, GameObject.Find("Buttons").transform.position.y);
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void FinalMenu_ShowsOnceAfterTheLastLevel()
    {
        Play.Launch(12);
        GameData.SetData(DataKey.LevelFinished, 11);
        Play.Moves("w", "d", "w", "w", "a", "w", "a", "w", "w", "w", "d", "w", "d", "w", "w", "a");
        Assert.Equal(12, GameData.GetData(DataKey.LevelFinished));
        Assert.Equal(12, GameController.s_LevelNumber);
        Assert.True(Play.Shows("FinalMenu"));
        Play.Run("click Back");
        Assert.True(Play.Shows("MainMenu"));

        // The game opens on the first level not finished, the last at most.
        GameController.s_LevelNumber = 0;
        Play.Reload();
        Assert.Equal(12, GameController.s_LevelNumber);
        Assert.False(Play.Shows("FinalMenu"));
    }

    [Fact]
    public void LevelSelect_LocksLevelsPastTheNextAndLoadsTheChosenOne()
    {
        Play.Launch(1);
        GameData.SetData(DataKey.LevelFinished, 2);
        Play.Run("click Levels");
        Assert.Equal("3", GameObject.Find("Number3").GetComponent<Text>().text);
        Assert.False(Play.Shows("Lock3"));
        Assert.False(Play.Shows("Number4"));
        Assert.True(Play.Shows("Lock4"));
        Play.Run("click Level3");
        Assert.Equal(3, GameController.s_LevelNumber);
        Assert.True(Play.Shows("MainMenu"));
        Assert.Equal(7, Play.Blocks);
    }

    [Fact]
    public void NoAds_FailsUnpaidAndOnceApprovedDisablesTheButtonForGood()
    {
        Play.Launch(1);
        Assert.Contains("OnPurchaseFailed", Play.Output("click NoAds"));
        Assert.Equal(0, GameData.GetData(DataKey.NoAd));
        Assert.True(GameObject.Find("NoAds").GetComponent<Button>().interactable);

        Store.s_approvePurchases = true;
        Play.Run("click NoAds");
        Assert.Equal(1, GameData.GetData(DataKey.NoAd));
        Assert.False(GameObject.Find("NoAds").GetComponent<Button>().interactable);
        Play.Reload();
        Assert.False(GameObject.Find("NoAds").GetComponent<Button>().interactable);
    }

    [Fact]
    public void Tutorial_TipsFollowTheBallOnLevelOneOnly()
    {
        Play.Launch(1);
        Assert.True(Play.Shows("Tip1"));
        Play.Moves("w");
        Assert.True(Play.Shows("Tip2"));
        Assert.False(Play.Shows("Tip1"));
        Play.Moves("w");
        Assert.True(Play.Shows("Tip3"));
        Play.Moves("w");
        Assert.False(Play.Shows("Tip3"));

        Play.Launch(2);
        Play.Moves("w");
        Assert.False(Play.Shows("Tip1") || Play.Shows("Tip2"));
    }

    [Fact]
    public void ClickSound_PlaysAShortLivedSourceOnPointerDown()
    {
        Play.Launch(1);
        Play.Run("click Settings");
        Assert.True(GameObject.Find("TempAudio").GetComponent<AudioSource>().isPlaying);
        Play.Run("wait 0.1");
        Assert.False(Play.Shows("TempAudio"));
    }

    [Fact]
    public void Sky_MeshFollowsItsGradient()
    {
        Play.Launch(1);
        GradientSkyObject sky = GameObject.Find("Sky").GetComponent<GradientSkyObject>();
        Mesh mesh = sky.meshFilter.sharedMesh;
        Assert.Equal(4, mesh.vertices.Length);
        Assert.Equal(sky.gradient.colorKeys[1].color, mesh.colors[3]);
        Play.Run("wait 0");
        Assert.Same(mesh, sky.meshFilter.sharedMesh);

        sky.gradient.colorKeys[0].color = new Color(1, 0, 0);
        Play.Run("wait 0");
        Assert.Equal(1f, sky.meshFilter.sharedMesh.colors[0].r);
    }

    [Fact]
    public void Levels_EachLoadsWithOneStartOneFinishAndTheBall()
    {
        for (int level = 1; level <= Constants.MAX_LEVEL; level++)
        {
            Play.Launch(level);
            GameObject[] blocks = GameObject.FindGameObjectsWithTag("Block");
            Assert.Single(blocks, b => b.name == "StartBlock(Clone)");
            Assert.Single(blocks, b => b.name == "FinishBlock(Clone)");
            Assert.NotNull(Play.Ball);
        }
    }
}
