// Stand-in for the Unity engine (its 4.x API), not the engine itself: raycasts against axis-aligned
// box colliders and rigidbodies that keep a velocity. There is no physics simulation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// An axis-aligned box of the given size around the transform's position plus center.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
        public Vector3 velocity;

        /// <summary>
        /// An impulse on a body of unit mass changes its velocity by the force.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force;
        }
    }

    public class CharacterJoint : Component
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        /// <summary>
        /// The Rigidbody on the collider's object or on its nearest parent.
        /// </summary>
        public Rigidbody rigidbody
        {
            get
            {
                for (Transform t = collider.transform; t != null; t = t.parent)
                {
                    if (t.GetComponent<Rigidbody>())
                        return t.GetComponent<Rigidbody>();
                }
                return null;
            }
        }

        public Transform transform
        {
            get { return rigidbody ? rigidbody.transform : collider.transform; }
        }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            RaycastHit[] hits = Cast(origin, direction, maxDistance);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction)
        {
            return Cast(origin, direction, float.PositiveInfinity);
        }

        /// <summary>
        /// Hits on the enabled boxes of active objects, nearest first. A box that holds the origin
        /// is not hit.
        /// </summary>
        private static RaycastHit[] Cast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Vector3 d = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject gameObject in PlayerLoop.objects.Where(o => o.activeInHierarchy))
            {
                foreach (BoxCollider box in gameObject.components.OfType<BoxCollider>().Where(b => b.enabled))
                {
                    Vector3 low = box.transform.position + box.center - box.size / 2;
                    Vector3 high = low + box.size;
                    float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                    for (int axis = 0; axis < 3; axis++)
                    {
                        if (d[axis] == 0)
                        {
                            if (origin[axis] < low[axis] || origin[axis] > high[axis])
                                exit = float.NegativeInfinity;
                            continue;
                        }
                        float t1 = (low[axis] - origin[axis]) / d[axis], t2 = (high[axis] - origin[axis]) / d[axis];
                        enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                        exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                    }
                    if (enter >= 0 && enter <= exit && enter <= maxDistance)
                        hits.Add(new RaycastHit { point = origin + d * enter, distance = enter, collider = box });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }
}
