// Stand-in for Unity's immediate mode GUI (not the real engine): nothing is drawn; every element drawn in a frame is recorded with its on-screen rectangle, text and style name.
using System.Collections.Generic;

namespace UnityEngine {
	public static class GUI {
		struct Clip {
			public float offsetX, offsetY, layoutY;
		}

		static List<GUIElementRecord> drawing = new List<GUIElementRecord>();
		static List<GUIElementRecord> drawn = new List<GUIElementRecord>();
		static Stack<Clip> clips = new Stack<Clip>();
		static float offsetX, offsetY;
		static GUISkin currentSkin;
		static GUISkin builtinSkin;

		// Top of the next GUILayout element in the current group, area or scroll view.
		internal static float layoutY;

		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static Color color { get; set; } = Color.white;
		public static bool changed { get; set; }

		public static GUISkin skin {
			get {
				if (currentSkin != null)
					return currentSkin;
				if (builtinSkin == null)
					builtinSkin = new GUISkin();
				return builtinSkin;
			}
			set { currentSkin = value; }
		}

		#region Host hooks

		// The elements drawn in the last complete frame.
		public static IReadOnlyList<GUIElementRecord> DrawnElements {
			get { return drawn; }
		}

		public static void BeginFrame() {
			drawing = new List<GUIElementRecord>();
			matrix = Matrix4x4.identity;
			color = Color.white;
			changed = false;
			currentSkin = null;
			clips.Clear();
			offsetX = offsetY = layoutY = 0f;
		}

		public static void EndFrame() {
			drawn = drawing;
		}

		public static void Reset() {
			BeginFrame();
			drawn = new List<GUIElementRecord>();
		}

		#endregion

		#region Groups

		internal static void PushClip(float x, float y) {
			clips.Push(new Clip { offsetX = offsetX, offsetY = offsetY, layoutY = layoutY });
			offsetX += x;
			offsetY += y;
			layoutY = 0f;
		}

		internal static void PopClip() {
			Clip clip = clips.Pop();
			offsetX = clip.offsetX;
			offsetY = clip.offsetY;
			layoutY = clip.layoutY;
		}

		internal static Vector2 Unclip(Vector2 point) {
			return new Vector2(point.x + offsetX, point.y + offsetY);
		}

		public static void BeginGroup(Rect position) {
			PushClip(position.x, position.y);
		}

		public static void EndGroup() {
			PopClip();
		}

		/// <summary>
		/// Unlike Unity's scroll view, this clips nothing, draws no scrollbars and takes no input,
		/// so the position returned is always the scrollPosition passed in.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) {
			PushClip(position.x - scrollPosition.x - viewRect.x, position.y - scrollPosition.y - viewRect.y);
			return scrollPosition;
		}

		public static void EndScrollView() {
			PopClip();
		}

		#endregion

		#region Elements

		public static void Label(Rect position, string text) {
			Record("Label", position, text, null);
		}

		public static void Label(Rect position, GUIContent content, GUIStyle style) {
			Record("Label", position, content.text, style);
		}

		public static void DrawTexture(Rect position, Texture image) {
			Record("Texture", position, null, null);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) {
			Record("Texture", position, null, null);
		}

		public static bool Button(Rect position, string text) {
			return Press(Record("Button", position, text, null));
		}

		public static bool Button(Rect position, GUIContent content, GUIStyle style) {
			return Press(Record("Button", position, content.text, style));
		}

		public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style) {
			if (!Press(Record("Toggle", position, content.text, style)))
				return value;
			return !value;
		}

		/// <summary>
		/// Only a press moves the value, to the clicked point; holding and dragging does nothing
		/// here, whereas Unity's slider follows the drag.
		/// </summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) {
			Rect screenRect = Record("Slider", position, null, slider);
			if (!Press(screenRect))
				return value;
			float fraction = (MousePoint().x - screenRect.x) / screenRect.width;
			return leftValue + (rightValue - leftValue) * fraction;
		}

		static Rect Record(string kind, Rect position, string text, GUIStyle style) {
			Vector3 a = matrix.MultiplyPoint(new Vector3(position.x + offsetX, position.y + offsetY, 0f));
			Vector3 b = matrix.MultiplyPoint(new Vector3(position.x + position.width + offsetX, position.y + position.height + offsetY, 0f));
			Rect screenRect = new Rect(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Abs(b.x - a.x), System.Math.Abs(b.y - a.y));
			drawing.Add(new GUIElementRecord(kind, screenRect, text, style == null ? string.Empty : style.name));
			return screenRect;
		}

		// GUI coordinates of the mouse: y down from the top.
		static Vector2 MousePoint() {
			Vector3 mouse = Input.mousePosition;
			return new Vector2(mouse.x, Screen.height - mouse.y);
		}

		// True when the button went down this frame inside the element.
		static bool Press(Rect screenRect) {
			// Buttons, toggles and sliders react in the frame the mouse button goes down; Unity's
			// GUI.Button reports a click only when the button is released over it.
			if (!Input.MouseButtonWentDown() || !screenRect.Contains(MousePoint()))
				return false;
			changed = true;
			return true;
		}

		#endregion
	}
}
