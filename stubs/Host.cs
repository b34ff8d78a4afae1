// Stand-in for the game engine (not the engine itself): input, time, screen, levels and log, each
// set or read by the host (a test or the example) in place of the engine's own loop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Return,
        Escape,
        F,
        Mouse0,
    }

    /// <summary>Reads what the host set for this frame: keys and buttons down, axes and the mouse.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
        public static bool fullScreen;
    }

    /// <summary>Records the level asked for and whether the game quit; no level is really loaded.</summary>
    public static class Application
    {
        private static readonly List<string> levels = new List<string>();
        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; }
        public static int loadCount { get; private set; }
        public static bool quit { get; private set; }

        public static void LoadLevel(string name)
        {
            if (!levels.Contains(name))
            {
                levels.Add(name);
            }
            LoadLevel(levels.IndexOf(name));
        }

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            loadedLevelName = index < levels.Count ? levels[index] : null;
            loadCount++;
        }

        public static void Quit() => quit = true;

        internal static void Reset()
        {
            loadedLevel = 0;
            loadedLevelName = null;
            loadCount = 0;
            quit = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>The host's own hook, not the engine's API.</summary>
    public static class Host
    {
        /// <summary>Empties the scene and clears the input and the level record.</summary>
        public static void EmptyScene()
        {
            GameObject.scene.Clear();
            Input.keysDown.Clear();
            Input.buttonsDown.Clear();
            Input.axes.Clear();
            Application.Reset();
        }
    }
}
