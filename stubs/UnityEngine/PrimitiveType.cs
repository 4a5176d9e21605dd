// Stand-in for Unity's PrimitiveType, not the real engine.
namespace UnityEngine
{
	public enum PrimitiveType
	{
		Sphere = 0
	}
}
