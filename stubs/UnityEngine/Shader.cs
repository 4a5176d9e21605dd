// Stand-in for Unity's Shader (not the real engine).
namespace UnityEngine {
	public class Shader : Object { }
}
