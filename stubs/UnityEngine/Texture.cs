// Stand-in for Unity's Texture: an image's size only.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }
}
