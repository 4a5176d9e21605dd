// Stand-in for Unity's Material (not the real engine).
namespace UnityEngine {
	public class Material : Object {
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }

		/// <summary>
		/// Ignores contents; Unity compiles it as a shader.
		/// </summary>
		public Material(string contents) {
			shader = new Shader();
		}

		public Material(Material source) {
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}

		public bool SetPass(int pass) {
			return true;
		}
	}
}
