// Stand-in for Unity's InteractiveCloth (not the real engine): no cloth simulation.
namespace UnityEngine {
	public class InteractiveCloth : Component {
		public bool enabled { get; set; } = true;
	}
}
