// Stand-in for Unity's GUILayout (not the real engine): elements are stacked down the area, each as high as its style's CalcSize.
namespace UnityEngine {
	public static class GUILayout {
		public static void BeginArea(Rect screenRect) {
			GUI.PushClip(screenRect.x, screenRect.y);
		}

		public static void EndArea() {
			GUI.PopClip();
		}

		public static void BeginVertical() { }

		public static void EndVertical() { }

		public static void Label(GUIContent content, GUIStyle style) {
			Vector2 size = style.CalcSize(content);
			Rect position = new Rect(0f, GUI.layoutY, size.x, size.y);
			GUI.layoutY += size.y;
			GUI.Label(position, content, style);
		}

		public static void Space(float pixels) {
			GUI.layoutY += pixels;
		}
	}
}
