// Stand-in for Unity's TrailRenderer (not the real engine).
namespace UnityEngine {
	public class TrailRenderer : Renderer { }
}
