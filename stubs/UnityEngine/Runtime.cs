// Stand-in for the Unity engine, not part of the game: input, time, application, log, resources, UI and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6
    }

    // Buttons and keys are held by the host, in Engine.Held.
    public static class Input
    {
        internal static HashSet<string> s_Last = new HashSet<string>();

        public static bool GetButton(string buttonName) => Engine.Held.Contains(buttonName);

        public static bool GetButtonDown(string buttonName) => GetButton(buttonName) && !s_Last.Contains(buttonName);

        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime => 0.02f * timeScale;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static bool isEditor;

        public static void Quit() => Engine.Quitting = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.Assets.GetValueOrDefault(path);
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            // The scene loads at the frame's end.
            public static void LoadScene(string sceneName) => Engine.s_LoadAsked = sceneName;
        }
    }

    namespace UI
    {
        public class Text : Behaviour
        {
            public string text = "";
            public Color color;
        }

        public class Slider : Behaviour
        {
            public float value;
        }
    }
}
