// Stand-in for Unity's AnimationClip (not the real engine): a name and a length, no curves.
namespace UnityEngine {
	public class AnimationClip : Object {
		public float length { get; set; }
	}
}
