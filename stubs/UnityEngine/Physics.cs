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
                Vector3 p = transform.position, h = Vector3.Scale(transform.lossyScale, extent) * 0.5f;
                Quaternion r = transform.rotation;
                Vector3 a = r * new Vector3(h.x, 0, 0), b = r * new Vector3(0, h.y, 0), c = r * new Vector3(0, 0, h.z);
                Vector3 e = new Vector3(Mathf.Abs(a.x) + Mathf.Abs(b.x) + Mathf.Abs(c.x), Mathf.Abs(a.y) + Mathf.Abs(b.y) + Mathf.Abs(c.y), Mathf.Abs(a.z) + Mathf.Abs(b.z) + Mathf.Abs(c.z));
                return new Bounds { min = p - e, max = p + e };
            }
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
                    if (a.attachedRigidbody == b.attachedRigidbody || !a.bounds.Intersects(b.bounds)) continue;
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
