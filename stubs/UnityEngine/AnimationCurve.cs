// Stand-in for Unity's AnimationCurve (not the real engine): straight lines between the keys.
namespace UnityEngine {
	/// <summary>
	/// Keyframe here has only a time and a value, without the in and out tangents of Unity's
	/// Keyframe.
	/// </summary>
	public struct Keyframe {
		public float time { get; set; }
		public float value { get; set; }

		public Keyframe(float time, float value) {
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve {
		public Keyframe[] keys { get; set; }

		public AnimationCurve(params Keyframe[] keys) {
			this.keys = keys;
		}

		public float Evaluate(float time) {
			if (keys.Length == 0)
				return 0f;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++) {
				if (time <= keys[i].time) {
					Keyframe from = keys[i - 1];
					Keyframe to = keys[i];
					return from.value + (to.value - from.value) * (time - from.time) / (to.time - from.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
