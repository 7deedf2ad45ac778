// Stand-in for Unity's Mesh: plain vertex data.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices, normals;
        public Vector2[] uv;
        public int[] triangles;
    }
}
