// Stand-in for the game engine (not the engine itself): the camera and box-collider physics that the
// scripts in src/ use. Colliders are boxes aligned with the world axes, centred on their object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A perspective camera with a vertical fieldOfView and the screen's aspect.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main =>
            GameObject.scene.Where(gameObject => gameObject.active && gameObject.tag == "MainCamera")
                .Select(gameObject => gameObject.GetComponent(typeof(Camera)) as Camera)
                .FirstOrDefault(camera => camera != null && camera.enabled);

        private float halfHeight => (float)Math.Tan(fieldOfView * Math.PI / 360);
        private float aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            float depth = Vector3.Dot(offset, transform.forward);
            return new Vector3(
                0.5f + Vector3.Dot(offset, transform.right) / (2 * halfHeight * aspect * depth),
                0.5f + Vector3.Dot(offset, transform.up) / (2 * halfHeight * depth),
                depth);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position
                + transform.right * ((position.x - 0.5f) * 2 * halfHeight * aspect * position.z)
                + transform.up * ((position.y - 0.5f) * 2 * halfHeight * position.z)
                + transform.forward * position.z;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 through = ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, 1));
            return new Ray(transform.position, through - transform.position);
        }
    }

    /// <summary>A box of the given size, centred on its object; size is set by the scene.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal float Min(int axis) => transform.position[axis] - size[axis] / 2;
        internal float Max(int axis) => transform.position[axis] + size[axis] / 2;

        /// <summary>
        /// Where a ray from outside passes into the box. A ray that starts inside, or only touches
        /// a face, does not enter.
        /// </summary>
        internal bool Enters(Vector3 origin, Vector3 direction, out float distance)
        {
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                if (direction[axis] == 0)
                {
                    if (origin[axis] <= Min(axis) || origin[axis] >= Max(axis))
                    {
                        near = float.PositiveInfinity;
                    }
                    continue;
                }
                float first = (Min(axis) - origin[axis]) / direction[axis];
                float second = (Max(axis) - origin[axis]) / direction[axis];
                near = Math.Max(near, Math.Min(first, second));
                far = Math.Min(far, Math.Max(first, second));
            }
            distance = near;
            return near > 0 && near < far;
        }

        internal Vector3 ClosestPoint(Vector3 point)
        {
            return new Vector3(
                Math.Clamp(point.x, Min(0), Max(0)),
                Math.Clamp(point.y, Min(1), Max(1)),
                Math.Clamp(point.z, Min(2), Max(2)));
        }
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4,
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves the object. Where the move would take the bottom of its box below the top of a box
        /// under it, it stops on that top and returns Below.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 moved = transform.position + motion;
            float floor = float.NegativeInfinity;
            foreach (Collider other in Physics.Colliders())
            {
                bool under = other.Max(1) <= Min(1) + 1e-3f
                    && Math.Abs(moved.x - other.transform.position.x) < (size.x + other.size.x) / 2
                    && Math.Abs(moved.z - other.transform.position.z) < (size.z + other.size.z) / 2;
                if (other != this && under)
                {
                    floor = Math.Max(floor, other.Max(1));
                }
            }
            CollisionFlags flags = CollisionFlags.None;
            if (moved.y - size.y / 2 < floor)
            {
                moved.y = floor + size.y / 2;
                flags = CollisionFlags.Below;
            }
            transform.position = moved;
            return flags;
        }
    }

    public static class Physics
    {
        internal static IEnumerable<Collider> Colliders()
        {
            return GameObject.scene.Where(gameObject => gameObject.active).SelectMany(gameObject => gameObject.components.OfType<Collider>());
        }

        /// <summary>The nearest box that the ray passes into within distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default(RaycastHit);
            foreach (Collider collider in Colliders())
            {
                if (collider.Enters(ray.origin, ray.direction, out float entry) && entry <= distance)
                {
                    distance = entry;
                    hitInfo = new RaycastHit { collider = collider, point = ray.origin + ray.direction * entry, distance = entry };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            return Raycast(new Ray(start, end - start), out hitInfo, Vector3.Distance(start, end));
        }

        /// <summary>The boxes that reach within radius of position.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(collider => Vector3.Distance(collider.ClosestPoint(position), position) <= radius).ToArray();
        }
    }
}
