// Stand-in for Unity's Application: the platform (Android), the data folders, and level loads
// that only log (the scenes are not written).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool isPlaying = true;
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        static string persistentPath = Path.Combine(Path.GetTempPath(), "unity-standin-persistent");

        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(persistentPath); return persistentPath; }
            set { persistentPath = value; }
        }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        public static void LoadLevel(int index) { Engine.Log.Add("Application.LoadLevel(" + index + ")"); }
        public static void LoadLevel(string name) { Engine.Log.Add("Application.LoadLevel(" + name + ")"); }
        public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return new AsyncOperation(); }
        public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }
        public static void Quit() { Engine.Log.Add("Application.Quit()"); }

        // Called by Engine.Reset: platform and device state back to their defaults; the folders
        // stay as the host set them.
        internal static void Reset()
        {
            platform = RuntimePlatform.Android;
            isPlaying = true;
            Screen.width = 800;
            Screen.height = 480;
            Input.Reset();
            Physics.Reset();
        }
    }
}
