// Stand-in for Unity's Collider: the base of the box colliders (enabled, isTrigger).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
}
