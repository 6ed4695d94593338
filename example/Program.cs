using System;
using UnityEngine;

// Plays the game in the console: the screen size from two optional arguments, then one command a line.
var game = Scene.Create(args.Length > 1 ? int.Parse(args[0]) : 1080, args.Length > 1 ? int.Parse(args[1]) : 1920);
Engine.Frame(game);
Print();
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0)
        continue;
    if (Scene.Command(game, line))
        Print();
    else
        Console.WriteLine($"unknown command: {line} (tap X Y, escape, pause or wait S)");
}
if (Application.quitRequested)
    Console.WriteLine("the game quit");

// One line an element drawn by the last OnGUI pass, then whether the music is on.
void Print()
{
    Console.WriteLine($"-- screen at {Engine.now / 1000.0:0.00} s --");
    foreach (var drawn in Engine.drawn)
    {
        var rect = drawn.screen;
        var text = $"{drawn.kind} \"{drawn.text.Replace("\n", "\\n")}\" at {Whole(rect.x)},{Whole(rect.y)} size {Whole(rect.width)}x{Whole(rect.height)}";
        var color = drawn.background;
        if (!color.Equals(Color.white))
            text += $" background #{Whole(color.r * 255):X2}{Whole(color.g * 255):X2}{Whole(color.b * 255):X2}";
        Console.WriteLine(text);
    }
    if (game.musicGO.activeSelf)
        Console.WriteLine("music GameObject active");
}

static int Whole(float value) => (int)MathF.Round(value);
