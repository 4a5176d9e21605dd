// Stand-in for Unity's Collision, not the real engine.
namespace UnityEngine
{
	public class Collision
	{
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}
}
