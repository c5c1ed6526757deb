// Stand-in for UnityEngine's physics (engine): Collider, BoxCollider, CharacterController, CollisionFlags,
// Collision, ControllerColliderHit, Rigidbody, Physics, RaycastHit. No physics is simulated: colliders and
// bodies keep their values, a ray hits nothing, and a CharacterController moves its transform by the motion
// it is given, standing on the ground plane y = 0 (the one surface of this world) when the motion would
// take the bottom of its capsule below it. What a move touches is reported as the physics engine reports it,
// nothing being stopped: the capsule's box against the box of each other enabled collider of the scene's
// active objects; a trigger entered or left sends OnTriggerEnter/OnTriggerExit to the scripts of both, a solid
// collider touched sends OnControllerColliderHit to the controller's scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // World-space box around the collider; a bare collider is a point at its transform.
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
            }
        }
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        CollidedSides = 1,
        Below = 4,
        CollidedBelow = 4,
    }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float height = 2f;
        public float radius = 0.5f;

        public CollisionFlags collisionFlags { get; private set; }
        List<Collider> m_InTriggers = new List<Collider>();

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 pos = transform.position + motion;
            float bottom = pos.y + center.y - Math.Max(height * 0.5f, radius);
            collisionFlags = CollisionFlags.None;
            if (bottom <= 0f && motion.y <= 0f)
            {
                pos.y -= bottom;
                collisionFlags = CollisionFlags.Below;
            }
            transform.position = pos;
            Touch();
            return collisionFlags;
        }

        void Touch()
        {
            Bounds me = bounds;
            List<Collider> touched = new List<Collider>();
            foreach (GameObject go in Engine.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Collider c in go.GetComponents<Collider>())
                        if (c != this && c.enabled && me.Intersects(c.bounds)) touched.Add(c);
            List<Collider> inTriggers = touched.FindAll(c => c.isTrigger);
            foreach (Collider c in touched)
                if (!c.isTrigger) Tell(gameObject, "OnControllerColliderHit", new ControllerColliderHit(c));
                else if (!m_InTriggers.Contains(c)) { Tell(c.gameObject, "OnTriggerEnter", this); Tell(gameObject, "OnTriggerEnter", c); }
            foreach (Collider c in m_InTriggers)
                if (!inTriggers.Contains(c)) { Tell(c.gameObject, "OnTriggerExit", this); Tell(gameObject, "OnTriggerExit", c); }
            m_InTriggers = inTriggers;
        }

        // A physics message goes to the scripts of the object that have a method for it.
        static void Tell(GameObject go, string message, object arg)
        {
            if (!go.isLive) return;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                System.Reflection.MethodInfo m = Engine.FindMethod(mb.GetType(), message, true);
                if (m != null) Engine.Call(mb, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
        }

        public override Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(center), new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f)); }
        }
    }

    /// <summary>What OnCollisionEnter receives; no collision is simulated, so none is made.</summary>
    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class ControllerColliderHit
    {
        public ControllerColliderHit(Collider collider) { this.collider = collider; }

        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;

        // What one physics step of a continuous force does to the velocity.
        public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
    }

    public static class Physics
    {
        // The world has no colliders for a ray to hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return new RaycastHit[0]; }

        // No collisions are simulated, so there is no pair to leave out.
        public static void IgnoreCollision(Collider collider1, Collider collider2) { }
    }
}
