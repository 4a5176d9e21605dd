// Stand-in for Unity's Collider, not the real engine: the shapes compute real ray intersections in world space.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		// A disabled collider, one on an inactive object or a prefab, and one the ray starts inside are not hit.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float hitDistance;
			Vector3 normal;
			if (!enabled || destroyed || !Engine.IsLive(gameObject) || !Intersect(ray, distance, out hitDistance, out normal))
				return false;
			hitInfo.point = ray.GetPoint(hitDistance);
			hitInfo.normal = normal;
			hitInfo.distance = hitDistance;
			return true;
		}

		/// <summary>
		/// Other shapes are never hit here, unlike in Unity.
		/// </summary>
		internal virtual bool Intersect(Ray ray, float maxDistance, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			return false;
		}
	}
}
