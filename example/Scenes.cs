/*
 * Registers a builder for each scene with Engine, so that Engine.Load can run it after clearing
 * the old objects. Four scenes get one object with one script. GameScene lays out two rooms 20
 * units apart, joined by a doorway at x = 10, with the player at 0, a distraction at 4, one enemy
 * in each room, and a mirror with its steam and puzzle at 16. Make records every object in Named,
 * so after a load it holds the new scene's objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, where Unity would load the scenes saved by the editor, and
/// sets the scripts' public fields as the inspector would. Every value of the layout is here.
/// </summary>
public static class Scenes
{
    /// <summary>The objects of the scene last built, by name, for the host's status line.</summary>
    public static readonly Dictionary<string, GameObject> Named = new Dictionary<string, GameObject>();

    /// <summary>
    /// Registering again replaces each builder under the same name, so calling this more than once
    /// is harmless.
    /// </summary>
    public static void Register()
    {
        Only<OpeningSceneScript>("Opening");
        Only<DeathControl>("YouDied");
        Only<BadEndingScript>("BadEnding");
        Only<GoodendgingScript>("GoodEnding");
        Engine.Register("GameScene", Game);
    }

    /// <summary>
    /// Each such scene is one object at x = 0 named after the scene, carrying a script of type T.
    /// </summary>
    static void Only<T>(string scene) where T : MonoBehaviour, new() =>
        Engine.Register(scene, () => Make(scene, 0f).AddComponent<T>());

    /// <summary>
    /// A later object with the same name replaces the earlier one in Named.
    /// </summary>
    static GameObject Make(string name, float x, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name) { tag = tag };
        // The parent is set before the position, so the Transform setter turns x into a local
        // offset from the parent. For example, the Knife at x = 1 on a body at 0 stores local 1.
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3(x, 0f, 0f);
        // SetActive(false) runs before any script is added, so AddComponent skips OnEnable.
        // OnEnable then waits until the object is first set active.
        made.SetActive(active);
        return Named[name] = made;
    }

    /// <summary>
    /// Only BoxCollider2D takes part in the engine's overlap test, so objects without a box never
    /// get trigger messages.
    /// </summary>
    static void Box(GameObject owner, float width, float height) =>
        owner.AddComponent<BoxCollider2D>().size = new Vector2(width, height);

    static void Game()
    {
        Make("Main Camera", 0f, "MainCamera").AddComponent<Camera>();
        var roomA = Make("RoomA", 0f).transform;
        var roomB = Make("RoomB", 20f).transform;

        // A 0.5-wide box meets the player's 1-wide box while their centres are less than 0.75
        // apart, so the player touches it between x = 9.25 and 10.75.
        var doorway = Make("Doorway", 10f);
        Box(doorway, 0.5f, 2f);
        var transition = doorway.AddComponent<Transition>();
        transition.m_left = roomA;
        transition.m_right = roomB;
        transition.m_acc = 20f;
        transition.m_threshold = 0.5f;

        var body = Make("Player", 0f, "Player");
        body.AddComponent<Rigidbody2D>();
        Box(body, 1f, 2f);
        var player = body.AddComponent<Player>();
        player.m_walkSpeed = 3f;
        player.m_runSpeed = 6f;
        player.m_batteryTime = 2f;
        player.m_batteries = 1;
        player.m_timeToRegen = 3f;
        player.m_totalPuzzles = 1;
        player.m_curRoom = roomA;
        // This child keeps its local offset from the body, so the body's x scale mirrors it and
        // the knife with it.
        var sprite = Make("Sprite", 0f, parent: body);
        sprite.AddComponent<Animator>();
        sprite.AddComponent<SpriteRenderer>();
        player.m_playerSprite = sprite.transform;
        player.m_knife = Make("Knife", 1f, "Weapon", body, active: false);
        Box(player.m_knife, 1f, 0.5f);
        player.m_flashlight = Make("Flashlight", 0f, parent: body, active: false);
        var prompt = Make("InteractPrompt", 0f, parent: body, active: false);
        player.m_interactPrompt = prompt;

        var distraction = Make("Distraction", 4f);
        Box(distraction, 1f, 2f);
        distraction.AddComponent<Animator>();
        // The engine's physics only looks at BoxCollider2D, so this capsule sends no trigger
        // messages; the box above does.
        distraction.AddComponent<CapsuleCollider>();
        distraction.AddComponent<Distraction>();

        AddEnemy("EnemyA", -5f, roomA);
        AddEnemy("EnemyB", 26f, roomB);

        var steam = Make("Steam", 16f, active: false);
        var word = steam.AddComponent<MirrorWordPuzzle>();
        word.m_maxScale = new Vector3(2f, 2f, 1f);
        word.m_scaleSpeed = 1f;
        word.m_puzzlePic = new Sprite();

        var puzzle = Make("Puzzle", 16f, active: false);
        puzzle.AddComponent<Text>();
        var fib = puzzle.AddComponent<FibPuzzle>();
        fib.up = KeyCode.UpArrow;
        fib.down = KeyCode.DownArrow;
        fib.left = KeyCode.LeftArrow;
        fib.right = KeyCode.RightArrow;
        fib.submit = KeyCode.Return;
        fib.AnswerText = Make("Answer", 16f, parent: puzzle).AddComponent<Text>();

        var mirror = Make("Mirror", 16f, "Mirror");
        Box(mirror, 1f, 2f);
        var script = mirror.AddComponent<MirrorScript>();
        // The answer follows the hint's rule, since 13 + 21 = 34.
        script.m_hint = "1 1 2 3 5 8 13 21 ?";
        script.m_answer = "34";
        script.m_steam = steam;
        script.m_interactPrompt = prompt;
        script.m_puzzle = puzzle;
    }

    /// <summary>
    /// Both enemies share the walk speed of 2 and differ only in name, start x and home room.
    /// </summary>
    static void AddEnemy(string name, float x, Transform home)
    {
        var body = Make(name, x, "Enemy");
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Animator>();
        body.AddComponent<SpriteRenderer>();
        Box(body, 1f, 2f);
        var enemy = body.AddComponent<Enemy>();
        enemy.m_walkSpeed = 2f;
        enemy.m_npcSprite = body.transform;
        enemy.m_home = home;
    }
}
