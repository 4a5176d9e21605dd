// Stand-in for Unity's AudioSource (not the real engine): nothing is heard.
namespace UnityEngine {
	/// <summary>
	/// Play and Stop are empty here; Unity's start and stop playback.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public int priority { get; set; } = 128;

		public void Play() { }

		public void Stop() { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(go, clip.length);
		}
	}
}
