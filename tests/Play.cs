using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// brain keeps its state in static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scene on a 1080x1920 screen with the example's commands.</summary>
static class Play
{
    public const string Gear = "tap 1000 150", TopLeft = "tap 80 150", SliderLeft = "tap 180 620";

    public static StringWriter output;

    static readonly Dictionary<string, string> answers = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data"))
        .SelectMany(file => File.ReadAllText(file).Split("\r\n")).Select(line => line.Split('\t')).ToDictionary(cells => cells[2], cells => cells[3]);

    // brain's and drawgui's static fields as they are at launch, read before any test has changed them.
    static readonly (FieldInfo field, object value)[] launch = new[] { typeof(brain), typeof(drawgui) }
        .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public)).Select(field => (field, field.GetValue(null))).ToArray();

    /// <summary>A new scene, with the static fields set back as at launch, after its first frame.</summary>
    public static brain Start()
    {
        foreach (var (field, value) in launch)
            field.SetValue(null, value);
        Application.quitRequested = false;
        Console.SetOut(output = new StringWriter());
        var game = Scene.Create(1080, 1920);
        Engine.Frame(game);
        return game;
    }

    /// <summary>A new game at its first question; setup runs on the menu before PLAY.</summary>
    public static brain Game(Action<brain> setup = null)
    {
        var game = Start();
        setup?.Invoke(game);
        Tap(game, 0, "PLAY");
        Do(game, "wait 3.1");
        return game;
    }

    public static void ThreeRounds(brain game)
    {
        Do(game, Gear);
        Do(game, SliderLeft);
        Do(game, TopLeft);
    }

    public static void Do(brain game, string command) => Assert.True(Scene.Command(game, command));

    /// <summary>Player 0 reads the bottom half of the 1920-pixel screen, player 1 the top.</summary>
    static bool OnHalf(Drawn drawn, int player) => drawn.screen.y < 960 == (player == 1);

    public static List<string> On(int player) => Engine.drawn.Where(drawn => OnHalf(drawn, player)).Select(drawn => drawn.text).ToList();

    public static List<string> Texts(string kind) => Engine.drawn.Where(drawn => drawn.kind == kind).Select(drawn => drawn.text).ToList();

    /// <summary>Taps the button with this text on the player's half.</summary>
    public static void Tap(brain game, int player, string text)
    {
        var rect = Engine.drawn.First(drawn => drawn.kind.EndsWith("Button") && drawn.text == text && OnHalf(drawn, player)).screen;
        Do(game, FormattableString.Invariant($"tap {rect.x + rect.width / 2} {rect.y + rect.height / 2}"));
    }

    public static string Question => Engine.drawn.Select(drawn => drawn.text).First(answers.ContainsKey);

    public static string RightAnswer => answers[Question];

    public static void Answer(brain game, int player, bool right)
    {
        var answer = RightAnswer;
        Tap(game, player, right ? answer : Texts("RepeatButton").First(text => text != answer));
    }

    /// <summary>Answers every question right until the game ends; gives the questions asked.</summary>
    public static List<string> PlayOut(brain game, int player)
    {
        var asked = new List<string>();
        while (brain.startGame == 1)
        {
            asked.Add(Question);
            Answer(game, player, true);
            Do(game, "wait 3.1");
        }
        return asked;
    }

    public static int Count(string line) => output.ToString().Split(Environment.NewLine).Count(l => l == line);
}
