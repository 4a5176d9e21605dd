// Stand-in for Unity's Physics, not the real engine.
namespace UnityEngine
{
	public sealed class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
	}
}
