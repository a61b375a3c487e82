// Stand-in for the Unity engine (UnityEngine): colliders and rays. There is no simulation: a ray
// is tested against the enabled box colliders of active objects, as axis-aligned boxes.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest box within maxDistance along the ray; the box's rotation is ignored.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            direction = direction / direction.magnitude;
            foreach (BoxCollider box in Loop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(b => b.enabled))
            {
                Vector3 center = box.transform.position + box.center, scale = box.transform.localScale;
                float[] from = { origin.x, origin.y, origin.z }, along = { direction.x, direction.y, direction.z };
                float[] middle = { center.x, center.y, center.z }, half = { box.size.x * scale.x / 2, box.size.y * scale.y / 2, box.size.z * scale.z / 2 };
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(along[i]) < 1e-6f)
                    {
                        if (Math.Abs(from[i] - middle[i]) > half[i])
                            far = -1;
                        continue;
                    }
                    float one = (middle[i] - half[i] - from[i]) / along[i], two = (middle[i] + half[i] - from[i]) / along[i];
                    near = Math.Max(near, Math.Min(one, two));
                    far = Math.Min(far, Math.Max(one, two));
                }
                // A ray that starts inside a box counts as hitting it at distance 0 here, whereas
                // Unity's Raycast does not detect colliders that hold the ray's origin.
                if (near <= far && near < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = box, point = origin + direction * near, distance = near };
            }
            return hitInfo.collider != null;
        }
    }
}
