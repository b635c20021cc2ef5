// The host's part of the game: registers the scene builders, loads the title, then plays frames
// from typed keys on the plain stand-in for the Unity engine.
// Each input line names the keys held (KeyCode names) and, optionally last, a number of frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
Engine.Load("Opening");
Console.WriteLine(Status());
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
    if (words.Count > 0 && uint.TryParse(words[^1], out var frames)) words.RemoveAt(words.Count - 1);
    else frames = 1;
    var unknown = words.FirstOrDefault(word => !Enum.GetNames<KeyCode>().Contains(word));
    if (unknown != null)
    {
        Console.WriteLine($"cannot read \"{line}\": {unknown} is no key; give KeyCode names, then a number of frames");
        continue;
    }
    var keys = words.Select(Enum.Parse<KeyCode>).ToArray();
    for (var i = 0; i < frames; i++) Engine.Frame(keys);
    Console.WriteLine(Status());
}

static string Status()
{
    if (Engine.Scene != "GameScene") return Engine.Scene;
    var player = Scenes.Named["Player"].GetComponent<Player>();
    return $"GameScene x={player.transform.position.x:0.00} health={player.m_health} batteries={player.m_batteries}"
        + $" room={player.m_curRoom.name} camera={Camera.main.transform.position.x:0.00}"
        + $" answer={Scenes.Named["Answer"].GetComponent<Text>().text} flashlight={Out(player.m_flashlight)}"
        + $" knife={Out(player.m_knife)} puzzle={Out(Scenes.Named["Puzzle"])} hostile={Enemy._hostile}";
}

static string Out(GameObject thing) => thing.activeSelf ? "out" : "-";
