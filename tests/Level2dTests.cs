/*
 * Tests the 2D level scene; each case starts a fresh level with Play.Launch, then checks tagged
 * object counts, the screenshot file the "s" command writes, or cells built directly by
 * LevelBuilder2d.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class Level2dTests
{
    [Fact]
    public void View_ShowsEachBlockTheCornerWallsAndTheGrid()
    {
        Play.Launch(3, Scenes.c_Level2d);
        // Blocks counts every "Block"-tagged object, so the expected total is the level's blocks
        // plus four.
        Assert.Equal(7 + 4, Play.Blocks);
        Assert.Equal(25, GameObject.FindGameObjectsWithTag("Cell").Length);
        Play.Launch(7, Scenes.c_Level2d);
        Assert.Equal(11 + 4, Play.Blocks);
    }

    [Fact]
    public void Screenshot_IsSavedUnderTheLevelsNumber()
    {
        Play.Launch(3, Scenes.c_Level2d);
        // If nothing printed matches, Value is empty and File.Exists fails the test; on a match
        // the file is deleted afterwards.
        string path = Regex.Match(Play.Output("s"), @"Screens/level_3_\d+\.png").Value;
        Assert.True(File.Exists(path));
        File.Delete(path);
    }

    [Fact]
    public void BuildCell_HoldsTheBlockAtTheCellsPlace()
    {
        Play.Launch(3, Scenes.c_Level2d);
        GameObject cell = GameObject.Find("LevelBuilder2d").GetComponent<LevelBuilder2d>().BuildCell(1, new Vector2Int(1, 2));
        GameObject block = GameObject.FindGameObjectsWithTag("Block").Single(b => b.transform.parent == cell.transform);
        Assert.Equal("DefaultBlock(Clone)", block.name);
        Assert.True(block.transform.position == new Vector3(0, 1, 0));
        // This builds a second cell at the same grid place, so the block is picked as a child of
        // this new cell.
        cell = GameObject.Find("LevelBuilder2d").GetComponent<LevelBuilder2d>().BuildCell(17, new Vector2Int(1, 2));
        block = GameObject.FindGameObjectsWithTag("Block").Single(b => b.transform.parent == cell.transform);
        Assert.Equal("SolidDoubleJumpBlock(Clone)", block.name);
    }
}
