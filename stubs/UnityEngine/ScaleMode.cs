// Stand-in for Unity's ScaleMode (not the real engine).
namespace UnityEngine {
	public enum ScaleMode {
		ScaleToFit = 2
	}
}
