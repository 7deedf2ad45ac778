// Stand-in for Unity's LayerMask: a bit mask of layers; the layer names come from layers.txt
// ("index name" lines) next to the game's assembly.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct LayerMask
    {
        static Dictionary<int, string> names;
        int mask;

        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int m) { return new LayerMask { mask = m }; }

        static Dictionary<int, string> Names()
        {
            if (names != null) return names;
            names = new Dictionary<int, string>();
            string file = Path.Combine(AppContext.BaseDirectory, "layers.txt");
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] parts = line.Trim().Split(new[] { ' ' }, 2);
                    if (parts.Length == 2 && int.TryParse(parts[0], out int index)) names[index] = parts[1].Trim();
                }
            return names;
        }

        /// <summary>
        /// Built-in names such as Default have no entry unless layers.txt lists them, so they give
        /// -1 here; Unity knows them without any file.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            foreach (var p in Names()) if (p.Value == layerName) return p.Key;
            return -1;
        }
    }
}
