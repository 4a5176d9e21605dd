// Stand-in for Unity's LineRenderer (not the real engine).
namespace UnityEngine {
	public class LineRenderer : Renderer { }
}
