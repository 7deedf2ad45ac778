// Stand-in for Unity's Resources: Load(name) reads <dataPath>/Resources/<name>.* as a TextAsset.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            // Every match is returned as a TextAsset; Unity returns the asset's own type.
            foreach (string f in Directory.GetFiles(dir))
                if (string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase))
                    return new TextAsset { name = file, text = File.ReadAllText(f) };
            return null;
        }
    }
}
