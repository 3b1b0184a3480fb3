// Stand-in for the Unity engine's value types and static services: vectors, colours, maths, time, logging,
// the screen, input and coroutine waits.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);

        public static Color operator *(float f, Color c) => new Color(f * c.r, f * c.g, f * c.b, f * c.a);

        public static Color operator +(Color c, Color d) => new Color(c.r + d.r, c.g + d.g, c.b + d.b, c.a + d.a);

        /// <summary>
        /// The four named colours print as their names, whereas Unity's Color.ToString always
        /// prints the RGBA numbers.
        /// </summary>
        public override string ToString()
        {
            foreach (var (name, known) in new[] { ("black", black), ("white", white), ("red", red), ("gray", gray) })
            {
                if (known.r == r && known.g == g && known.b == b && known.a == a)
                    return name;
            }
            return $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>An int between min (included) and max (excluded).</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is fixed at one frame of 1/60 s, whereas Unity reports the real length of each
        /// frame.
        /// </summary>
        public static float deltaTime = Engine.FRAME_TIME;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed, whereas Unity reports the actual resolution.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum KeyCode
    {
        Escape
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>What the host set for this one frame: a touch (also seen as mouse button 0, as on a device) or a key.</summary>
    public static class Input
    {
        private static readonly List<Touch> touches = new List<Touch>();
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition;

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetMouseButtonDown(int button) => button == 0 && touches.Count > 0;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static void tap(float x, float y)
        {
            touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });
            mousePosition = new Vector3(x, y, 0);
        }

        public static void pressKey(KeyCode key) => keysDown.Add(key);

        internal static void clear()
        {
            touches.Clear();
            keysDown.Clear();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitingOn;
        internal float resumeAt;
        internal bool done;

        internal bool ready()
        {
            switch (waitingOn)
            {
                case WaitForSeconds _:
                    return Time.time >= resumeAt - 0.0001f;
                case Coroutine other:
                    return other.done;
                case WWW www:
                    return www.isDone;
                default:
                    return true;
            }
        }
    }
}
