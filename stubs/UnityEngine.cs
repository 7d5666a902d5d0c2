// Stand-in for the Unity engine: only the members the add-on calls, with a small frame loop and printed GUI.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { HideAndDontSave = 61 }
    public enum KeyCode { None = 0, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12 }
    public enum SystemLanguage { English = 10, Japanese = 22 }

    public class Object
    {
        public HideFlags hideFlags;
        public bool Destroyed { get; private set; }
        /// <summary>
        /// This stub only sets the Destroyed flag, whereas Unity really destroys the object at the
        /// end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => obj.Destroyed = true;
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        public string name;
        public GameObject(string name) => this.name = name;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            Application.Live.Add(c);
            c.Call("Awake");
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool Started;
        internal void Call(string method) => GetType()
            .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(this, null);
    }

    public class Behaviour : Component { }
    public class MonoBehaviour : Behaviour { }

    public static class Application
    {
        internal static readonly List<Component> Live = new();
        /// <summary>
        /// A writable field here so tests can switch it, whereas in Unity systemLanguage is a
        /// read-only property that reports the OS language.
        /// </summary>
        public static SystemLanguage systemLanguage = System.Globalization.CultureInfo.CurrentUICulture
            .TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;

        // One frame: each live behaviour gets Start once, then Update, then OnGUI.
        public static void RunFrame(KeyCode pressed = KeyCode.None)
        {
            Input.Pressed = pressed;
            var live = Live.ToList();
            foreach (var c in live.Where(c => !c.Started)) { c.Started = true; c.Call("Start"); }
            foreach (var c in live) c.Call("Update");
            foreach (var c in live) c.Call("OnGUI");
        }

        public static void Quit()
        {
            foreach (var c in Live.ToList()) c.Call("OnDestroy");
            Live.Clear();
        }
    }

    public static class Input
    {
        internal static KeyCode Pressed;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == Pressed;
    }

    public class Font : Object
    {
        public string[] fontNames;
        public int fontSize;
        // Asks the OS; tests may replace it.
        public static Func<string[]> OSFontLookup = () =>
        {
            using var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(
                "fc-list", ": family") { RedirectStandardOutput = true });
            return p.StandardOutput.ReadToEnd().Split('\n', ',').Select(n => n.Trim()).ToArray();
        };

        public static string[] GetOSInstalledFontNames() => OSFontLookup();

        public static Font CreateDynamicFontFromOSFont(string[] fontnames, int size) =>
            new Font { fontNames = fontnames, fontSize = size };
    }

    public record struct Rect(float x, float y, float width, float height);

    public class GUISkin { public Font font; }

    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static GUISkin skin = new GUISkin();
    }

    public static class GUILayout
    {
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text)
        {
            Console.WriteLine($"[Window {id}] {text}");
            func(id);
            return screenRect;
        }

        public static void Label(string text) => Console.WriteLine("  " + text);
    }
}
