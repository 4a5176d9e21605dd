using UnityEngine;
using Base;

/// <summary>
/// This script takes care of:
/// The goalkeeper's dive towards the ball.
/// </summary>
public class GoalKeeperBehaviour : SingletonBehaviour<GoalKeeperBehaviour>
{
	//References to the keeper's colliders and its rig
	public GoalKeeperCollide goalKeeperCollide;
	public PlayMirroredAnimation mirroredAnimation;

	//Ready stance, as placed by the goalkeeper placer
	Vector3 initialPosition;
	Quaternion initialRotation;

	bool wasBallInFlight;
	bool isDiving;
	float diveTime;
	float diveDuration;
	Vector3 diveOffset;

	protected override void OnCreate()
	{
		StoreInitialPositions();
	}

	/// <summary>
	/// Remembers the current placement as the ready stance.
	/// </summary>
	public void StoreInitialPositions()
	{
		initialPosition = transform.position;
		initialRotation = transform.rotation;
	}

	/// <summary>
	/// Back to the ready stance, ready for the next shot.
	/// </summary>
	public void ResetAnimationState()
	{
		isDiving = false;
		diveTime = 0;
		transform.position = initialPosition;
		transform.rotation = initialRotation;
		mirroredAnimation.animationState = PlayMirroredAnimation.AnimationState.DIRECT;
	}

	/// <summary>
	/// The dive stops where it is (the ball was turned away before reaching the keeper).
	/// </summary>
	public void PreventKeeperDoingAnything()
	{
		isDiving = false;
	}

	void FixedUpdate()
	{
		bool isBallInFlight = BallPhysics.Instance.IsInFlight;
		if (isBallInFlight && !wasBallInFlight)
		{
			PlanTheDive();
		}
		wasBallInFlight = isBallInFlight;

		if (isDiving)
		{
			Dive();
		}
	}

	/// <summary>
	/// Predicts the ball's path; if it passes through the keeper's reach (a decider collider),
	/// the keeper dives so that its body meets the ball where it crosses the goal line.
	/// </summary>
	private void PlanTheDive()
	{
		float goalHitTime;
		Vector3 hitPoint;
		BallPathPrecalculator.PrecalculateBallPathKINEMATIC(goalKeeperCollide, GoalPhantomArea.Instance.collider, out goalHitTime, out hitPoint);

		if (BallPathPrecalculator.AnimationDeciderColliderName == null || goalHitTime <= 0)
			return;

		//Sideways and up, from the middle of the bone colliders in the ready stance to the ball, never forward
		Vector3 bodyPosition = initialPosition - transform.position;
		Collider[] boneColliders = goalKeeperCollide.rootNode.GetComponentsInChildren<Collider>();
		foreach (Collider boneCollider in boneColliders)
		{
			bodyPosition += boneCollider.transform.position / boneColliders.Length;
		}
		diveOffset = new Vector3(hitPoint.x - bodyPosition.x, Mathf.Max(0, hitPoint.y - bodyPosition.y), 0);

		//The keeper faces the kicker (-z): its left is +x
		mirroredAnimation.animationState = (diveOffset.x > 0) ? PlayMirroredAnimation.AnimationState.MIRRORED : PlayMirroredAnimation.AnimationState.DIRECT;

		diveDuration = goalHitTime;
		diveTime = 0;
		isDiving = true;
	}

	private void Dive()
	{
		diveTime += Time.deltaTime;
		float t = Mathf.Min(diveTime / diveDuration, 1.0f);

		//Fast start, slowing down towards the ball
		float progress = 1.0f - (1.0f - t) * (1.0f - t);
		transform.position = initialPosition + diveOffset * progress;

		if (t >= 1.0f)
		{
			isDiving = false;
		}
	}
}
