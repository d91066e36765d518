// Stand-in for the Unity engine's value types and services: vectors, colours, time, input, screen,
// camera, GUI labels, logging, PlayerPrefs (kept in a file) and the attributes the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && v == this;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    /// <summary>Holds the Euler angles only.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
        public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color operator *(Color c, float d) => new Color(c.r * d, c.g * d, c.b * d, c.a * d);
        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public static class ColorUtility
    {
        /// <summary>Reads "#RRGGBB".</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default;
            if (htmlString.Length != 7 || !int.TryParse(htmlString.Substring(1), NumberStyles.HexNumber, null, out int rgb)) return false;
            color = new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
            return true;
        }
    }

    public static class Mathf
    {
        public static float Sin(float f) => MathF.Sin(f);
        public static int RoundToInt(float f) => (int)MathF.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>max excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>Fixed frames of 1/60 s, run by the host.</summary>
    public static class Time
    {
        public static float deltaTime => 1 / 60f;
        public static float time => Engine.frame / 60f;
    }

    /// <summary>The host sets the finger.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool touching;
        internal static bool wasTouching, up;
        public static bool GetMouseButton(int button) => touching;
        /// <summary>True in the frame of release.</summary>
        public static bool GetMouseButtonUp(int button) => up;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string version => "1.0";
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Looks straight down: one world unit is 100 pixels, screen x is world x and screen y is world z.</summary>
    public class Camera : MonoBehaviour
    {
        const float pixelsPerUnit = 100;

        public static Camera main =>
            Engine.Objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera")).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>position.z is the distance below the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) / pixelsPerUnit, eye.y - position.z, eye.z + (position.y - Screen.height / 2f) / pixelsPerUnit);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3((position.x - eye.x) * pixelsPerUnit + Screen.width / 2f, (position.z - eye.z) * pixelsPerUnit + Screen.height / 2f, eye.y - position.y);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum TextAnchor { UpperRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>The text of the last label drawn, for the host to show.</summary>
        public static string lastLabel { get; private set; }
        public static void Label(Rect position, string text, GUIStyle style) => lastLabel = text;
    }

    /// <summary>Kept in a file, by default in the working folder; the host may point it at another.</summary>
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";

        static Dictionary<string, int> Read() =>
            File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

        static void Write(Dictionary<string, int> values) => File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            var values = Read();
            values[key] = value;
            Write(values);
        }

        public static void DeleteAll() => Write(new Dictionary<string, int>());
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}
