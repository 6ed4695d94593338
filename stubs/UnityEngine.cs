// Stand-in for the Unity engine, the host program that runs the game: only the members that src/ calls,
// with no renderer and no sound output. GUI calls are recorded in Engine.drawn instead of drawn, taps
// reach the controls through GUI.matrix, and clips are written to the console. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        internal Numerics.Quaternion value;

        public static Quaternion identity => new Quaternion { value = Numerics.Quaternion.Identity };
    }

    /// <summary>Maps GUI points to screen points; A * B applies B first, then A.</summary>
    public struct Matrix4x4
    {
        // Row-vector form, as System.Numerics keeps it: a point p maps to p * value.
        internal Numerics.Matrix4x4 value;

        public void SetTRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            value = Numerics.Matrix4x4.CreateScale(s.x, s.y, s.z) * Numerics.Matrix4x4.CreateFromQuaternion(q.value)
                    * Numerics.Matrix4x4.CreateTranslation(pos.x, pos.y, pos.z);
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) => new Matrix4x4 { value = b.value * a.value };
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale;
    }

    public class GameObject
    {
        public bool activeSelf;

        public void SetActive(bool value) => activeSelf = value;
    }

    /// <summary>A blank placeholder: the stand-in draws nothing.</summary>
    public class Texture2D
    {
    }

    public class TextAsset
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }

    public class AudioClip
    {
        public string name;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource
    {
        public AudioClip clip;

        // No sound is output, so a clip is over as soon as it starts.
        public bool isPlaying => false;

        public void Play() => Hear(clip);

        public void PlayOneShot(AudioClip clip, float volumeScale) => Hear(clip);

        static void Hear(AudioClip clip)
        {
            if (!AudioListener.pause)
                Console.WriteLine("clip plays: " + clip.name);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class MonoBehaviour
    {
        internal bool started;
        internal readonly List<(IEnumerator routine, long due)> routines = new List<(IEnumerator, long)>();
        internal readonly List<(string method, long due, long rate)> invokes = new List<(string, long, long)>();

        public AudioSource audio { get; } = new AudioSource();

        /// <summary>Runs the routine at once up to its first yield, then resumes it in Engine.Frame.</summary>
        public void StartCoroutine(IEnumerator routine) => Resume(routine);

        internal void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, Engine.now + (routine.Current is WaitForSeconds wait ? Engine.Milliseconds(wait.seconds) : 1)));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add((methodName, Engine.now + Engine.Milliseconds(time), Engine.Milliseconds(repeatRate)));

        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);
    }

    public class GUIStyle
    {
    }

    public class GUISkin
    {
        public GUIStyle[] customStyles;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public enum EventType
    {
        Repaint,
        MouseDown,
        KeyDown
    }

    /// <summary>This frame's input: a key, a tap at a screen point, or else a repaint.</summary>
    public class Event
    {
        public EventType type;
        public KeyCode keyCode;
        public Vector2 mousePosition;

        public static Event current = new Event();

        public static Event KeyboardEvent(string key) =>
            new Event { type = EventType.KeyDown, keyCode = Enum.Parse<KeyCode>(key, true) };

        public override bool Equals(object obj) => obj is Event e && e.type == type && e.keyCode == keyCode;

        public override int GetHashCode() => HashCode.Combine(type, keyCode);
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Event.current.type == EventType.KeyDown && Event.current.keyCode == key;
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host stops on it.</summary>
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>One element that a GUI call drew: its rectangle on the screen, through GUI.matrix.</summary>
    public record Drawn(string kind, string text, Rect screen, Color background);

    public static class GUIUtility
    {
        /// <summary>Turns what is drawn next by angle degrees about a point in screen pixels.</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            GUI.matrix.value *= Numerics.Matrix4x4.CreateRotationZ(angle * MathF.PI / 180, new Numerics.Vector3(pivotPoint.x, pivotPoint.y, 0));
        }
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = new Matrix4x4 { value = Numerics.Matrix4x4.Identity };
        public static GUISkin skin;
        public static Color backgroundColor = Color.white;

        public static void Label(Rect position, string text) => Draw("Label", position, text);

        public static void Label(Rect position, string text, GUIStyle style) => Draw("Label", position, text);

        public static void DrawTexture(Rect position, Texture2D image) => Draw("DrawTexture", position, string.Empty);

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Draw("Button", position, text);
            return Hit(position) != null;
        }

        // A tap is pressed for its one frame, so a button held down is a tap on it in each frame.
        public static bool RepeatButton(Rect position, string text)
        {
            Draw("RepeatButton", position, text);
            return Hit(position) != null;
        }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            if (Hit(position) != null)
                value = !value;
            Draw("Toggle", position, value ? "on" : "off");
            return value;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            if (Hit(position) is Vector2 p)
                value = Math.Clamp(leftValue + (p.x - position.x) / position.width * (rightValue - leftValue), leftValue, rightValue);
            Draw("HorizontalSlider", position, value.ToString("0.#"));
            return value;
        }

        /// <summary>
        /// Records the element, with the bounds of two opposite corners (right for turns by multiples of 90
        /// degrees).
        /// </summary>
        static void Draw(string kind, Rect position, string text)
        {
            var corners = new[]
            {
                Numerics.Vector2.Transform(new Numerics.Vector2(position.x, position.y), matrix.value),
                Numerics.Vector2.Transform(new Numerics.Vector2(position.x + position.width, position.y + position.height), matrix.value)
            };
            float left = MathF.Min(corners[0].X, corners[1].X), top = MathF.Min(corners[0].Y, corners[1].Y);
            Engine.drawn.Add(new Drawn(kind, text, new Rect(left, top, MathF.Abs(corners[1].X - corners[0].X),
                                                           MathF.Abs(corners[1].Y - corners[0].Y)), backgroundColor));
        }

        /// <summary>The tap's point in GUI space when it lands on the rect, else null.</summary>
        static Vector2? Hit(Rect position)
        {
            if (Event.current.type != EventType.MouseDown || !Numerics.Matrix4x4.Invert(matrix.value, out var inverse))
                return null;
            var p = Numerics.Vector2.Transform(new Numerics.Vector2(Event.current.mousePosition.x, Event.current.mousePosition.y), inverse);
            if (p.X < position.x || p.X >= position.x + position.width || p.Y < position.y || p.Y >= position.y + position.height)
                return null;
            return new Vector2(p.X, p.Y);
        }
    }
}
