// Stand-in for Unity's SkinnedMeshRenderer: a Renderer of an animated mesh.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer { }
}
