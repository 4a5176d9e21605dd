// Stand-in for Unity's ContactPoint, not the real engine.
namespace UnityEngine
{
	public struct ContactPoint
	{
		public Vector3 normal { get; internal set; }
	}
}
