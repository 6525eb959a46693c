// Part of the Unity engine stand-in: an infinite plane (normal, distance from origin).
namespace UnityEngine
{
    public struct Plane
    {
        public Vector3 normal { get; set; }
        public float distance { get; set; }

        public Plane(Vector3 inNormal, Vector3 inPoint) : this() { SetNormalAndPosition(inNormal, inPoint); }

        public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }

        // False with enter 0 when parallel; false with a negative enter when the plane is behind the ray.
        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, normal);
            enter = Mathf.Approximately(along, 0) ? 0 : (-Vector3.Dot(ray.origin, normal) - distance) / along;
            return enter > 0;
        }
    }
}
