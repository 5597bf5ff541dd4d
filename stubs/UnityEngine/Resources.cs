// Stand-in for the Unity engine: assets and Resources.Load, which finds a file under Resources/ beside the
// program by its path without the extension. Assets are named after the path they were loaded from.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Material : Object
    {
        public Color color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // Null when there is no file.
        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out Object asset))
            {
                string dir = Path.Combine(System.AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
                if (files.Length > 0)
                {
                    asset = (Object)System.Activator.CreateInstance(typeof(T));
                    asset.name = path;
                    if (asset is TextAsset textAsset)
                        textAsset.text = File.ReadAllText(files[0]);
                }
                loaded[path] = asset;
            }
            return asset as T;
        }
    }
}
