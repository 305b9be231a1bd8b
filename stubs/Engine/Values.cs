// Stand-in for the game engine's value types and small services (Vector3, Quaternion, Color,
// Mathf, Random, Time, Debug, WaitForSeconds, WaitForEndOfFrame), as plain C#.
using System;
using StandIn;

namespace UnityEngine
{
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

        public Vector3(float x, float y) : this(x, y, 0f)
        {
        }
    }

    public struct Quaternion
    {
        /// <summary>The rotation about the z axis, in degrees: all that a flat screen needs.</summary>
        public float angle;

        public static Quaternion identity { get { return new Quaternion(); } }

        /// <summary>
        /// Only z is kept here and x and y are dropped, unlike the engine, which combines all three
        /// angles.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { angle = z };
        }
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

        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color black { get { return new Color(0f, 0f, 0f); } }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>From 0 to 1, both included.</summary>
        public static float value { get { return (float)(source.Next(0, 1000001) / 1000000.0); } }

        /// <summary>From min to max, max excluded.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : source.Next(min, max);
        }

        /// <summary>From min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameStep; } }

        public static float realtimeSinceStartup { get { return Engine.Time; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Engine.Log.WriteLine("Error: " + message);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
