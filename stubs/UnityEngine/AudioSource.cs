// Stand-in for Unity's AudioSource (not the real engine): nothing is heard; it plays in real time for the clip's length.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		bool playing;
		float playStartTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public int priority { get; set; } = 128;

		public bool isPlaying {
			get { return playing && (loop || Time.realtimeSinceStartup - playStartTime < clip.length); }
		}

		public void Play() {
			playing = clip != null;
			playStartTime = Time.realtimeSinceStartup;
		}

		public void Stop() {
			playing = false;
		}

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
