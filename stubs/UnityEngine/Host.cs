// Stand-in for the host side of the Unity engine (namespace UnityEngine): time, screen,
// application, settings, input and the immediate-mode GUI, with only the members the game's
// scripts call. The host (example/) sets the screen, the platform and each frame's touches.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return EnginePlayer.FrameTime; } }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static bool isEditor = true;
        /// <summary>There is no browser: the URL is printed.</summary>
        public static void OpenURL(string url) { EnginePlayer.Event("URL opened: " + url); }
        /// <summary>At the end of the frame, drops the level's objects and builds the named level.</summary>
        public static void LoadLevel(string name) { EnginePlayer.pendingLevel = name; }
    }

    public static class iPhoneSettings
    {
        public static bool screenCanDarken = true;
    }

    public static class Debug
    {
        public static void Log(object message) { EnginePlayer.Event("log: " + message); }
    }

    /// <summary>Kept as key=value lines in a file, so settings survive a restart.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> values;
        /// <summary>The file; the PLAYERPREFS_FILE environment variable or a test may set it.</summary>
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Contains('='))
                        .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key)
        {
            string value;
            int number;
            return Values.TryGetValue(key, out value) && int.TryParse(value, out number) ? number : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>Position in screen pixels, y up from the bottom.</summary>
    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>The frame's touches, set by the host; the first also acts as mouse button 0.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && touchCount > 0 && touches[0].phase == TouchPhase.Began; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && touchCount > 0 && touches[0].phase == TouchPhase.Ended; }

        internal static void Set(Touch[] frameTouches)
        {
            touches = frameTouches;
            if (touchCount > 0) mousePosition = new Vector3(touches[0].position.x, touches[0].position.y, 0);
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();

        /// <summary>A style named in a GUI call is looked up in the current skin.</summary>
        public static implicit operator GUIStyle(string styleName)
        {
            return GUI.skin == null ? new GUIStyle { name = styleName } : GUI.skin.GetStyle(styleName);
        }
    }

    public class GUISkin : Object
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

        /// <summary>An unknown name gives an empty style of that name.</summary>
        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle style;
            if (!styles.TryGetValue(styleName, out style)) styles[styleName] = style = new GUIStyle { name = styleName };
            return style;
        }
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Texture texture;
    }

    /// <summary>Records what is drawn for the host's screen listing; a Button is true in the frame
    /// where a touch is released inside its rect (GUI rects have y down from the top).</summary>
    public static class GUI
    {
        public static GUISkin skin;
        internal static List<string> drawn = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, style, text); }
        public static void Label(Rect position, Texture image) { Record("label", position, null, null, image); }
        public static void DrawTexture(Rect position, Texture image) { Record("texture", position, null, null, image); }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Record("button", position, style, text);
            return Input.touches.Any(t => t.phase == TouchPhase.Ended && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
        }

        static void Record(string kind, Rect position, GUIStyle style, string text, Texture image = null)
        {
            if (style != null && image == null) image = style.normal.background;
            drawn.Add(string.Format("{0,-7} {1} {2}{3}{4}", kind, position, style == null ? "" : style.name,
                string.IsNullOrEmpty(text) ? "" : " \"" + text + "\"", image == null ? "" : " <" + image.name + ">"));
        }
    }
}
