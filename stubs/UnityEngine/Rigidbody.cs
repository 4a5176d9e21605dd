// Stand-in for Unity's Rigidbody, not the real engine: it moves nothing itself; Engine casts its path for contacts.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;

		[NonSerialized] internal Vector3 lastPosition;
		[NonSerialized] internal bool hasLastPosition;
	}
}
