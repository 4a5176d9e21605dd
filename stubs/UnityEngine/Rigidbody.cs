// Stand-in for Unity's Rigidbody, not the real engine: it moves nothing itself; Engine casts its path for contacts.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		[NonSerialized] internal Vector3 lastPosition;
		[NonSerialized] internal bool hasLastPosition;
	}
}
