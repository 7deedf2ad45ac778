// Stand-in for Unity's RuntimePlatform: the platforms the scripts test for.
namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }
}
