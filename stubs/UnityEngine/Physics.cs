// Stand-in for Unity's Physics: plain box colliders, rays, sphere overlaps and trigger messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        static Dictionary<long, BoxCollider[]> contacts = new Dictionary<long, BoxCollider[]>();

        static bool Live(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

        /// <summary>
        /// Any collider other than a BoxCollider is never seen by rays, overlaps or triggers here,
        /// unlike Unity.
        /// </summary>
        static List<BoxCollider> Boxes(int layerMask)
        {
            var list = new List<BoxCollider>();
            foreach (var c in Object.FindObjectsOfType<BoxCollider>())
                if (Live(c) && (layerMask & (1 << c.gameObject.layer)) != 0) list.Add(c);
            return list;
        }

        /// <summary>
        /// The default mask -1 includes layer 2, whereas Unity's default, DefaultRaycastLayers,
        /// leaves out the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
            float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude == 0) return false;
            bool found = false;
            foreach (var box in Boxes(layerMask))
            {
                box.GetBox(out Vector3 c, out Vector3[] axes, out float[] half);
                Vector3 rel = origin - c, normal = new Vector3(0, 0, 0);
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float o = Vector3.Dot(rel, axes[i]), v = Vector3.Dot(d, axes[i]);
                    if (Mathf.Abs(v) < 1e-8f) { if (Mathf.Abs(o) > half[i]) far = float.NegativeInfinity; continue; }
                    float t1 = (-half[i] - o) / v, t2 = (half[i] - o) / v;
                    if (Mathf.Min(t1, t2) > near) { near = Mathf.Min(t1, t2); normal = v > 0 ? axes[i] * -1 : axes[i]; }
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                }
                if (near > far || near < 0 || near > maxDistance || found && near >= hitInfo.distance) continue;
                found = true;
                hitInfo = new RaycastHit { point = origin + d * near, normal = normal, distance = near, collider = box };
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            var hits = new List<Collider>();
            foreach (var box in Boxes(layerMask))
            {
                box.GetBox(out Vector3 c, out Vector3[] axes, out float[] half);
                float outside = 0;
                for (int i = 0; i < 3; i++)
                {
                    float e = Mathf.Abs(Vector3.Dot(position - c, axes[i])) - half[i];
                    if (e > 0) outside += e * e;
                }
                if (outside <= radius * radius) hits.Add(box);
            }
            return hits.ToArray();
        }

        // Separating axis test of two world boxes; touching counts as overlapping.
        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            a.GetBox(out Vector3 ca, out Vector3[] aa, out float[] ha);
            b.GetBox(out Vector3 cb, out Vector3[] ba, out float[] hb);
            var tests = new List<Vector3>(aa);
            tests.AddRange(ba);
            foreach (var x in aa) foreach (var y in ba) tests.Add(Vector3.Cross(x, y));
            foreach (var l in tests)
            {
                if (l.sqrMagnitude < 1e-10f) continue;
                float ra = 0, rb = 0;
                for (int i = 0; i < 3; i++) { ra += ha[i] * Mathf.Abs(Vector3.Dot(aa[i], l)); rb += hb[i] * Mathf.Abs(Vector3.Dot(ba[i], l)); }
                if (Mathf.Abs(Vector3.Dot(cb - ca, l)) > ra + rb + 1e-5f) return false;
            }
            return true;
        }

        // Called by Engine.Step once a frame: OnTriggerEnter / OnTriggerExit(other) to both
        // objects of each pair of live boxes, one of them a trigger, that start or stop touching.
        // A pair whose object went inactive, was destroyed or lost its collider is dropped silently.
        internal static void Simulate()
        {
            var boxes = Boxes(-1);
            var now = new Dictionary<long, BoxCollider[]>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    // No Rigidbody is asked for: any two live boxes on different objects, one a
                    // trigger, get messages, where Unity sends trigger messages only when one of
                    // the pair has a Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b))
                    {
                        if (a.GetInstanceID() > b.GetInstanceID()) { a = boxes[j]; b = boxes[i]; }
                        now[((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID()] = new[] { a, b };
                    }
                }
            var old = contacts;
            contacts = now;
            foreach (var p in old) if (!now.ContainsKey(p.Key)) Send(p.Value, "OnTriggerExit");
            foreach (var p in now) if (!old.ContainsKey(p.Key)) Send(p.Value, "OnTriggerEnter");
            // A box that left during the messages (a pooled bullet) meets its pairs anew when back.
            foreach (var key in new List<long>(now.Keys)) if (!Live(now[key][0]) || !Live(now[key][1])) now.Remove(key);
        }

        static void Send(BoxCollider[] pair, string message)
        {
            if (!Live(pair[0]) || !Live(pair[1])) return;
            pair[0].gameObject.SendMessage(message, pair[1], SendMessageOptions.DontRequireReceiver);
            pair[1].gameObject.SendMessage(message, pair[0], SendMessageOptions.DontRequireReceiver);
        }

        internal static void Reset() { contacts.Clear(); }
    }
}
