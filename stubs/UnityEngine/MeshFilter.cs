// Stand-in for Unity's MeshFilter: holds the mesh; reading mesh makes an empty one if none is set.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        Mesh meshValue;
        public Mesh mesh { get { return meshValue ?? (meshValue = new Mesh()); } set { meshValue = value; } }
    }
}
