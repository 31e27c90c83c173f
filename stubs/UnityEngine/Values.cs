// Stands in for the Unity engine: plain values, time, input, randomness and logging.
using System;
using System.Collections.Generic;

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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Quaternion
    {
        /// <summary>
        /// All four components are zero here, unlike Unity's identity, whose w is 1.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>An int from min to max - 1.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one 0.02 s frame, whereas Unity's deltaTime varies from frame to frame.
        /// </summary>
        public static float deltaTime => Engine.frameTime;
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>Reads what the example holds down.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axesHeld = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

        /// <summary>
        /// Returns the held value at once with no smoothing, unlike Unity's keyboard axes, which
        /// ramp toward it.
        /// </summary>
        public static float GetAxis(string axisName) => axesHeld.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Set by Quit; the example ends when it is.</summary>
        public static bool hasQuit;

        public static void Quit() => hasQuit = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
