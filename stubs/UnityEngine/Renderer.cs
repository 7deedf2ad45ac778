// Stand-in for Unity's Renderer: whether it draws and its material (plain data, not instanced).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }
}
