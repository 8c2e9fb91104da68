// Stand-in for UnityEngine's physics and camera: Rigidbody, Collider, BoxCollider, Collision,
// RaycastHit, Physics.RaycastAll against axis-aligned boxes, and Camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    /// <summary>A box of this size around the object's position; rotation and scale are not applied.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// Every enabled box collider of an active object that the ray meets within maxDistance.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            foreach (BoxCollider box in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()))
            {
                if (!box.enabled) continue;
                Vector3 c = box.transform.position + box.center;
                float[] mid = { c.x, c.y, c.z }, half = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f)
                    {
                        if (Math.Abs(o[i] - mid[i]) > half[i]) near = far + 1;
                        continue;
                    }
                    float t1 = (mid[i] - half[i] - o[i]) / d[i], t2 = (mid[i] + half[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far) hits.Add(new RaycastHit { distance = near, collider = box });
            }
            return hits.ToArray();
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>At depth 0 every screen point lies at the camera itself.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position;
        }
    }
}
