// Stand-in for the Unity engine's camera and physics: a perspective camera with a 60 degree vertical
// field of view, axis-aligned box colliders, rays, trigger enter events and bodies moved by force.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, whereas Unity reports the current screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Camera : Behaviour
    {
        static readonly float tanHalfView = (float)Math.Tan(Math.PI / 6);
        static float aspect => (float)Screen.width / Screen.height;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main => GameObject.all.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // The camera-space point at depth 1 under a screen point.
        static Vector3 AtDepthOne(Vector3 screen) => new Vector3(
            (2 * screen.x / Screen.width - 1) * tanHalfView * aspect, (2 * screen.y / Screen.height - 1) * tanHalfView, 1);

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * AtDepthOne(position));

        /// <summary>The world point under the screen point, position.z units along the camera's forward.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * (AtDepthOne(position) * position.z);

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((v.x / (v.z * tanHalfView * aspect) + 1) / 2 * Screen.width, (v.y / (v.z * tanHalfView) + 1) / 2 * Screen.height, v.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        internal abstract void Bounds(out Vector3 min, out Vector3 max);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            var middle = transform.TransformPoint(center);
            var scaled = Vector3.Scale(size, transform.lossyScale);
            var half = new Vector3(Math.Abs(scaled.x), Math.Abs(scaled.y), Math.Abs(scaled.z)) / 2;
            min = middle - half;
            max = middle + half;
        }
    }

    /// <summary>
    /// Bodies here get no gravity and pass through colliders, whereas a Unity Rigidbody uses
    /// gravity by default and collides.
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;

        public void AddForce(Vector3 force) => velocity = velocity + force / mass * Time.deltaTime;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>The nearest collider that the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            var nearest = float.MaxValue;
            foreach (var collider in GameObject.ActiveComponents<Collider>())
            {
                collider.Bounds(out var min, out var max);
                // enter starts at 0, so a box that contains the ray's origin is hit at the origin,
                // whereas Unity's Raycast does not report colliders that the ray starts inside.
                float enter = 0, exit = nearest;
                for (var axis = 0; axis < 3 && enter <= exit; axis++)
                {
                    float from = ray.origin[axis], step = ray.direction[axis];
                    if (Math.Abs(step) < 1e-9f)
                    {
                        if (from < min[axis] || from > max[axis]) enter = float.PositiveInfinity;
                        continue;
                    }
                    float t1 = (min[axis] - from) / step, t2 = (max[axis] - from) / step;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * enter, collider = collider };
                }
            }
            return hitInfo.collider != null;
        }

        // Moves the bodies by their velocity, then tells both sides of each new overlap with a trigger.
        internal static void Step()
        {
            foreach (var body in GameObject.ActiveComponents<Rigidbody>())
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            var colliders = GameObject.ActiveComponents<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < colliders.Count; i++)
                for (var j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any pair that includes a trigger qualifies even when neither side has a
                    // Rigidbody, whereas Unity sends OnTriggerEnter only when at least one side
                    // has one.
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Host.SendAll(a.gameObject, "OnTriggerEnter", b);
                    Host.SendAll(b.gameObject, "OnTriggerEnter", a);
                }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            a.Bounds(out var aMin, out var aMax);
            b.Bounds(out var bMin, out var bMax);
            for (var axis = 0; axis < 3; axis++)
                if (aMax[axis] < bMin[axis] || bMax[axis] < aMin[axis]) return false;
            return true;
        }

        internal static void Reset() => touching.Clear();
    }
}
