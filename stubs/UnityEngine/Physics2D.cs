// Stand-in for Unity's 2D physics, written for this project: colliders with bounds from size
// and the transform, bodies that fall and move by their velocity, and Raycast by bounds.
// Nothing detects contacts: the host sends the trigger and collision messages.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [SerializeField] bool m_IsTrigger;

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        internal virtual Vector2 LocalSize
        {
            get { return Vector2.one; }
        }

        /// <summary>The box of the collider's local size, taken through the transform: the world
        /// box that holds its four corners.</summary>
        public Bounds bounds
        {
            get
            {
                Vector2 half = LocalSize / 2f;
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0), max = new Vector3(float.MinValue, float.MinValue, 0);
                for (int i = 0; i < 4; i++)
                {
                    Vector3 local = new Vector3(i % 2 == 0 ? -half.x : half.x, i < 2 ? -half.y : half.y, 0);
                    Vector3 p = transform.TransformPoint(local);
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), p.z);
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), p.z);
                }
                return new Bounds((min + max) / 2f, max - min);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal override Vector2 LocalSize
        {
            get { return m_Size; }
        }
    }

    /// <summary>A unit box: no scene gives the polygon's points.</summary>
    public class PolygonCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public class Rigidbody2D : Component
    {
        [SerializeField] bool m_IsKinematic;
        [SerializeField] float m_Mass = 1f;
        [SerializeField] float m_GravityScale = 1f;
        [SerializeField] Vector2 m_Velocity;
        internal bool resting;

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
        }

        public float mass
        {
            get { return m_Mass; }
            set { m_Mass = value; }
        }

        public float gravityScale
        {
            get { return m_GravityScale; }
            set { m_GravityScale = value; }
        }

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        public float rotation
        {
            get
            {
                float z = transform.eulerAngles.z;
                return z > 180f ? z - 360f : z;
            }
            set { transform.eulerAngles = new Vector3(0, 0, value); }
        }

        /// <summary>Adds force / mass x fixedDeltaTime to the velocity; a kinematic body takes no
        /// force.</summary>
        public void AddForce(Vector2 force)
        {
            if (m_IsKinematic) return;
            resting = false;
            m_Velocity = m_Velocity + force * (Time.fixedDeltaTime / m_Mass);
        }

        internal void Step(float dt)
        {
            if (m_IsKinematic || resting) return;
            m_Velocity = m_Velocity + Physics2D.gravity * (m_GravityScale * dt);
            transform.position = transform.position + (Vector3)(m_Velocity * dt);
        }
    }

    public class Joint2D : Behaviour
    {
        [SerializeField] Rigidbody2D m_ConnectedBody;

        public Rigidbody2D connectedBody
        {
            get { return m_ConnectedBody; }
            set { m_ConnectedBody = value; }
        }
    }

    public class HingeJoint2D : Joint2D
    {
        [SerializeField] Vector2 m_ConnectedAnchor;

        public Vector2 connectedAnchor
        {
            get { return m_ConnectedAnchor; }
            set { m_ConnectedAnchor = value; }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        /// <summary>Finds the enabled collider of an active object whose bounds hold the ray's
        /// origin (x and y).</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (GameObject go in Engine.Objects.Where(g => g.activeInHierarchy).ToArray())
            {
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                {
                    Bounds b = c.bounds;
                    if (c.enabled && origin.x >= b.min.x && origin.x <= b.max.x && origin.y >= b.min.y && origin.y <= b.max.y)
                        return new RaycastHit2D { collider = c };
                }
            }
            return new RaycastHit2D();
        }
    }
}
