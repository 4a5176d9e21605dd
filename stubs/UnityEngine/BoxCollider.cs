// Stand-in for Unity's BoxCollider, not the real engine.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Only center and size shape the box here; Unity's collider also has isTrigger, bounds and a
	/// physics material, none of which this stub has.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		// Slab test in the box's local space; the ray parameter is the same in world space.
		internal override bool Intersect(Ray ray, float maxDistance, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformVector(ray.direction);
			Span<float> origin = stackalloc float[] { o.x, o.y, o.z };
			Span<float> direction = stackalloc float[] { d.x, d.y, d.z };
			Span<float> half = stackalloc float[] { Math.Abs(size.x) * 0.5f, Math.Abs(size.y) * 0.5f, Math.Abs(size.z) * 0.5f };

			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			int axis = -1;
			float side = 0f;
			for (int i = 0; i < 3; i++) {
				if (direction[i] == 0f) {
					if (origin[i] < -half[i] || origin[i] > half[i])
						return false;
					continue;
				}
				float t1 = (-half[i] - origin[i]) / direction[i];
				float t2 = (half[i] - origin[i]) / direction[i];
				if (Math.Min(t1, t2) > near) {
					near = Math.Min(t1, t2);
					axis = i;
					side = direction[i] > 0f ? -1f : 1f;
				}
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (axis < 0 || near > far || near < 0f || near > maxDistance)
				return false;

			Vector3 localNormal = new Vector3(axis == 0 ? side : 0f, axis == 1 ? side : 0f, axis == 2 ? side : 0f);
			distance = near;
			normal = transform.TransformNormal(localNormal).normalized;
			return true;
		}
	}
}
