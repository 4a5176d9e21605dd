using UnityEngine;
using Base;

/// <summary>
/// The kick spot. Parent of the kicker and the camera; faces the goal.
/// </summary>
public class BallKickGroupPoint : SingletonBehaviour<BallKickGroupPoint> {

	#region Configuration

	// Height of the ball's centre when it lies on the ground.
	public const float BALL_RESTING_HEIGHT = -5.83163f;

	#endregion

	#region Properties

	public Vector3 LeftPostPosition {
		get {
			return GoalArea.Instance.leftBottom;
		}
	}

	public Vector3 RightPostPosition {
		get {
			return GoalArea.Instance.rightBottom;
		}
	}

	public Vector3 GoalPosition {
		get {
			return (LeftPostPosition + RightPostPosition) * 0.5f;
		}
	}

	public Vector3 BallPosition {
		get {
			Vector3 ballPosition = transform.position;
			ballPosition.y = BALL_RESTING_HEIGHT;
			return ballPosition;
		}
	}

	public float KickRange {
		get {
			Vector3 ballToGoal = GoalPosition - BallPosition;
			ballToGoal.y = 0;
			return ballToGoal.magnitude;
		}
	}

	#endregion

	#region Methods

	public void LookAtGoal() {
		Vector3 lookPoint = GoalPosition;
		lookPoint.y = transform.position.y;
		transform.LookAt(lookPoint);
	}

	#endregion
}
