// Stand-in for Unity's Transform, not the real engine. World = parent's world * TRS(local).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
			localRotation = Quaternion.identity;
			localScale = Vector3.one;
		}

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; }
		public Vector3 localScale { get; set; }

		// Keeps the world position, rotation and scale, as Unity's parent setter does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				Attach(value);
				position = worldPosition;
				rotation = worldRotation;
				localScale = (object)parentTransform == null ? worldScale : Divide(worldScale, parentTransform.lossyScale);
			}
		}

		public Vector3 position
		{
			get { return (object)parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = (object)parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = (object)parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return (object)parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, position);
			return (object)parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = (object)parentTransform == null ? position : parentTransform.InverseTransformPoint(position);
			return Divide(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
		}

		// World vector (no translation) into local space.
		internal Vector3 InverseTransformVector(Vector3 vector)
		{
			Vector3 v = (object)parentTransform == null ? vector : parentTransform.InverseTransformVector(vector);
			return Divide(Quaternion.Inverse(localRotation) * v, localScale);
		}

		// Local surface normal into world space (inverse transpose), not normalized.
		internal Vector3 TransformNormal(Vector3 normal)
		{
			Vector3 n = localRotation * Divide(normal, localScale);
			return (object)parentTransform == null ? n : parentTransform.TransformNormal(n);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction != Vector3.zero)
				rotation = Quaternion.LookRotation(direction, Vector3.up);
		}

		// Unity 4's RotateAround(axis, angle): turns the rotation by angle degrees about the world axis, the position stays.
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		// A direct child by name.
		public Transform FindChild(string name)
		{
			// A name with '/' is compared whole, while Unity's FindChild follows it as a path.
			foreach (Transform child in children)
				if (child.gameObject.name == name)
					return child;
			return null;
		}

		// Sets the parent keeping the local values.
		internal void Attach(Transform newParent)
		{
			if ((object)parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent == null ? null : newParent;
			if ((object)parentTransform != null)
				parentTransform.children.Add(this);
		}

		static Vector3 Divide(Vector3 v, Vector3 scale)
		{
			return new Vector3(scale.x == 0f ? 0f : v.x / scale.x, scale.y == 0f ? 0f : v.y / scale.y, scale.z == 0f ? 0f : v.z / scale.z);
		}
	}
}
