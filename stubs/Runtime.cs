// Engine stand-in: time, input, screen, application, saved preferences and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
    }

    /// <summary>What the host set for the coming frame: the mouse and the keys pressed.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();
        internal static bool sMouseDown, sMouseUp, sMouseHeld;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 is reported here, and every other button reads false; Unity reports each
        /// mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && sMouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && sMouseUp; }
        public static bool GetMouseButton(int button) { return button == 0 && sMouseHeld; }
        public static bool GetKeyDown(KeyCode key) { return sKeysDown.Contains(key); }

        internal static void EndFrame()
        {
            sKeysDown.Clear();
            sMouseDown = false;
            sMouseUp = false;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
        public static float dpi { get; internal set; } = 160;
    }

    public static class Application
    {
        public static void Quit()
        {
            Debug.Log("[app] quit");
            PlayerPrefs.Save();
            StandIn.Host.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { StandIn.Host.Out.WriteLine(message); }
    }

    /// <summary>Kept in memory, and in the host's JSON file when it names one.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();
        internal static string sPath;

        internal static void Load(string path)
        {
            sValues.Clear();
            sPath = path;
            if (path == null || !File.Exists(path))
                return;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    if (p.Value.ValueKind == JsonValueKind.Number)
                        sValues[p.Name] = p.Value.TryGetInt32(out int i) ? (object)i : p.Value.GetSingle();
                    else
                        sValues[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
                }
            }
        }

        /// <summary>
        /// This stub has no GetFloat or SetFloat, unlike Unity, so a non-integer number loaded from
        /// the file reads as the default through GetInt.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return sValues.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return sValues.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return sValues.ContainsKey(key); }
        public static void SetInt(string key, int value) { sValues[key] = value; }
        public static void SetString(string key, string value) { sValues[key] = value; }

        public static void Save()
        {
            if (sPath != null)
                File.WriteAllText(sPath, JsonSerializer.Serialize(sValues, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
