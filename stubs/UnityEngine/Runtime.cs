// Stand-in for the Unity engine's runtime classes: time, input, screen, camera, application, debug, attributes.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        // NGUI's tweens run on this, which ignores timeScale.
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { Escape = 27 }

    public struct Touch { }

    public static class Input
    {
        internal static bool mouseDown, mouseUp;

        public static Touch[] touches { get { return new Touch[Engine.touchHeld ? 1 : 0]; } }
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 ever reads as pressed in this stub. Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 960 by 640 here, unlike Unity, which reports the size of the actual window.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
        public static int sleepTimeout;
    }

    // Orthographic only: the view is orthographicSize high either side of the camera's position.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                foreach (Camera cam in FindObjectsOfType<Camera>())
                    if (cam.tag == "MainCamera")
                        return cam;
                return null;
            }
        }

        float HalfWidth { get { return orthographicSize * rect.width * Screen.width / (rect.height * Screen.height); } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float vx = (p.x - rect.x * Screen.width) / (rect.width * Screen.width);
            float vy = (p.y - rect.y * Screen.height) / (rect.height * Screen.height);
            Vector3 pos = transform.position;
            return new Vector3(pos.x + (vx * 2 - 1) * HalfWidth, pos.y + (vy * 2 - 1) * orthographicSize, pos.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 pos = transform.position;
            float vx = ((p.x - pos.x) / HalfWidth + 1) / 2;
            float vy = ((p.y - pos.y) / orthographicSize + 1) / 2;
            return new Vector3((rect.x + vx * rect.width) * Screen.width, (rect.y + vy * rect.height) * Screen.height, p.z - pos.z);
        }

        internal bool Sees(Vector3 p)
        {
            Vector3 pos = transform.position;
            return Math.Abs(p.x - pos.x) <= HalfWidth && Math.Abs(p.y - pos.y) <= orthographicSize;
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        public static void Quit() { Engine.quitRequested = true; }

        // There is no browser here: the address is printed.
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        static string path;
        static System.Collections.Generic.Dictionary<string, string> values;

        // Kept in the file named by PLAYERPREFS_FILE, read again when the setting changes.
        static System.Collections.Generic.Dictionary<string, string> Values()
        {
            string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            if (string.IsNullOrEmpty(file))
                file = "playerprefs.txt";
            if (file != path)
            {
                path = file;
                values = new System.Collections.Generic.Dictionary<string, string>();
                if (System.IO.File.Exists(file))
                    foreach (string line in System.IO.File.ReadAllLines(file))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0)
                            values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
            }
            return values;
        }

        /// <summary>
        /// Rewrites the whole file on every set. Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        static void Set(string key, string value)
        {
            Values()[key] = value;
            System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
            foreach (System.Collections.Generic.KeyValuePair<string, string> pair in values)
                lines.Add(pair.Key + "\t" + pair.Value);
            System.IO.File.WriteAllLines(path, lines);
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            int result;
            return Values().TryGetValue(key, out value) && int.TryParse(value, out result) ? result : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value); }
    }

    public static class LayerMask
    {
        // The project's layers: Unity's built-in ones, then the game's.
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Ground" };

        public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class ExecuteInEditMode : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
