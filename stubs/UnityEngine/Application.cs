// Stand-in for the Unity engine: Time, Input, Debug, Application, HideInInspector and PlayerPrefs.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        // Frames are fixed at 60 a second.
        public static float deltaTime
        {
            get { return 1.0f / 60.0f; }
        }

        public static float time
        {
            get { return (float)Engine.time; }
        }
    }

    // Set by the player for one frame at a time.
    public static class Input
    {
        internal static bool buttonDown;
        internal static bool buttonUp;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && buttonDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && buttonUp;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static string identifier { get; internal set; }

        public static void OpenURL(string url)
        {
            System.Console.WriteLine("open url: " + url);
        }
    }

    public sealed class HideInInspector : System.Attribute
    {
    }

    // Kept in a plain text file, one key=value a line, that the next start reads.
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void open(string file)
        {
            path = file;
            values = new Dictionary<string, string>();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                        values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out string text) && int.TryParse(text, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value.ToString();
        }

        public static void Save()
        {
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
