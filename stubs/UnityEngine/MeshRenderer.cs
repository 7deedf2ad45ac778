// Stand-in for Unity's MeshRenderer: a Renderer of a mesh.
namespace UnityEngine
{
    public class MeshRenderer : Renderer { }
}
