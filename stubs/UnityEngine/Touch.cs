// Stand-in for Unity's Touch and TouchPhase: one finger on the screen, as the host sets it.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}
