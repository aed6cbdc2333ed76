// Stand-in for Unity's engine (not Unity): the static services that the scripts call. PlayerPrefs
// are kept in a JSON file, so that a second launch sees what the first wrote; the clock runs at a
// fixed 60 frames a second; keys are those that the start program holds down.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static string file;
        static Store store = new Store();

        internal static void Open(string path)
        {
            file = path;
            store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
        }

        public static int GetInt(string key) => store.ints.TryGetValue(key, out int value) ? value : 0;

        public static string GetString(string key) => store.strings.TryGetValue(key, out string value) ? value : "";

        public static bool HasKey(string key) => store.ints.ContainsKey(key) || store.strings.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            store.strings.Remove(key);
            store.ints[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            store.ints.Remove(key);
            store.strings[key] = value;
            Save();
        }

        public static void Save()
        {
            if (file == null)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, JsonSerializer.Serialize(store));
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>An int from min up to, but not including, max.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        /// <summary>True in the frame a key goes down, not in the frames it stays held after.</summary>
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);

        internal static void EndFrame()
        {
            heldBefore.Clear();
            heldBefore.UnionWith(held);
            held.Clear();
        }
    }

    public static class Application
    {
        /// <summary>Ends the program: the start program stops at the end of the current command.</summary>
        public static void Quit()
        {
            Console.WriteLine("[application] quit");
            Engine.quitRequested = true;
        }
    }
}
