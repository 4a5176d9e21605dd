using UnityEngine;
using Base;

/// <summary>
/// The crowd: a textured plane whose texture offset steps through the frames of the crowd,
/// faster for a while after a goal.
/// </summary>
public class SpectatorsBehaviours : SingletonBehaviour<SpectatorsBehaviours> {

	#region Configuration

	public enum SpectatorAnimationPace {
		CALM, FAST
	}

	const float verticalSegmentCount = 4;
	const float calmFrameTime = 0.5f;
	const float fastFrameTime = 0.1f;
	const float fastPaceDuration = 3f;

	#endregion

	#region Fields

	SpectatorAnimationPace animationPace = SpectatorAnimationPace.CALM;
	float currentFrameTime;
	float currentFastPaceTime;
	int currentSegmentIndex;

	public SpectatorAnimationPace AnimationPace {
		get {
			return animationPace;
		}
		set {
			animationPace = value;
			currentFastPaceTime = 0;
		}
	}

	#endregion

	#region Methods

	void Update() {
		// Back to the calm pace a few seconds after the crowd got excited.
		if (animationPace == SpectatorAnimationPace.FAST) {
			currentFastPaceTime += Time.deltaTime;
			if (currentFastPaceTime > fastPaceDuration) {
				AnimationPace = SpectatorAnimationPace.CALM;
			}
		}

		currentFrameTime += Time.deltaTime;
		float frameTime = animationPace == SpectatorAnimationPace.FAST ? fastFrameTime : calmFrameTime;
		if (currentFrameTime < frameTime)
			return;

		currentFrameTime = 0;
		currentSegmentIndex = (currentSegmentIndex + 1) % (int)verticalSegmentCount;
		renderer.material.mainTextureOffset = new Vector2(0, currentSegmentIndex / verticalSegmentCount);
	}

	#endregion
}
