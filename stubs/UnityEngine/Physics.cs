// Stand-in for the Unity engine (2D physics and camera), plain: a collider is a box that turns with
// its object (a box with its offset, a circle as its square, a polygon as the box around its
// points); each step gravity pulls the bodies that are not kinematic, bodies move by their
// velocity, overlaps of the turned boxes (separating axes) send the trigger and collision messages,
// and then a body is pushed out of a solid that has no body or a kinematic one, along the axis it
// came in by or else of least overlap, losing only its velocity into that axis (so it slides up a
// slope). Point hits use the turned boxes too. A hinge holds its body still, a slider lets it move
// along its angle, a relative joint pulls its connected body toward it. The camera is orthographic.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float drag, angularDrag = 0.05f;
        public bool isKinematic;
        public float gravityScale = 1f;
        public float mass = 1f;
        internal Vector3 before;

        public void AddForce(Vector2 force) { velocity += force / (mass > 0 ? mass : 1f) * Time.fixedDeltaTime; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 Size { get { return Vector2.one; } }
        internal virtual Vector2 Centre { get { return offset; } }

        // The box in the world: turned, moved and scaled with its object.
        internal Box Shape
        {
            get
            {
                var s = transform.lossyScale;
                var q = transform.rotation;
                var size = Size;
                return new Box
                {
                    c = transform.TransformPoint(Centre),
                    u = q * Vector3.right,
                    v = q * Vector3.up,
                    hu = Mathf.Abs(size.x * s.x) / 2,
                    hv = Mathf.Abs(size.y * s.y) / 2,
                };
            }
        }
    }

    // A turned box: its centre, its two unit axes and its half sizes along them.
    internal struct Box
    {
        public Vector2 c, u, v;
        public float hu, hv;

        static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

        public bool Contains(Vector2 p) { return Mathf.Abs(Dot(p - c, u)) <= hu && Mathf.Abs(Dot(p - c, v)) <= hv; }

        // How far the two boxes overlap along an axis (at or below zero they are apart on it).
        public float Depth(Box b, Vector2 n)
        {
            return hu * Mathf.Abs(Dot(u, n)) + hv * Mathf.Abs(Dot(v, n)) + b.hu * Mathf.Abs(Dot(b.u, n)) + b.hv * Mathf.Abs(Dot(b.v, n)) - Mathf.Abs(Dot(b.c - c, n));
        }

        public Vector2[] Axes(Box b) { return new[] { u, v, b.u, b.v }; }

        // Separating axes: they overlap when no axis has them apart (by more than the margin).
        public bool Overlaps(Box b, float margin = 0)
        {
            foreach (var n in Axes(b)) if (Depth(b, n) <= -margin) return false;
            return true;
        }

        public bool Side(Box b, Vector2 n) { return Dot(c - b.c, n) < 0; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size { get { return size; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Size { get { return new Vector2(radius * 2, radius * 2); } }
    }

    // Taken as the box around its points.
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        float Min(bool x) { return points.Min(p => x ? p.x : p.y); }
        float Max(bool x) { return points.Max(p => x ? p.x : p.y); }
        internal override Vector2 Size { get { return new Vector2(Max(true) - Min(true), Max(false) - Min(false)); } }
        internal override Vector2 Centre { get { return offset + new Vector2(Max(true) + Min(true), Max(false) + Min(false)) / 2; } }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class RelativeJoint2D : Joint2D
    {
        public float correctionScale = 0.3f;
        public Vector2 linearOffset;
        public bool autoConfigureOffset = true;
    }

    public class HingeJoint2D : Joint2D { }

    public class SliderJoint2D : Joint2D
    {
        public float angle;
        public bool autoConfigureAngle = true;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        // A solid contact lasts while the boxes are this close, so a body at rest (or paused) stays in it.
        const float Touch = 0.01f;
        static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> _contacts = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

        static List<Collider2D> Colliders()
        {
            return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
        }

        // A ray with no direction gives the colliders that hold the point, as the engine's does.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var all = RaycastAll(origin, direction);
            return all.Length > 0 ? all[0] : new RaycastHit2D();
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            return OverlapPointAll(origin).Select(c => new RaycastHit2D { collider = c, point = origin }).ToArray();
        }

        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return Colliders().Where(c => c.Shape.Contains(point)).ToArray();
        }

        static bool On(Behaviour b) { return b != null && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        // A body that gravity, the joints and contacts move: a kinematic one only moves by its
        // velocity, and one with an enabled hinge is held still.
        static bool Free(Rigidbody2D body) { return body != null && !body.isKinematic && !On(body.GetComponent<HingeJoint2D>()); }

        internal static void Reset() { _contacts.Clear(); gravity = new Vector2(0, -9.81f); }

        internal static void Simulate(float dt)
        {
            var live = Engine.Live().Where(g => g.activeInHierarchy).ToList();
            var bodies = live.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList();
            foreach (var body in bodies)
            {
                if (!Free(body))
                {
                    if (!body.isKinematic) body.velocity = Vector2.zero; // held by its hinge
                    continue;
                }
                body.velocity += gravity * body.gravityScale * dt;
                body.velocity *= Mathf.Clamp01(1f - body.drag * dt);
                body.angularVelocity *= Mathf.Clamp01(1f - body.angularDrag * dt);
                var slider = body.GetComponent<SliderJoint2D>();
                if (On(slider))
                {
                    double angle = slider.angle * Mathf.Deg2Rad;
                    var along = new Vector2((float)System.Math.Cos(angle), (float)System.Math.Sin(angle));
                    body.velocity = along * (body.velocity.x * along.x + body.velocity.y * along.y);
                }
            }
            // A relative joint takes its connected body a share of the way to the joint's place.
            foreach (var joint in live.SelectMany(g => g.GetComponents<RelativeJoint2D>()))
            {
                var target = joint.connectedBody;
                if (!On(joint) || dt <= 0 || target == null || !target.gameObject.activeInHierarchy || !Free(target)) continue;
                var gap = (Vector2)joint.transform.position + joint.linearOffset - (Vector2)target.transform.position;
                target.velocity = gap * joint.correctionScale / dt;
            }
            foreach (var body in bodies)
            {
                body.before = body.transform.position;
                if (!body.isKinematic && !Free(body)) continue;
                body.transform.position += (Vector3)(body.velocity * dt);
                if (body.angularVelocity != 0) body.transform.Rotate(0, 0, body.angularVelocity * dt);
            }
            Contacts();
        }

        static void Contacts()
        {
            var colliders = Colliders();
            var owners = colliders.Select(c => c.GetComponentInParent<Rigidbody2D>()).ToArray();
            var rects = colliders.Select(c => c.Shape).ToArray();
            var now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
            var solids = new List<KeyValuePair<int, int>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ba = owners[i], bb = owners[j];
                    if ((ba == null && bb == null) || ReferenceEquals(ba, bb)) continue;
                    var pair = new KeyValuePair<Collider2D, Collider2D>(a, b);
                    bool trigger = a.isTrigger || b.isTrigger, was = _contacts.Contains(pair);
                    Box ra = rects[i], rb = rects[j];
                    if (!ra.Overlaps(rb, was && !trigger ? Touch : 0)) continue;
                    now.Add(pair);
                    if (!was)
                    {
                        if (trigger) Send(a, b, "OnTriggerEnter2D", b, a);
                        else
                        {
                            // Between the centres, weighted toward the smaller box.
                            float wa = ra.hu + ra.hv, wb = rb.hu + rb.hv;
                            var contacts = new[] { new ContactPoint2D { point = (ra.c * wb + rb.c * wa) / (wa + wb) } };
                            Send(a, b, "OnCollisionEnter2D", new Collision2D { collider = b, contacts = contacts }, new Collision2D { collider = a, contacts = contacts });
                        }
                    }
                    else if (trigger) Send(a, b, "OnTriggerStay2D", b, a);
                    if (!trigger) solids.Add(new KeyValuePair<int, int>(i, j));
                }
            }
            // Once the messages are out, a free body is pushed out of a solid that has no body or a kinematic one.
            foreach (var pair in solids)
            {
                int i = pair.Key, j = pair.Value;
                Rigidbody2D ba = owners[i], bb = owners[j];
                if (!On(colliders[i]) || !On(colliders[j])) continue;
                if (Free(ba) && (bb == null || bb.isKinematic)) PushOut(ba, i, j, colliders, owners, rects);
                else if (Free(bb) && (ba == null || ba.isKinematic)) PushOut(bb, j, i, colliders, owners, rects);
            }
            // Contacts that ended, also by a collider that was disabled or destroyed.
            foreach (var pair in _contacts)
            {
                if (now.Contains(pair) || !(pair.Key.isTrigger || pair.Value.isTrigger)) continue;
                Send(pair.Key, pair.Value, "OnTriggerExit2D", pair.Value, pair.Key);
            }
            _contacts.Clear();
            _contacts.UnionWith(now);
        }

        // Along the axis it came in by this step (of the two boxes' axes), or when that is not
        // plain, the axis of least overlap; the body loses only its velocity into the solid.
        static void PushOut(Rigidbody2D body, int mine, int solid, List<Collider2D> colliders, Rigidbody2D[] owners, Box[] rects)
        {
            rects[mine] = colliders[mine].Shape;
            Box r = rects[mine], s = rects[solid], before = r;
            before.c -= (Vector2)(body.transform.position - body.before);
            Vector2 axis = Vector2.zero;
            float depth = float.MaxValue;
            bool cameIn = false;
            foreach (var n in r.Axes(s))
            {
                float d = r.Depth(s, n);
                if (d <= 0) return;
                bool came = before.Depth(s, n) <= 1e-4f;
                if ((came && !cameIn) || (came == cameIn && d < depth)) { axis = n; depth = d; cameIn = came; }
            }
            if (r.Side(s, axis)) axis = -axis;
            body.transform.position += (Vector3)(axis * depth);
            var v = body.velocity;
            float into = v.x * axis.x + v.y * axis.y;
            if (into < 0) body.velocity = v - axis * into;
            for (int k = 0; k < colliders.Count; k++)
                if (ReferenceEquals(owners[k], body)) rects[k] = colliders[k].Shape;
        }

        // Each side hears of the other, on its own object and on its body's object.
        static void Send(Collider2D a, Collider2D b, string message, object toA, object toB)
        {
            Deliver(a, message, toA);
            Deliver(b, message, toB);
        }

        static void Deliver(Collider2D c, string message, object arg)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            c.gameObject.SendMessage(message, arg);
            var body = c.GetComponentInParent<Rigidbody2D>();
            if (body != null && body.gameObject != c.gameObject) body.gameObject.SendMessage(message, arg);
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public RenderTexture targetTexture;

        // Nothing is drawn.
        public void Render() { }

        float aspect { get { return (float)Screen.width / Screen.height; } }

        // The camera object tagged MainCamera, or else the one named "Camera".
        public static Camera main
        {
            get
            {
                var live = Engine.Live().Where(g => g.activeInHierarchy && g.GetComponent<Camera>() != null).ToList();
                var go = live.FirstOrDefault(g => g.tag == "MainCamera") ?? live.FirstOrDefault(g => g.name == "Camera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }
    }
}
