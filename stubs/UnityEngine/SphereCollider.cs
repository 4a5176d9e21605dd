// Stand-in for Unity's SphereCollider, not the real engine.
using System;

namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		// The radius scales with the largest axis of the lossy scale.
		internal override bool Intersect(Ray ray, float maxDistance, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			Vector3 worldCenter = transform.TransformPoint(center);
			Vector3 scale = transform.lossyScale;
			float worldRadius = radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));

			Vector3 offset = ray.origin - worldCenter;
			float b = Vector3.Dot(offset, ray.direction);
			float c = offset.sqrMagnitude - worldRadius * worldRadius;
			if (c <= 0f)
				return false;
			float discriminant = b * b - c;
			if (discriminant < 0f)
				return false;
			float t = -b - (float)Math.Sqrt(discriminant);
			if (t < 0f || t > maxDistance)
				return false;

			distance = t;
			normal = (ray.GetPoint(t) - worldCenter).normalized;
			return true;
		}
	}
}
