// Stand-in for Unity's BoxCollider: a box (center, size) in the object's space, placed in the
// world by the transform's position, rotation and lossy scale.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        // World box: its center, its three unit axes and the half extents along them.
        internal void GetBox(out Vector3 c, out Vector3[] axes, out float[] half)
        {
            Transform t = transform;
            Quaternion r = t.rotation;
            Vector3 s = t.lossyScale;
            c = t.TransformPoint(center);
            axes = new Vector3[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
            half = new float[] { Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2, Mathf.Abs(size.z * s.z) / 2 };
        }
    }
}
