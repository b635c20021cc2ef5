/*
 * Drives whole scenes through Engine.Frame and checks the scripts' results through Scenes.Named.
 * Every test begins with a Load, which re-registers the builders and rebuilds the scene, so tests
 * share no objects. They do share static fields such as Enemy._hostile, which tests set directly.
 * Helpers such as WalkToMirror, OpenPuzzle and Answer34 chain frames in a fixed order, so later
 * steps rely on positions that earlier frames produced. Most frame counts come from Time.deltaTime
 * of 1/60 s and the speeds and times set in Scenes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job played through the host's scene builders and the engine's frame loop.</summary>
public class GameTests
{
    /// <summary>
    /// Looks the player up in the scene built last, so it is only valid after a GameScene load.
    /// </summary>
    static Player Player => Scenes.Named["Player"].GetComponent<Player>();
    static GameObject Named(string name) => Scenes.Named[name];
    static float X(string name) => Named(name).transform.position.x;

    static void Load(string scene)
    {
        Scenes.Register();
        Engine.Load(scene);
    }

    static void Run(int frames, params KeyCode[] keys)
    {
        for (var i = 0; i < frames; i++) Engine.Frame(keys);
    }

    /// <summary>
    /// GetKeyDown is true only when a key was not held in the frame before. The empty frame after
    /// each press lets the next press count again.
    /// </summary>
    static void Press(KeyCode key, int times = 1)
    {
        for (var i = 0; i < times; i++)
        {
            Engine.Frame(key);
            Engine.Frame();
        }
    }

    // Runs right through the doorway into the mirror's trigger.
    static void WalkToMirror()
    {
        Load("GameScene");
        // A running speed of 6 gives 0.1 units a frame, so 152 frames cover 15.2 units. The
        // mirror's box at 16 meets the player's box once x passes 15.
        Run(152, KeyCode.D, KeyCode.LeftShift);
    }

    static void OpenPuzzle()
    {
        WalkToMirror();
        // E is released in the next frame, so a later E counts as a new press.
        Engine.Frame(KeyCode.E);
        Engine.Frame();
    }

    static void Answer34()
    {
        // The digits start at 0, so three presses make the first digit 3. After RightArrow selects
        // the second digit, four presses make it 4, and Return submits 34.
        Press(KeyCode.UpArrow, 3);
        Engine.Frame(KeyCode.RightArrow);
        Press(KeyCode.UpArrow, 4);
        Engine.Frame(KeyCode.Return);
    }

    [Fact]
    public void TitleStartsTheGameOnFire1OrQ()
    {
        Load("Opening");
        Engine.Frame(KeyCode.LeftControl);
        Assert.Equal("GameScene", Engine.Scene);
        Load("Opening");
        Engine.Frame(KeyCode.Q);
        Assert.Equal("GameScene", Engine.Scene);
    }

    [Fact]
    public void WalksRunsAndTurns()
    {
        Load("GameScene");
        Run(60, KeyCode.D);
        // 60 frames at a walk speed of 3 give 3 units.
        Assert.Equal(3f, X("Player"), 3);
        Run(30, KeyCode.D, KeyCode.LeftShift);
        Assert.Equal(6f, X("Player"), 3);
        Run(60, KeyCode.A);
        Assert.Equal(3f, X("Player"), 3);
        // A scale of -1 marks the player as facing left.
        Assert.Equal(-1f, Player.transform.localScale.x);
        // LeftAlt is Fire2, and the test expects it to run as LeftShift does: 30 frames cover 3
        // units.
        Run(30, KeyCode.D, KeyCode.LeftAlt);
        Assert.Equal(6f, X("Player"), 3);
        Run(30, KeyCode.A, KeyCode.LeftAlt);
        Assert.Equal(3f, X("Player"), 3);
    }

    [Fact]
    public void FlashlightBurnsBatteries()
    {
        Load("GameScene");
        Engine.Frame(KeyCode.Q);
        Assert.True(Player.m_flashlight.activeSelf);
        Assert.Equal(0, Player.m_batteries);
        // A battery time of 2 s lasts 120 frames, so the light is off after these 125 frames plus
        // the first one. With no batteries left, Q no longer lights it.
        Run(125, KeyCode.Q);
        Assert.False(Player.m_flashlight.activeSelf);
        Engine.Frame();
        Assert.False(Player.m_flashlight.activeSelf);
        Engine.Frame(KeyCode.Q);
        Assert.False(Player.m_flashlight.activeSelf);
    }

    [Fact]
    public void KnifeHitKnocksAnEnemyDownAndTurnsThemHostile()
    {
        Load("GameScene");
        // 70 frames at 3 per second leave the player at -3.5, facing left. The knife's local x of
        // 1 then sits at -4.5, which overlaps EnemyA's box, built at -5.
        Run(70, KeyCode.A);
        Engine.Frame(KeyCode.E);
        Assert.True(Player.m_knife.activeSelf);
        Engine.Frame(KeyCode.E);
        Assert.Equal(-5f, Named("EnemyA").transform.position.y);
        Assert.False(Named("EnemyA").GetComponent<Enemy>().enabled);
        Assert.True(Enemy._hostile);
    }

    [Fact]
    public void HealthRegainsOneAfterTheRegenTime()
    {
        Load("GameScene");
        // One frame runs every Start before the field is changed.
        Engine.Frame();
        Player.m_health = 4;
        Run(170);
        // A regen time of 3 s is 180 frames: not reached after 171 frames, passed after 186.
        Assert.Equal(4, Player.m_health);
        Run(15);
        Assert.Equal(5, Player.m_health);
    }

    [Fact]
    public void EnemiesChaseAndHurt()
    {
        Load("GameScene");
        Engine.Frame();
        Enemy._hostile = true;
        Run(60);
        // 60 frames at a walk speed of 2 move EnemyA from -5 to -3. EnemyB stays put in the other
        // room.
        Assert.Equal(-3f, X("EnemyA"), 2);
        Assert.Equal(26f, X("EnemyB"));
        Run(70);
        Assert.Equal(4, Player.m_health);

        // A new contact at one health is death.
        Player.m_health = 1;
        Run(40, KeyCode.D);
        Run(30, KeyCode.A);
        Assert.Equal("YouDied", Engine.Scene);

        // While a puzzle is open every enemy chases, and its contact fails the puzzle.
        OpenPuzzle();
        // Frames run until the puzzle closes, capped at 400 so a puzzle that never closes fails
        // the assertion instead of looping forever.
        for (var i = 0; i < 400 && Named("Puzzle").activeSelf; i++) Engine.Frame();
        Assert.False(Named("Puzzle").activeSelf);
        Assert.False(Named("Steam").activeSelf);
        Assert.Equal(3, Player.m_health);

        // Once it is closed, enemies that are not hostile stop.
        var enemyB = X("EnemyB");
        Run(60);
        Assert.Equal(enemyB, X("EnemyB"));
        Assert.Equal(3, Player.m_health);
    }

    [Fact]
    public void DoorwaySlidesTheCameraToTheNextRoom()
    {
        Load("GameScene");
        // 110 frames at 0.1 units take the player to x = 11, past the doorway. The idle frames
        // then give the camera time to finish its slide.
        Run(110, KeyCode.D, KeyCode.LeftShift);
        Run(150);
        Assert.Equal(20f, Camera.main.transform.position.x);
        Assert.Equal("RoomB", Player.m_curRoom.name);
        // Running back 3 units to x = 8 crosses the doorway's box again on the way to RoomA.
        Run(30, KeyCode.A, KeyCode.LeftShift);
        Run(150);
        Assert.Equal(0f, Camera.main.transform.position.x);
        Assert.Equal("RoomA", Player.m_curRoom.name);
    }

    [Fact]
    public void MirrorOpensItsPuzzleAndFreezesThePlayer()
    {
        WalkToMirror();
        Assert.True(Named("InteractPrompt").activeSelf);
        Assert.Equal("1 1 2 3 5 8 13 21 ?", Named("Puzzle").GetComponent<Text>().text);
        Assert.Equal("34", Named("Puzzle").GetComponent<FibPuzzle>().ans);
        Engine.Frame(KeyCode.E);
        Assert.True(Named("Puzzle").activeSelf);
        Assert.True(Named("Steam").activeSelf);
        Assert.False(Player.m_knife.activeSelf);
        var x = X("Player");
        Run(10, KeyCode.D);
        Assert.Equal(x, X("Player"));
    }

    [Fact]
    public void SteamGrowsThenShowsThePuzzleOnce()
    {
        var log = new StringWriter();
        var engineLog = Console.Error;
        // print goes through Debug.Log to standard error, so capturing it here counts how often
        // the puzzle is displayed.
        Console.SetError(log);
        try
        {
            OpenPuzzle();
            Run(60);
        }
        finally
        {
            Console.SetError(engineLog);
        }
        Assert.True(Named("Steam").transform.localScale.x >= 2f);
        Assert.Single(log.ToString().Split('\n'), line => line.Trim() == "display puzzle");
    }

    [Fact]
    public void PuzzleDigitsWrapAndTheAnswerIsChecked()
    {
        OpenPuzzle();
        var answer = Named("Answer").GetComponent<Text>();
        Press(KeyCode.DownArrow);
        Assert.Equal("90", answer.text);
        Press(KeyCode.UpArrow);
        Engine.Frame(KeyCode.RightArrow);
        Press(KeyCode.DownArrow);
        Assert.Equal("09", answer.text);
        Engine.Frame(KeyCode.LeftArrow);
        Press(KeyCode.UpArrow);
        Assert.Equal("19", answer.text);

        Engine.Frame(KeyCode.Return);
        Assert.Equal(4, Player.m_health);
        Assert.False(Named("Steam").activeSelf);
        Assert.False(Named("Puzzle").activeSelf);

        // Right, but not yet the last puzzle: the mirror goes and the game goes on.
        OpenPuzzle();
        // Raising the total means this right answer is not the last one, so no ending loads.
        Player.m_totalPuzzles = 2;
        Answer34();
        Engine.Frame();
        Assert.Equal(3, Player.m_batteries);
        Assert.False(Named("InteractPrompt").activeSelf);
        Assert.False(Named("Puzzle").activeSelf);
        Assert.Equal("GameScene", Engine.Scene);
    }

    [Fact]
    public void LastPuzzleEndsTheGame()
    {
        OpenPuzzle();
        Answer34();
        Assert.Equal("GoodEnding", Engine.Scene);
        Engine.Frame(KeyCode.LeftControl);
        Assert.Equal("Opening", Engine.Scene);

        OpenPuzzle();
        Enemy._hostile = true;
        Answer34();
        Assert.Equal("BadEnding", Engine.Scene);
        Engine.Frame(KeyCode.LeftControl);
        Assert.Equal("Opening", Engine.Scene);
    }

    [Fact]
    public void FailedPuzzleAtOneHealthIsDeath()
    {
        OpenPuzzle();
        Player.m_health = 1;
        // The answer is still 00, so Return fails the puzzle. Q is held in the same frame, so the
        // death screen sees no new press until Q is released and pressed again.
        Engine.Frame(KeyCode.Return, KeyCode.Q);
        Assert.Equal("YouDied", Engine.Scene);
        Engine.Frame(KeyCode.Q);
        Assert.Equal("YouDied", Engine.Scene);
        Engine.Frame();
        Engine.Frame(KeyCode.Q);
        Assert.Equal("Opening", Engine.Scene);
        // Q is still held from the frame that loaded Opening, so it does not count as a new press.
        Engine.Frame(KeyCode.Q);
        Assert.Equal("Opening", Engine.Scene);
    }

    [Fact]
    public void DistractionLooksAtThePlayerInsideIt()
    {
        Load("GameScene");
        var animator = Named("Distraction").GetComponent<Animator>();
        // 70 frames at 3 per second put the player at 3.5, inside the Distraction's box at 4.
        // After 40 more frames the player is at 5.5, outside it.
        Run(70, KeyCode.D);
        Assert.True(animator.GetBool("lookat"));
        Engine.Frame(KeyCode.E);
        Assert.True(animator.GetBool("activate"));
        Run(40, KeyCode.D);
        Assert.False(animator.GetBool("lookat"));
    }
}
