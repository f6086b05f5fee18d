// Stand-in for Unity's value types, static services (time, input, prefs, random, log) and attributes.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        /// <summary>
        /// Prints each component unrounded, unlike Unity, which formats components to a fixed count
        /// of decimals.
        /// </summary>
        public override string ToString() => $"({x}, {y}, {z})";
    }

    // Holds Euler angles only.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => default;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

        /// <summary>
        /// Prints the Euler angles, unlike Unity, which prints the x, y, z, w components.
        /// </summary>
        public override string ToString() => eulerAngles.ToString();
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

        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public enum KeyCode { Escape = 27 }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.TryGetValue(key, out var frame) && frame == Time.frameCount;
    }

    public static class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue = 0) => Engine.Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => Engine.Prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;

        public static void SetInt(string key, int value) => Engine.Prefs[key] = value;

        public static void SetFloat(string key, float value) => Engine.Prefs[key] = value;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message.ToString());
    }

    public static class Application
    {
        public static void OpenURL(string url) => Engine.Log("open " + url);

        public static void Quit()
        {
            Engine.Log("quit");
            Engine.Stopped = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class SpaceAttribute : Attribute
    {
        /// <summary>
        /// Ignores the height, unlike Unity, which keeps it in a public height field.
        /// </summary>
        public SpaceAttribute(float height)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
