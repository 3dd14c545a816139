// Stand-in for the Unity engine: Time, Debug, Application, Screen, Camera, Input, PlayerPrefs and
// the attributes the scripts carry. Screen is 1024 x 768 and the camera maps screen to world 1:1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        static readonly TextWriter s_out = new StreamWriter(Console.OpenStandardError()) { AutoFlush = false };
        public static void Log(object message) { s_out.WriteLine(message); }
        public static void LogError(object message) { s_out.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { s_out.WriteLine(e); }
        internal static void Flush() { s_out.Flush(); }
    }

    public static class Application
    {
        public static void Quit() { Engine.Quit(); }
        public static void LoadLevel(int index) { Engine.RequestScene(index); }
        public static void LoadLevel(string name) { Engine.RequestScene(name); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed size, unlike Unity, which reports the real display.
        /// </summary>
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// Returns the point unchanged, where Unity projects it through the camera's view and
        /// projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount { get { return Engine.touches.Count; } }
        public static Touch GetTouch(int index) { return Engine.touches[index]; }
        public static bool GetButtonDown(string buttonName) { return Engine.buttons.Contains(buttonName); }
    }

    /// <summary>Kept in a file in the working directory, written on each change.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string[]> s_prefs;

        static Dictionary<string, string[]> Prefs
        {
            get
            {
                if (s_prefs == null)
                    s_prefs = File.Exists(FileName)
                        ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FileName))
                        : new Dictionary<string, string[]>();
                return s_prefs;
            }
        }

        static void Set(string key, string type, string value)
        {
            Prefs[key] = new[] { type, value };
            File.WriteAllText(FileName, JsonSerializer.Serialize(s_prefs));
        }

        static string Get(string key, string type)
        {
            string[] v;
            return Prefs.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
        }

        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "string", value); }
        public static int GetInt(string key) { string v = Get(key, "int"); return v == null ? 0 : int.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { string v = Get(key, "float"); return v == null ? 0 : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return Get(key, "string") ?? ""; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) File.WriteAllText(FileName, JsonSerializer.Serialize(s_prefs)); }
        public static void DeleteAll() { Prefs.Clear(); File.WriteAllText(FileName, JsonSerializer.Serialize(s_prefs)); }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
