// Stand-in for Unity's 2D physics: bodies with gravity, colliders as world boxes, contact messages, Linecast.
using System.Collections.Generic;

namespace UnityEngine
{
    [System.Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        /// <summary>
        /// FreezeRotation has no effect here, since this stub gives bodies no rotation or angular
        /// velocity.
        /// </summary>
        public RigidbodyConstraints2D constraints { get; set; }

        public float mass { get; set; } = 1f;
        internal Vector2 force;

        /// <summary>Pushes the body: the forces add up and act over the next fixed step, as in Unity.</summary>
        public void AddForce(Vector2 force) { this.force = this.force + force; }
    }

    // An axis-aligned box in world space.
    struct Box
    {
        public float x0, y0, x1, y1;

        public Box(Vector3 center, float halfX, float halfY)
        {
            x0 = center.x - halfX; x1 = center.x + halfX;
            y0 = center.y - halfY; y1 = center.y + halfY;
        }

        public float Min(int axis) { return axis == 0 ? x0 : y0; }
        public float Max(int axis) { return axis == 0 ? x1 : y1; }

        // How far the boxes overlap along an axis (negative: the gap).
        public float Overlap(Box b, int axis) { return System.Math.Min(Max(axis), b.Max(axis)) - System.Math.Max(Min(axis), b.Min(axis)); }

        public bool Touches(Box b, float tolerance) { return Overlap(b, 0) >= -tolerance && Overlap(b, 1) >= -tolerance; }
    }

    /// <summary>Every collider acts as an axis-aligned box around its shape in the world.</summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        /// <summary>The Rigidbody2D on this object or the nearest parent that has one.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform p = transform; p != null; p = p.parent)
                {
                    Rigidbody2D rb = p.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        // The shape's local rectangle (center and size) before the object's scale and rotation.
        internal abstract void Shape(out Vector2 center, out Vector2 size);

        internal virtual Box WorldBox()
        {
            Vector2 c, s;
            Shape(out c, out s);
            Transform t = transform;
            Vector3 ls = t.lossyScale;
            Quaternion r = t.rotation;
            Vector3 ax = r * new Vector3(System.Math.Abs(s.x * ls.x) / 2f, 0f, 0f);
            Vector3 ay = r * new Vector3(0f, System.Math.Abs(s.y * ls.y) / 2f, 0f);
            return new Box(t.TransformPoint(c), System.Math.Abs(ax.x) + System.Math.Abs(ay.x), System.Math.Abs(ax.y) + System.Math.Abs(ay.y));
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override void Shape(out Vector2 center, out Vector2 size) { center = offset; size = this.size; }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override void Shape(out Vector2 center, out Vector2 size) { center = offset; size = new Vector2(2f * radius, 2f * radius); }

        internal override Box WorldBox()
        {
            Vector3 ls = transform.lossyScale;
            float h = radius * System.Math.Max(System.Math.Abs(ls.x), System.Math.Abs(ls.y));
            return new Box(transform.TransformPoint(offset), h, h);
        }
    }

    /// <summary>Acts as the box around its points.</summary>
    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override void Shape(out Vector2 center, out Vector2 size)
        {
            float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
            foreach (Vector2 p in points)
            {
                x0 = System.Math.Min(x0, p.x); x1 = System.Math.Max(x1, p.x);
                y0 = System.Math.Min(y0, p.y); y1 = System.Math.Max(y1, p.y);
            }
            if (points.Length == 0) x0 = y0 = x1 = y1 = 0f;
            center = offset + new Vector2((x0 + x1) / 2f, (y0 + y1) / 2f);
            size = new Vector2(x1 - x0, y1 - y0);
        }
    }

