// Stand-in for Unity's GUIUtility (not the real engine).
namespace UnityEngine {
	/// <summary>
	/// Unity's hotControl and GUIToScreenPoint are absent here.
	/// </summary>
	public static class GUIUtility {
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) {
			Vector2 pivot = GUI.Unclip(pivotPoint);
			Matrix4x4 toPivot = Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0f), Quaternion.identity, new Vector3(scale.x, scale.y, 1f));
			Matrix4x4 fromPivot = Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0f), Quaternion.identity, new Vector3(1f, 1f, 1f));
			GUI.matrix = toPivot * fromPivot * GUI.matrix;
		}
	}
}
