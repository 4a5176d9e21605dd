// Stand-in for Unity's Animation (not the real engine): nothing moves; a playing state's time runs on.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Animation : Behaviour {
		// The clips are copied by Instantiate; the states are not: a copy starts its own.
		List<KeyValuePair<string, AnimationClip>> clips = new List<KeyValuePair<string, AnimationClip>>();
		[NonSerialized]
		Dictionary<string, AnimationState> states;

		Dictionary<string, AnimationState> States {
			get {
				if (states == null) {
					states = new Dictionary<string, AnimationState>();
					foreach (KeyValuePair<string, AnimationClip> clip in clips)
						states[clip.Key] = new AnimationState(clip.Value);
				}
				return states;
			}
		}

		public AnimationState this[string name] {
			get {
				AnimationState state;
				States.TryGetValue(name, out state);
				return state;
			}
		}

		public void AddClip(AnimationClip clip, string newName) {
			clips.Add(new KeyValuePair<string, AnimationClip>(newName, clip));
			States[newName] = new AnimationState(clip);
		}

		// Stops the other states and plays this one from its current time.
		public bool Play(string animation) {
			AnimationState state = this[animation];
			if (state == null)
				return false;
			foreach (AnimationState other in States.Values)
				other.enabled = false;
			state.enabled = true;
			return true;
		}

		void Update() {
			foreach (AnimationState state in States.Values)
				if (state.enabled)
					state.Advance(Time.deltaTime);
		}
	}

	public class AnimationState {
		public AnimationClip clip { get; private set; }
		public bool enabled { get; set; }
		public float speed { get; set; } = 1f;
		public float normalizedTime { get; set; }

		internal AnimationState(AnimationClip clip) {
			this.clip = clip;
		}

		// The state plays once: it stops at the end of the clip.
		internal void Advance(float deltaTime) {
			normalizedTime += deltaTime * speed / clip.length;
			if (normalizedTime >= 1f) {
				normalizedTime = 1f;
				enabled = false;
			}
		}
	}
}
