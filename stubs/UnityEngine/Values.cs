// Stand-in for the Unity engine's value types, Debug, Application and serialization attributes.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float p_x, float p_y)
        {
            x = p_x;
            y = p_y;
        }

        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float p_x, float p_y, float p_z)
        {
            x = p_x;
            y = p_y;
            z = p_z;
        }

        public static implicit operator Vector3(Vector2 p_vector) => new(p_vector.x, p_vector.y, 0f);

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float p_r, float p_g, float p_b, float p_a)
        {
            r = p_r;
            g = p_g;
            b = p_b;
            a = p_a;
        }

        public static Color white => new(1f, 1f, 1f, 1f);
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte p_r, byte p_g, byte p_b, byte p_a)
        {
            r = p_r;
            g = p_g;
            b = p_b;
            a = p_a;
        }

        public static implicit operator Color(Color32 p_color) => new(p_color.r / 255f, p_color.g / 255f, p_color.b / 255f, p_color.a / 255f);
    }

    public static class Mathf
    {
        public static float Clamp(float p_value, float p_min, float p_max) => Math.Clamp(p_value, p_min, p_max);
    }

    public static class Debug
    {
        public static void Log(object p_message) => Console.WriteLine(p_message);

        /// <summary>
        /// Writes a prefixed line to the console, while Unity logs an error entry with a stack
        /// trace.
        /// </summary>
        public static void LogError(object p_message) => Console.WriteLine($"[Error] {p_message}");
    }

    public static class Application
    {
        /// <summary>
        /// There is no editor here: the program always runs in play mode.
        /// </summary>
        public static bool isPlaying => true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Drops both bounds, unlike Unity, which keeps them in its min and max fields.
        /// </summary>
        public RangeAttribute(float p_min, float p_max)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }

        public string fileName { get; set; }
    }
}
