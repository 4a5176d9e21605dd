// Stand-in for Unity's GUIContent (not the real engine).
namespace UnityEngine {
	public class GUIContent {
		public static GUIContent none = new GUIContent(string.Empty);

		public string text { get; set; }

		public GUIContent(string text) {
			this.text = text;
		}
	}
}
