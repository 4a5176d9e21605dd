// Stand-in for Unity (not the real engine): what the stand-in GUI records of each element drawn.
namespace UnityEngine {
	public class GUIElementRecord {
		// "Label", "Button", "Texture", "Toggle" or "Slider".
		public string Kind { get; private set; }
		// On screen, after GUI.matrix and the group/area/scroll offsets; y down from the top.
		public Rect ScreenRect { get; private set; }
		public string Text { get; private set; }
		public string StyleName { get; private set; }

		public GUIElementRecord(string kind, Rect screenRect, string text, string styleName) {
			Kind = kind;
			ScreenRect = screenRect;
			Text = text;
			StyleName = styleName;
		}
	}
}
