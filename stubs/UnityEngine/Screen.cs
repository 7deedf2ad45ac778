// Stand-in for Unity's Screen: the screen size in pixels, 800 x 480 unless the host sets it.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
    }
}
