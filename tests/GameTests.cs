/*
 * Drives the game end to end through Program.Run's typed commands and checks scene state by path
 * through Engine.Find, which also sees inactive objects. Each test rebuilds its scene from
 * Program.Start. Static state such as engine time and cLevelManager.passType carries over between
 * tests, which is why the assembly turns off parallel runs. Play gets from the menu into a stage's
 * play scene by clicking the stage button, then Fight, then waiting 2.1 seconds, longer than the
 * scene switch takes. The other helpers count spawned items under father and read the player's
 * Animator parameters.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    /// <summary>
    /// Sees inactive objects too, unlike GameObject.Find, so checks can read hidden ones such as
    /// the back menu.
    /// </summary>
    static GameObject Find(string path)
    {
        return Engine.Find(path, true);
    }

    static T Get<T>(string path)
    {
        return Find(path).GetComponent<T>();
    }

    static void Play(int stage)
    {
        Program.Start();
        Run("click Button " + stage + "(Stage)", "click Panel (Story)/Button (Fight)", "wait 2.1");
    }

    static int Items(string tag = null)
    {
        // Counts only direct children of father. Clones keep their prefab's tag, so "item1" counts
        // copies of item1.
        return Find("father").transform.children.Count(t => tag == null || t.tag == tag);
    }

    static object Param(string name)
    {
        // Throws KeyNotFoundException for a parameter that was never set.
        return Get<Animator>("RM").parameters[name];
    }

    [Fact]
    public void StageClickSelectsItsSpawnSettings()
    {
        Program.Start();
        Run("click Button 1(Stage)");
        cLevelManager.cPassType p = cLevelManager.passType;
        // Stage 1 gives index 1, radius 30, three item types, 40 items and no reset of eaten
        // items.
        Assert.Equal(new object[] { 1, 30, 3, 40, false }, new object[] { p.Index, p.iRadius, p.iMaxType, p.iItemMax, p.bReSet });
    }

    [Fact]
    public void StoryPagesTurnByClickAndByThemselves()
    {
        Program.Start();
        // The one-frame wait lets the story panel's scripts, just woken by the click, run Start
        // before the first check.
        Run("click Button 0(Stage)", "wait 0.02");
        Assert.Equal("0-0", Get<UITexture>("Panel (Story)/Texture").mainTexture.name);
        Run("click Panel (Story)/Texture");
        Assert.Equal("0-1", Get<UITexture>("Panel (Story)/Texture").mainTexture.name);
        Run("wait 0.5");
        Assert.Equal("0-2", Get<UITexture>("Panel (Story)/Texture").mainTexture.name);
        Assert.False(Find("Panel (Story)/Button (Run)").activeSelf);
        Run("wait 3");
        Assert.Equal("0-4", Get<UITexture>("Panel (Story)/Texture").mainTexture.name);
        // 720 is the to of the texture's tween set in BuildMenu, so the tween has finished.
        Assert.Equal(720, Find("Panel (Story)/Texture").transform.localPosition.y);
        Assert.True(Find("Panel (Story)/Button (Run)").activeSelf);
        Run("click Panel (Story)/Button (Run)");
        Assert.False(Find("Panel (Story)/Button (Run)").activeSelf);
    }

    [Fact]
    public void FightRunsTheCharactersThenLoadsPlay()
    {
        Program.Start();
        Run("click Button 0(Stage)", "click Panel (Story)/Button (Fight)", "wait 1");
        // One second into the Fight sequence both runners have moved forward on z, RM@run ahead,
        // while the play scene has not loaded yet.
        Assert.True(Find("RM@run").transform.localPosition.z > Find("run").transform.localPosition.z);
        Assert.True(Find("run").transform.localPosition.z > 0);
        Assert.Null(Find("RM"));
        // The play scene arrives through Application.LoadLevel, which loads only at the end of a
        // frame, and it replaces the menu's objects.
        Run("wait 1.1");
        Assert.NotNull(Find("RM"));
        Assert.Null(Find("RM@run"));
    }

    [Fact]
    public void EatingEveryItemEndsTheStageWithTheScore()
    {
        Play(1);
        Assert.Equal(40, Items());
        // The prefabs built in BuildPlay carry neither a BoxCollider nor cEquipItem, yet every
        // spawned copy has both.
        Assert.All(Find("father").transform.children, t => Assert.True(t.GetComponent<BoxCollider>().isTrigger && t.GetComponent<cEquipItem>() != null));
        for (int type = 0; type < 3; type++)
        {
            while (Items("item" + type) > 0)
            {
                Assert.False(Find("Menu (Back)").activeSelf);
                int left = Items();
                // On stage 1 one touch plus one frame removes exactly one item. The path matches
                // the first clone of that type found.
                Run("touch father/item" + type + "(Clone)", "wait 0.02");
                Assert.Equal(left - 1, Items());
            }
        }
        // One more frame is needed before the back menu shows.
        Run("wait 0.02");
        Assert.True(Find("Menu (Back)").activeSelf);
        Run("wait 3");
        Assert.Equal("40", Get<UILabel>("Panel (Score)/O2").text);
        Assert.Equal(0, Find("Panel (Score)").transform.localPosition.y);
    }

    [Fact]
    public void EndlessStageMovesAnEatenItemAndNeverEnds()
    {
        Play(4);
        Transform item = Find("father/item0(Clone)").transform;
        // On stage 4 an eaten item is placed again near the player rather than removed, so the
        // count stays 200 and the item lands within the 250 radius of (1000, 1000).
        Run("move RM 1000 0 1000");
        for (int i = 0; i < 200; i++)
        {
            // No wait between touches, so all 200 arrive within a single frame.
            Run("touch father/item0(Clone)");
        }
        Run("wait 0.02");
        Assert.Equal(200, Items());
        Assert.True(Math.Abs(item.localPosition.x - 1000) <= 250 && Math.Abs(item.localPosition.z - 1000) <= 250);
        Assert.False(Find("Menu (Back)").activeSelf);
    }

    [Fact]
    public void MatchingAndMismatchingHeads()
    {
        Play(4);
        int head = Get<tmpPlayer>("RM").selectHead;
        // The next head index, wrapping around: head 2 gives other 0.
        int other = (head + 1) % 3;
        string[] heads = { "RM/Pyramid_head", "RM/Sphere_head", "RM/cube_head" };
        Assert.Equal(new[] { head }, Enumerable.Range(0, 3).Where(i => Find(heads[i]).activeSelf));

        Run("touch father/item" + head + "(Clone)", "wait 0.02");
        Assert.Equal("1", Get<UILabel>("Panel/Score(Clone)").text);

        Run("touch father/item" + other + "(Clone)", "wait 0.02");
        // A wrong item costs 0.05 of HP, sets hurt and sets RunLevel to 1.
        Assert.Equal(0.95, Get<UISlider>("Panel").value, 3);
        Assert.Equal(true, Param("hurt"));
        Assert.Equal(1, Param("RunLevel"));
        Run("wait 0.5");
        Assert.Equal(false, Param("hurt"));
        Run("wait 1");
        Assert.True(Find(heads[head]).activeSelf);
        Run("wait 0.2");
        // About 1.7 seconds after the mismatch, the head switches to the type just eaten.
        Assert.Equal(new[] { other }, Enumerable.Range(0, 3).Where(i => Find(heads[i]).activeSelf));
        Run("touch father/item" + other + "(Clone)", "wait 0.02");
        // Eating the now-matching type heals back to 1.0, where the slider clamps.
        Assert.Equal(1.0, Get<UISlider>("Panel").value, 3);
        Assert.Equal("1", Get<UILabel>("Panel/Score(Clone)").text);
    }

    [Fact]
    public void ComboSetsTheRunLevel()
    {
        Play(4);
        string item = "touch father/item" + Get<tmpPlayer>("RM").selectHead + "(Clone)";
        int[] levels = new int[101];
        for (int combo = 1; combo <= 100; combo++)
        {
            Run(item);
            levels[combo] = (int)Param("RunLevel");
        }
        // With no waits, each value comes from OnTriggerEnter alone. The run level steps up at
        // combos 5, 20, 50 and 100: combo 4 gives 1, 19 gives 2, 49 gives 3, 99 gives 4 and 100
        // gives 5.
        Assert.Equal(new[] { 1, 2, 2, 3, 3, 4, 4, 5 }, new[] { 4, 5, 19, 20, 49, 50, 99, 100 }.Select(c => levels[c]));
    }

    [Fact]
    public void HungerDrainsHpAndDeathOpensTheBackMenu()
    {
        Play(0);
        Assert.Equal(true, Param("startRun"));
        Run("wait 2");
        // Two seconds of hunger drain 0.05, or 0.025 per second, so a full bar lasts 40 seconds
        // and my_GameTime counts whole seconds.
        Assert.Equal(0.95, Get<UISlider>("Panel").value, 3);
        Assert.Equal(2, Get<cHPmanager>("Panel").my_GameTime);
        Assert.False(Find("Menu (Back)").activeSelf);
        // 44 seconds in all is past the 40 that empty the bar, so the player is dead and the back
        // menu is open.
        Run("wait 42");
        Assert.Equal(0f, Get<UISlider>("Panel").value);
        Assert.Equal(true, Param("Dead"));
        Assert.True(Find("Menu (Back)").activeSelf);
    }

    [Fact]
    public void KeyTCountsTheScorePanelUp()
    {
        Play(0);
        Assert.Equal(1000, Find("Panel (Score)").transform.localPosition.y);
        // The score panel's tween plays from y 1000 to 0 over half a second, well inside the
        // three-second wait.
        Run("key T", "wait 3");
        Assert.Equal(0, Find("Panel (Score)").transform.localPosition.y);
        Assert.Equal(new[] { "400", "234", "565" }, new[] { "S2", "O2", "E2" }.Select(l => Get<UILabel>("Panel (Score)/" + l).text));
    }

    [Fact]
    public void ScorePopUpShowsThenGoesAway()
    {
        Play(0);
        Run("key T", "wait 0.04");
        int value = int.Parse(Get<UILabel>("Panel/Score(Clone)").text);
        Assert.InRange(value, 100, 99999);
        Assert.True(Find("Panel/Score(Clone)").transform.localPosition.y > 150);
        // A second later the pop-up is gone from the scene.
        Run("wait 1");
        Assert.Null(Find("Panel/Score(Clone)"));
    }

    [Fact]
    public void LifeBarDrainsUntilEmpty()
    {
        Play(0);
        UISlider life = Get<UISlider>("Sprite (up)");
        float start = life.value;
        Run("wait 1");
        Assert.Equal(start - 0.1, life.value, 3);
        Run("key A", "wait 0.04");
        // Over these two frames the drain of 0.1 per second takes 0.004, so key A must have added
        // 0.02 to end 0.016 up.
        Assert.Equal(start - 0.1 + 0.016, life.value, 3);
        Run("wait 11");
        Assert.Equal(0f, life.value);
    }

    static void AssertAround(Vector3[] tiles, float x, float z)
    {
        // Cell indexes truncate toward zero: x = -160 gives -1, so the expected x values are -300,
        // -150 and 0, and z = -310 gives -2, so the expected z values are -450, -300 and -150.
        // Both sides are sorted, so tile order does not matter.
        int iX = (int)x / 150, iZ = (int)z / 150;
        var cells = from dx in new[] { -1, 0, 1 } from dz in new[] { -1, 0, 1 } select ((iX + dx) * 150f, (iZ + dz) * 150f);
        Assert.Equal(cells.OrderBy(c => c), tiles.Select(v => (v.x, v.z)).OrderBy(c => c));
    }

    [Fact]
    public void GroundFollowsItsObject()
    {
        Play(0);
        // One frame lets the tiles follow the player to (150, -300).
        Run("move RM 150 0 -300", "wait 0.02");
        AssertAround(Enumerable.Range(0, 9).Select(i => Find("Ground " + i).transform.localPosition).ToArray(), 150, -300);
    }

    [Fact]
    public void GroundPhasesOnBothAxes()
    {
        // getTilePos is called directly with no frames run, including a walk into negative
        // coordinates on both axes.
        cGroundManager ground = new GameObject("Ground").AddComponent<cGroundManager>();
        float[,] walk = { { 150, 150 }, { 300, 300 }, { 450, 450 }, { 600, 600 }, { 1350, -900 }, { -160, -310 } };
        for (int i = 0; i < walk.GetLength(0); i++)
        {
            AssertAround(ground.getTilePos(walk[i, 0], walk[i, 1]), walk[i, 0], walk[i, 1]);
        }
    }

    [Fact]
    public void NarrowScreenRaisesManualHeight()
    {
        Program.Start();
        // A 360 by 720 screen must lift manualHeight to 1440 after one frame, and the usual 1280
        // by 720 must bring it back to 720.
        Run("screen 360 720", "wait 0.02");
        Assert.Equal(1440, Get<UIRoot>("UI Root").manualHeight);
        Run("screen 1280 720", "wait 0.02");
        Assert.Equal(720, Get<UIRoot>("UI Root").manualHeight);
    }

    [Fact]
    public void PressShrinksAButtonAndReleaseRestoresIt()
    {
        Program.Start();
        Run("press Button 3(Stage)");
        // Press scales x and y to 0.9 and leaves z at 1. The click's release then restores 1.
        Assert.Equal("(0.9, 0.9, 1.0)", Find("Button 3(Stage)").transform.localScale.ToString());
        Run("click Button 3(Stage)");
        Assert.Equal("(1.0, 1.0, 1.0)", Find("Button 3(Stage)").transform.localScale.ToString());
    }

    [Fact]
    public void SkyIsSetLevelEveryFrame()
    {
        Play(0);
        Run("turn RM/Sky 10 20 30", "wait 0.02");
        // One frame after the sky is turned, its rotation is back to zero.
        Assert.Equal("(0.0, 0.0, 0.0)", Find("RM/Sky").transform.eulerAngles.ToString());
    }

    [Theory]
    [InlineData(0, 5)]
    [InlineData(1, 4)]
    [InlineData(2, 3)]
    [InlineData(3, 2)]
    [InlineData(4, 0)]
    public void EachStageShowsItsOwnPages(int stage, int pages)
    {
        Program.Start();
        Run("click Button " + stage + "(Stage)", "wait 0.02");
        for (int page = 0; page < pages; page++)
        {
            Assert.Equal(stage + "-" + page, Get<UITexture>("Panel (Story)/Texture").mainTexture.name);
            Assert.False(Find("Panel (Story)/Button (Run)").activeSelf);
            Run("click Panel (Story)/Texture");
        }
        // Stage 4 has no pages, so the texture is disabled and the Run button shows at once.
        Assert.Equal(pages > 0, Get<UITexture>("Panel (Story)/Texture").enabled);
        Assert.True(Find("Panel (Story)/Button (Run)").activeSelf);
    }

    [Theory]
    [InlineData(0, 20, 2, 20)]
    [InlineData(1, 30, 3, 40)]
    [InlineData(2, 60, 3, 20)]
    [InlineData(3, 120, 3, 20)]
    [InlineData(4, 250, 3, 200)]
    public void EachStageSpawnsItsItems(int stage, int radius, int types, int total)
    {
        Play(stage);
        Assert.Equal(total, Items());
        Assert.Equal(total, Enumerable.Range(0, types).Sum(type => Items("item" + type)));
        // The player starts at the origin, so every item lies within the stage's radius of it on x
        // and z.
        Assert.All(Find("father").transform.children, t => Assert.True(Math.Abs(t.localPosition.x) <= radius && Math.Abs(t.localPosition.z) <= radius));
    }

    [Fact]
    public void ItemsSpawnAroundThePlayersPosition()
    {
        Play(0);
        Run("move RM 1000 3 -1000");
        // init called directly after the move spawns another 20 items around the player's x and z
        // at y -2.
        Get<cEquipManager>("Spawner").init();
        Assert.Equal(20, Find("father").transform.children.Count(t => Math.Abs(t.localPosition.x - 1000) <= 20 && t.localPosition.y == -2 && Math.Abs(t.localPosition.z + 1000) <= 20));
    }

    [Fact]
    public void MistypedNameIsToldAndPlayGoesOn()
    {
        StringWriter output = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(output);
        Console.SetIn(new StringReader("click Button 9(Stage)\nclick Button 2(Stage)\n"));
        // Main reads both lines, then returns at end of input. The first line fails with a
        // message, and the second still selects stage 2.
        Program.Main();
        Console.SetOut(stdout);
        Assert.Contains("no object Button 9(Stage)", output.ToString());
        Assert.Equal(2, cLevelManager.passType.Index);
    }
}
