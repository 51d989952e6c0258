// Stand-in for the Unity engine's value types, logging, preferences, assets and downloads: only
// the members that src/ calls, written from those calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        /// <summary>
        /// Compares each component exactly, unlike Unity, whose == also treats vectors a tiny
        /// distance apart as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return (x, y, z).GetHashCode(); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        /// <summary>
        /// Never returns max, unlike Unity, whose float Range can return either end.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    /// <summary>Log lines go to the file named by CARO_LOG, never to standard output.</summary>
    public static class Debug
    {
        static readonly object gate = new object();
        /// <summary>The last exception a callback threw, for the start and the tests to see.</summary>
        public static Exception LastException;

        public static void Log(object message)
        {
            string path = Environment.GetEnvironmentVariable("CARO_LOG");
            // With CARO_LOG unset or empty the message is lost; Unity always logs it to its
            // console.
            if (string.IsNullOrEmpty(path)) return;
            lock (gate) File.AppendAllText(path, message + Environment.NewLine);
        }

        public static void LogException(Exception e)
        {
            LastException = e;
            Log(e);
        }
    }

    /// <summary>
    /// Kept in the file that CARO_PREFS names (caro.prefs in the working folder by default), so
    /// that settings last across restarts and two copies of the game can keep their own.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string PathName
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("CARO_PREFS");
                return string.IsNullOrEmpty(p) ? "caro.prefs" : p;
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != PathName)
                {
                    loadedFrom = PathName;
                    values = File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        /// <summary>
        /// Every set rewrites the file at once; Unity keeps changes in memory until Save is called
        /// or the application quits.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

        public static void SetString(string key, string value) { Set(key, value); }
        public static void SetInt(string key, int value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static string GetString(string key) { return Get(key) ?? string.Empty; }
        public static int GetInt(string key) { int v; return int.TryParse(Get(key), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : 0; }
        public static float GetFloat(string key) { float v; return float.TryParse(Get(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : 0; }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { File.WriteAllText(PathName, JsonSerializer.Serialize(Values)); }
    }

    public class Texture2D : Object
    {
        public int width, height;
        /// <summary>
        /// Format and mipChain are ignored and no pixels are kept, unlike Unity.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
    }

    public enum TextureFormat { DXT1 }

    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// Rect, pivot and pixelsPerUnit are ignored; in Unity they set the shown area, origin and
        /// scale.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, name = "sprite" };
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public enum AudioRolloffMode { Logarithmic, Linear }

    /// <summary>Plays nothing; it holds what the scripts set.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public AudioRolloffMode rolloffMode;
        public void Play() { }
    }

    /// <summary>Fetches the bytes of its URL; its texture gets the size of the image in them.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly Task<byte[]> download;
        public WWW(string url) { download = http.GetByteArrayAsync(url); }
        public bool isDone { get { return download.IsCompleted; } }
        public byte[] bytes { get { return download.Status == TaskStatus.RanToCompletion ? download.Result : new byte[0]; } }

        public Texture2D texture
        {
            get
            {
                int w, h;
                ImageSize(bytes, out w, out h);
                // Only the image size is read from the bytes; Unity also decodes the pixels.
                return new Texture2D(w, h, TextureFormat.DXT1, false);
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            ImageSize(bytes, out tex.width, out tex.height);
        }

        /// <summary>
        /// Leaves the download running; Unity's Dispose aborts one still in progress.
        /// </summary>
        public void Dispose() { }

        /// <summary>Reads the width and height from a PNG or JPEG header; 0 for anything else.</summary>
        static void ImageSize(byte[] b, out int w, out int h)
        {
            w = h = 0;
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P')
            {
                w = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
                h = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
                return;
            }
            for (int i = 2; b.Length > 1 && b[0] == 0xFF && b[1] == 0xD8 && i + 8 < b.Length;)
            {
                int marker = b[i + 1], len = b[i + 2] << 8 | b[i + 3];
                if (marker >= 0xC0 && marker <= 0xC3)
                {
                    h = b[i + 5] << 8 | b[i + 6];
                    w = b[i + 7] << 8 | b[i + 8];
                    return;
                }
                i += 2 + len;
            }
        }
    }

    public static class GUILayout
    {
        /// <summary>
        /// Adds no gap, unlike Unity, which inserts one into the current layout.
        /// </summary>
        public static void Space(float pixels) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
