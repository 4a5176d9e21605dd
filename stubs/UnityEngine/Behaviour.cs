// Stand-in for Unity's Behaviour, not the real engine.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}
}
