// Stand-in for Unity's Input: mouse and touches as the host sets them (the host also clears the
// one-frame Up flags and touch phases).
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool[] mouseButton = new bool[3], mouseButtonUp = new bool[3];
        public static Touch[] touches = new Touch[0];

        public static bool GetMouseButton(int button) { return mouseButton[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseButtonUp[button]; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        internal static void Reset()
        {
            mousePosition = new Vector3(0, 0, 0);
            mouseButton = new bool[3]; mouseButtonUp = new bool[3];
            touches = new Touch[0];
        }
    }
}
