// Stand-in for the Unity engine: plain box physics. Each collider is a box (a unit box, or a
// BoxCollider's size) turned and scaled with its object; pairs that begin to overlap, with a
// Rigidbody on one side, get OnTriggerEnter (either is a trigger) or OnCollisionEnter, then
// OnCollisionStay while they overlap. No forces, no contacts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool freezeRotation;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal Vector3 extent = Vector3.one;

        // The world box round the turned box.
        public Bounds bounds
        {
            get
            {
                Vector3 p = transform.position, e = Vector3.zero;
                foreach (Vector3 a in HalfAxes())
                    e = e + new Vector3(Mathf.Abs(a.x), Mathf.Abs(a.y), Mathf.Abs(a.z));
                return new Bounds { min = p - e, max = p + e };
            }
        }

        Vector3[] HalfAxes()
        {
            Vector3 h = Vector3.Scale(transform.lossyScale, extent) * 0.5f;
            Quaternion r = transform.rotation;
            return new[] { r * new Vector3(h.x, 0, 0), r * new Vector3(0, h.y, 0), r * new Vector3(0, 0, h.z) };
        }

        // The turned boxes overlap unless one of the fifteen axes separates them.
        internal bool Overlaps(Collider other)
        {
            Vector3[] a = HalfAxes(), b = other.HalfAxes();
            Vector3 d = other.transform.position - transform.position;
            List<Vector3> axes = a.Concat(b).ToList();
            foreach (Vector3 x in a)
                foreach (Vector3 y in b)
                    axes.Add(Vector3.Cross(x, y));
            foreach (Vector3 l in axes)
                if (l.magnitude > 1e-6f && Mathf.Abs(Dot(d, l)) > a.Concat(b).Sum(x => Mathf.Abs(Dot(x, l))))
                    return false;
            return true;
        }

        static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent_)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size
        {
            get { return extent; }
            set { extent = value; }
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    internal static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Step()
        {
            Collider[] all = Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Collider>()).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.attachedRigidbody == b.attachedRigidbody || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    bool begins = !touching.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (!begins) continue;
                        // The trigger's side hears first, as a pickup leaves before it is counted.
                        Collider first = b.isTrigger && !a.isTrigger ? b : a, second = first == a ? b : a;
                        Send(first, "OnTriggerEnter", second);
                        Send(second, "OnTriggerEnter", first);
                    }
                    else
                    {
                        string message = begins ? "OnCollisionEnter" : "OnCollisionStay";
                        Send(a, message, new Collision { collider = b });
                        Send(b, message, new Collision { collider = a });
                    }
                }
            touching = now;
        }

        // To the collider's object and to its Rigidbody's object.
        static void Send(Collider self, string message, object other)
        {
            Rigidbody rb = self.attachedRigidbody;
            foreach (GameObject go in new[] { self.gameObject, rb == null ? null : rb.gameObject }.Distinct())
                if (go != null && go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                        Engine.Call(mb, message, other);
        }
    }
}
