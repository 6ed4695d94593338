using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does Unity's part: the scene, in code, with every inspector value that brain reads, and the commands
/// that step it.
/// </summary>
public static class Scene
{
    public static brain Create(int width, int height)
    {
        Screen.width = width;
        Screen.height = height;
        var files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data"), "*.txt").Order(StringComparer.Ordinal).ToArray();
        var names = files.Select(Path.GetFileNameWithoutExtension).ToArray();
        return new brain
        {
            dbArray = files.Select(file => new TextAsset(File.ReadAllText(file))).ToArray(),
            catNames = names,
            catQuestion = names,
            selectedCats = files.Select(file => true).ToArray(),
            startscore = new int[2],
            countDownTime = 10,
            background = new Texture2D(),
            style = new GUISkin { customStyles = Enumerable.Range(0, 15).Select(i => new GUIStyle()).ToArray() },
            countdownStyle = new GUIStyle(),
            sAudio = new[] { "unused", "right", "wrong", "beep" }.Select(name => new AudioClip { name = name }).ToArray(),
            musicGO = new GameObject(),
            ads = new AdMobPlugin()
        };
    }

    /// <summary>
    /// Runs one command: `tap X Y` (screen pixels from the top left), `escape`, `pause` or `wait S`
    /// (seconds). An input is followed by one plain frame, which shows what it did. False when unknown.
    /// </summary>
    public static bool Command(brain game, string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var culture = CultureInfo.InvariantCulture;
        if (words.Length == 3 && words[0] == "tap" && float.TryParse(words[1], culture, out var x) && float.TryParse(words[2], culture, out var y))
            Engine.Frame(game, new Event { type = EventType.MouseDown, mousePosition = new Vector2(x, y) });
        else if (words.Length == 1 && words[0] == "escape")
            Engine.Frame(game, Event.KeyboardEvent("escape"));
        else if (words.Length == 1 && words[0] == "pause")
        {
            Engine.Send(game, "OnApplicationPause", true);
            Engine.Send(game, "OnApplicationPause", false);
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], culture, out var seconds))
        {
            Engine.Wait(game, seconds);
            return true;
        }
        else
            return false;
        if (!Application.quitRequested)
            Engine.Frame(game);
        return true;
    }
}
