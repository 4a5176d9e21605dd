// Stand-in for Unity's AudioClip (not the real engine): a name and a length, no samples.
namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; private set; }

		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}
}
