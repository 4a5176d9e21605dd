// Stand-in for Unity's Texture (not the real engine): only its size.
namespace UnityEngine {
	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
}
