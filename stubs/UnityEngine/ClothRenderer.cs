// Stand-in for Unity's ClothRenderer (not the real engine).
namespace UnityEngine {
	public class ClothRenderer : Renderer { }
}
