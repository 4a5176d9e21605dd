// Stand-in for Unity's Input (not the real engine): the host sets the mouse and the keys through the hooks below.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static Vector3 position;
		static bool buttonHeld;
		static bool buttonHeldLastFrame;
		static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();

		// Screen pixels, origin at the bottom left.
		public static Vector3 mousePosition {
			get { return position; }
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && buttonHeld;
		}

		public static bool GetKeyDown(KeyCode key) {
			return keysPressed.Contains(key);
		}

		internal static bool MouseButtonWentDown() {
			return buttonHeld && !buttonHeldLastFrame;
		}

		#region Host hooks

		public static void SetMousePosition(Vector3 screenPixelsBottomLeftOrigin) {
			position = screenPixelsBottomLeftOrigin;
		}

		public static void SetMouseButton(bool held) {
			buttonHeld = held;
		}

		// GetKeyDown reports the key in the next frame only.
		public static void PressKey(KeyCode key) {
			keysPressed.Add(key);
		}

		public static void EndFrame() {
			buttonHeldLastFrame = buttonHeld;
			keysPressed.Clear();
		}

		public static void Reset() {
			position = new Vector3(0f, 0f, 0f);
			buttonHeld = false;
			buttonHeldLastFrame = false;
			keysPressed.Clear();
		}

		#endregion
	}
}
