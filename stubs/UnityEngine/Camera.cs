// Stand-in for Unity's Camera (not the real engine): nothing is rendered.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView { get; set; } = 60f;

		public Vector3 ScreenToViewportPoint(Vector3 position) {
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}
	}
}