    /// <summary>
    /// Unity's Collision2D also carries contact points and relative velocity; this stub has only
    /// the collider, its body and the object.
    /// </summary>
    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; rigidbody = other.attachedRigidbody; }

        public Collider2D collider { get; }
        public Rigidbody2D rigidbody { get; }

        /// <summary>The other object: the one holding its Rigidbody2D if it has one, else its collider's.</summary>
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Unity takes gravity from Physics2D.gravity, which scripts and project settings can
        /// change; here it is fixed and acts only along y.
        /// </summary>
        const float Gravity = -9.81f;
        const float Skin = 1e-3f;    // overlaps smaller than this do not count when moving
        const float Contact = 0.01f; // boxes this close still touch (resting contacts)

        sealed class Pair
        {
            public Collider2D a, b;
            public bool trigger;
        }

        static Dictionary<long, Pair> contacts = new Dictionary<long, Pair>();

        internal static void ResetState() { contacts.Clear(); }

        /// <summary>
        /// The first collider (triggers too) on the mask's layers that the segment meets, from the start;
        /// a collider around the start is met at once.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.MaxValue;
            foreach (GameObject g in EngineLoop.objects)
            {
                if ((layerMask & (1 << g.layer)) == 0 || !g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    float t;
                    if (c is Collider2D col && !col.destroyed && col.enabled && SegmentHits(start, end, col.WorldBox(), out t) && t < bestT)
                    {
                        bestT = t;
                        best.collider = col;
                        best.point = start + (end - start) * t;
                    }
                }
            }
            return best;
        }

        static bool SegmentHits(Vector2 s, Vector2 e, Box b, out float t)
        {
            float t0 = 0f, t1 = 1f;
            t = 0f;
            for (int axis = 0; axis < 2; axis++)
            {
                float p = axis == 0 ? s.x : s.y, d = axis == 0 ? e.x - s.x : e.y - s.y;
                if (System.Math.Abs(d) < 1e-9f)
                {
                    if (p < b.Min(axis) || p > b.Max(axis)) return false;
                    continue;
                }
                float a = (b.Min(axis) - p) / d, c = (b.Max(axis) - p) / d;
                t0 = System.Math.Max(t0, System.Math.Min(a, c));
                t1 = System.Math.Min(t1, System.Math.Max(a, c));
                if (t0 > t1) return false;
            }
            t = t0;
            return true;
        }

        /// <summary>One fixed step: move the bodies, then send the trigger and collision messages.</summary>
        internal static void Step(float dt)
        {
            var cols = new List<Collider2D>();
            var bodies = new List<Rigidbody2D>();
            foreach (GameObject g in EngineLoop.objects)
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    if (c.destroyed) continue;
                    if (c is Collider2D col && col.enabled) cols.Add(col);
                    else if (c is Rigidbody2D rb) bodies.Add(rb);
                }
            }
            var bodyOf = new Rigidbody2D[cols.Count];
            var boxes = new Box[cols.Count];
            for (int i = 0; i < cols.Count; i++)
            {
                bodyOf[i] = cols[i].attachedRigidbody;
                boxes[i] = cols[i].WorldBox();
            }
            foreach (Rigidbody2D rb in bodies) Move(rb, dt, cols, bodyOf, boxes);
            for (int i = 0; i < cols.Count; i++) boxes[i] = cols[i].WorldBox();

            var now = new Dictionary<long, Pair>();
            var events = new List<KeyValuePair<Pair, Msg>>();
            // Sweep along x: only boxes whose x ranges meet are compared.
            var order = new int[cols.Count];
            for (int i = 0; i < order.Length; i++) order[i] = i;
            System.Array.Sort(order, (m, n) => boxes[m].x0.CompareTo(boxes[n].x0));
            for (int oi = 0; oi < order.Length; oi++)
            {
                int i = order[oi];
                for (int oj = oi + 1; oj < order.Length && boxes[order[oj]].x0 <= boxes[i].x1 + Contact; oj++)
                {
                    int j = order[oj];
                    bool trigger;
                    if (!boxes[i].Touches(boxes[j], Contact) || !Meet(cols[i], cols[j], bodyOf[i], bodyOf[j], out trigger)) continue;
                    Collider2D a = cols[i].id < cols[j].id ? cols[i] : cols[j], b = a == cols[i] ? cols[j] : cols[i];
                    long key = ((long)a.id << 32) | (uint)b.id;
                    Pair p;
                    bool had = contacts.TryGetValue(key, out p) && p.trigger == trigger;
                    if (!had) p = new Pair { a = a, b = b, trigger = trigger };
                    now[key] = p;
                    events.Add(new KeyValuePair<Pair, Msg>(p, trigger ? (had ? Msg.OnTriggerStay2D : Msg.OnTriggerEnter2D)
                        : (had ? Msg.OnCollisionStay2D : Msg.OnCollisionEnter2D)));
                }
            }
            foreach (var old in contacts)
            {
                if (!now.ContainsKey(old.Key)) events.Add(new KeyValuePair<Pair, Msg>(old.Value, old.Value.trigger ? Msg.OnTriggerExit2D : Msg.OnCollisionExit2D));
            }
            contacts = now;
            foreach (var e in events)
            {
                SendSide(e.Key.a, e.Key.b, e.Value);
                SendSide(e.Key.b, e.Key.a, e.Value);
            }
        }

        // Whether two colliders can meet: not on one body, layers that collide, and a body or a trigger involved.
        static bool Meet(Collider2D a, Collider2D b, Rigidbody2D ra, Rigidbody2D rb, out bool trigger)
        {
            trigger = a.isTrigger || b.isTrigger;
            if (!(ra is null) && ReferenceEquals(ra, rb)) return false;
            // Unity reports contacts only when at least one collider has a Rigidbody2D, and by
            // default sends no collision messages between a kinematic body and a static collider.
            // Here two colliders without bodies still meet when one is a trigger and they are not
            // in one hierarchy, and a kinematic body gets collision messages against static
            // colliders.
            if (ra is null && rb is null && (!trigger || Related(a.transform, b.transform))) return false;
            return ProjectSettings.LayersCollide(a.gameObject.layer, b.gameObject.layer);
        }

        static bool Related(Transform a, Transform b)
        {
            for (Transform p = a; !(p is null); p = p.parentT) if (ReferenceEquals(p, b)) return true;
            for (Transform p = b; !(p is null); p = p.parentT) if (ReferenceEquals(p, a)) return true;
            return false;
        }

        // The message goes to the scripts on the collider's object and on the object of its body.
        static void SendSide(Collider2D self, Collider2D other, Msg m)
        {
            object arg = m >= Msg.OnCollisionEnter2D ? new Collision2D(other) : (object)other;
            EngineLoop.SendToObject(self.gameObject, m, arg);
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) EngineLoop.SendToObject(body.gameObject, m, arg);
        }

        // Gravity, then the move along x and along y; a dynamic body stops against the solid colliders of others.
        static void Move(Rigidbody2D rb, float dt, List<Collider2D> cols, Rigidbody2D[] bodyOf, Box[] boxes)
        {
            // Bodies do not push each other as in Unity. Mass only divides the force, a dynamic
            // body stops at the solid colliders of other bodies as it would at walls, and velocity
            // along a blocked axis drops to zero with no bounce, friction or push on the other
            // body.
            Vector2 v = rb.velocity + (rb.isKinematic ? Vector2.zero : rb.force * (dt / rb.mass));
            rb.force = Vector2.zero;
            if (!rb.isKinematic) v.y += Gravity * rb.gravityScale * dt;
            if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0f;
            if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0f;
            Transform t = rb.transform;
            if (rb.isKinematic)
            {
                t.position = t.position + (Vector3)(v * dt);
            }
            else
            {
                var own = new List<int>();
                for (int i = 0; i < cols.Count; i++) if (ReferenceEquals(bodyOf[i], rb) && !cols[i].isTrigger) own.Add(i);
                if (MoveAxis(rb, 0, v.x * dt, own, cols, bodyOf, boxes)) v.x = 0f;
                if (MoveAxis(rb, 1, v.y * dt, own, cols, bodyOf, boxes)) v.y = 0f;
            }
            rb.velocity = v;
            for (int i = 0; i < cols.Count; i++) if (ReferenceEquals(bodyOf[i], rb)) boxes[i] = cols[i].WorldBox();
        }

        // Moves the body along one axis; a box it ends up in or passed through, coming from that box's near
        // side, pushes it back to the box's face. True if it hit something.
        static bool MoveAxis(Rigidbody2D rb, int axis, float delta, List<int> own, List<Collider2D> cols, Rigidbody2D[] bodyOf, Box[] boxes)
        {
            if (delta == 0f) return false;
            Transform t = rb.transform;
            var before = new Box[own.Count];
            for (int k = 0; k < own.Count; k++) before[k] = cols[own[k]].WorldBox();
            Vector3 start = t.position, p = start;
            if (axis == 0) p.x += delta; else p.y += delta;
            t.position = p;
            float shift = 0f;
            bool hit = false;
            for (int k = 0; k < own.Count; k++)
            {
                Box o0 = before[k], o1 = cols[own[k]].WorldBox();
                int ownLayer = cols[own[k]].gameObject.layer;
                for (int j = 0; j < cols.Count; j++)
                {
                    if (ReferenceEquals(bodyOf[j], rb) || cols[j].isTrigger || !ProjectSettings.LayersCollide(ownLayer, cols[j].gameObject.layer)) continue;
                    Box b = boxes[j];
                    if (o1.Overlap(b, 1 - axis) <= Skin) continue;
                    if (delta > 0f)
                    {
                        float face = b.Min(axis);
                        if (o1.Max(axis) > face + Skin && o0.Min(axis) < face)
                        {
                            shift = hit ? System.Math.Min(shift, face - o1.Max(axis)) : face - o1.Max(axis);
                            hit = true;
                        }
                    }
                    else
                    {
                        float face = b.Max(axis);
                        if (o1.Min(axis) < face - Skin && o0.Max(axis) > face)
                        {
                            shift = hit ? System.Math.Max(shift, face - o1.Min(axis)) : face - o1.Min(axis);
                            hit = true;
                        }
                    }
                }
            }
            if (!hit) return false;
            if (axis == 0) p.x += shift; else p.y += shift;
            // Pushed back to where it was (resting on the face): it keeps its exact position, as in Unity.
            t.position = System.Math.Abs(delta + shift) < Skin ? start : p;
            return true;
        }
    }
}
