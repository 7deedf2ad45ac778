// Stand-in for Unity's AudioClip: a named sound (playing one is a log line).
namespace UnityEngine
{
    public class AudioClip : Object { }
}
