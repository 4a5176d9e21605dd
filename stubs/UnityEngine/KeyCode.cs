// Stand-in for Unity's KeyCode (not the real engine).
namespace UnityEngine {
	public enum KeyCode {
		Escape = 27
	}
}
