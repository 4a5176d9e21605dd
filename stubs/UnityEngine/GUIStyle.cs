// Stand-in for Unity's GUIStyle (not the real engine): sizes come from the text, a fixed width per character and a fixed height per line.
namespace UnityEngine {
	/// <summary>
	/// Unity's styles also carry padding, margin, font and alignment, and its states a text color;
	/// none exist in this stub, so CalcSize cannot use them.
	/// </summary>
	public class GUIStyleState {
		public Texture2D background { get; set; }
	}

	public class GUIStyle {
		const float CHARACTER_WIDTH = 10f;
		const float LINE_HEIGHT = 20f;

		public string name { get; set; }
		public GUIStyleState normal { get; set; }
		public GUIStyleState hover { get; set; }
		public GUIStyleState active { get; set; }
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }

		public GUIStyle() {
			name = string.Empty;
			normal = new GUIStyleState();
			hover = new GUIStyleState();
			active = new GUIStyleState();
		}

		public GUIStyle(GUIStyle other) {
			name = other.name;
			normal = new GUIStyleState { background = other.normal.background };
			hover = new GUIStyleState { background = other.hover.background };
			active = new GUIStyleState { background = other.active.background };
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
		}

		public Vector2 CalcSize(GUIContent content) {
			string[] lines = (content.text ?? string.Empty).Split('\n');
			int longestLine = 0;
			foreach (string line in lines)
				longestLine = System.Math.Max(longestLine, line.Length);
			return new Vector2(
				fixedWidth != 0f ? fixedWidth : longestLine * CHARACTER_WIDTH,
				fixedHeight != 0f ? fixedHeight : lines.Length * LINE_HEIGHT);
		}
	}
}
