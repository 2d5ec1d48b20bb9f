// Stand-in for the Unity engine: Resources, loading files from the output's Resources folder.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Loads the file with the path and any extension under the output's Resources/: text files
    /// give a TextAsset, .ttf a Font, .png a Sprite; null when there is none.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string folder = Path.GetDirectoryName(Path.Combine(AppContext.BaseDirectory, "Resources", path));
            if (!Directory.Exists(folder)) return null;
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                switch (Path.GetExtension(file).ToLowerInvariant())
                {
                    case ".xml":
                    case ".txt":
                    case ".json":
                    case ".csv":
                        return new TextAsset { name = name, text = File.ReadAllText(file) };
                    case ".ttf":
                        return new Font { name = name };
                    case ".png":
                        return new Sprite { name = name };
                }
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }
}
