// Stand-in for the engine's ray casting: no physics engine; Physics.Raycast hits the enabled collider
// that the player's tap named (Host.Tap), and Plane does the plain geometry.
namespace UnityEngine
{
    /// <summary>
    /// Ray and Plane do the same geometry as the engine's types; only Physics.Raycast departs from
    /// the engine.
    /// </summary>
    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        public Vector3 direction
        {
            get { return m_Direction; }
            set { m_Direction = value.normalized; }
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public struct Plane
    {
        private Vector3 m_Normal;
        private float m_Distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            m_Normal = inNormal.normalized;
            m_Distance = -Vector3.Dot(m_Normal, inPoint);
        }

        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, m_Normal);
            float toPlane = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
            if (Mathf.Approximately(along, 0f))
            {
                enter = 0f;
                return false;
            }
            enter = toPlane / along;
            return enter > 0f;
        }
    }

    public static class Physics
    {
        internal static Collider s_TapTarget;

        /// <summary>
        /// Unlike the engine, the ray and maxDistance are ignored: the call hits the tapped
        /// collider while it is enabled and active, or returns false.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Collider target = s_TapTarget;
            if (target == null || !target.enabled || !target.gameObject.activeInHierarchy)
            {
                return false;
            }
            hitInfo.collider = target;
            return true;
        }
    }
}
