/*
 * Predicts a kicked ball's flight by stepping gravity, a ground bounce and a decaying sideways
 * swerve, and checks each step with a short raycast against a goal collider.
 * PrecalculateBallPathKINEMATIC starts from BallPhysics' live position, velocity and swerve, and
 * it also records which collider GoalKeeperCollide reports first.
 * CalculateAndUpdateKickStrengthAngleMapForGivenDistance fires a fan of launch angles at one speed
 * through a loop with no bounce and no swerve, then keeps the lowest and highest angles that reach
 * GoalPhantomArea. Both loops clear the shared static AnimationDeciderColliderName on entry, so
 * running the map calculation discards a name found by an earlier prediction.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallPathPrecalculator {
	public delegate void StartKeeperJumpAnimationHandler(Vector3 ballDestination);
	
	/// <summary>
	/// At 0.01 s per step, each loop runs about 250 steps before the accumulated time reaches 2.5
	/// s, and each collision ray covers one step's travel.
	/// </summary>
	public const float TIME_STEP = 0.01f;	
	public const float MAX_SIMULATION_TIME = 2.5f;
	
	public const float ANGLE_OF_THROW_IN_RADIAN_FOR_GOAL_LINE = 10.0f * Mathf.Deg2Rad;
	
	/// <summary>
	/// This is the speed that, by the flat-ground range formula at 10 degrees, carries the ball
	/// GameManager.CameraDistance. Every angle in the fan is fired at this speed.
	/// </summary>
	public static float BASE_VELOCITY_FOR_DISTANCE {get; protected set;}
	/// <summary>
	/// These hold the smallest and largest fan angles, in degrees, whose path reached
	/// GoalPhantomArea. Both are 0 when no angle did.
	/// </summary>
	public static float GOAL_LINE_ANGLE_FOR_CURRENT_DISTANCE {get; protected set;} //degree
	public static float TOP_BAR_ANGLE_FOR_CURRENT_DISTANCE {get; protected set;} //degree
	private const float NUMBER_OF_ANGLES_TO_TRY_FOR_MAP_GENERATION = 20.0f;

	public static string AnimationDeciderColliderName { get; set; }
		
	/// <summary>
	/// goalHitTime stays -1 and hitPoint stays zero when no step's ray crosses
	/// phantomAreaToAidGoalCollider. Otherwise they hold the last step that crossed it, because
	/// later hits overwrite earlier ones.
	/// </summary>
	public static void PrecalculateBallPathKINEMATIC(GoalKeeperCollide goalKeeperCollide, Collider phantomAreaToAidGoalCollider, out float goalHitTime, out Vector3 hitPoint){		
		AnimationDeciderColliderName = null;
		bool doesCollideToPhantomWall = false;
		
		float currentTime = 0.0f;
		
		goalHitTime = -1;
		hitPoint = Vector3.zero;
		float swerve = BallPhysics.Instance.Swerve;
		Vector3 velocity = BallPhysics.Instance.Velocity;
		Vector3 position = BallPhysics.Instance.transform.position;
		Vector3 gravity = Physics.gravity;
		
		while(currentTime < MAX_SIMULATION_TIME){
			currentTime += TIME_STEP;		

			velocity += gravity * TIME_STEP;			
			if(!doesCollideToPhantomWall){
				// The bounce applies only while the ball is under BALL_RESTING_HEIGHT and moving
				// down, since the dot product with down is positive exactly when velocity.y < 0.
				// The vertical speed is then scaled by BOUNCE_COEFFICIENT and set to 0 once it
				// falls below MIN_BOUNCE_VELOCITY.
				if(velocity.y != 0 && position.y < BallKickGroupPoint.BALL_RESTING_HEIGHT && Vector3.Dot(Vector3.down, velocity) > 0){
					velocity.y *= BallPhysics.BOUNCE_COEFFICIENT;
					if(velocity.y < BallPhysics.MIN_BOUNCE_VELOCITY){
						velocity.y = 0;
					}
				}
				
				CalculateBallMovementAtTimeStep(ref position, ref velocity, ref swerve, gravity, TIME_STEP);
			}
			
			position += velocity * TIME_STEP;
			
			RaycastHit phantomGoalCollideHit;
			// The ray starts at the new position and reaches one step's travel ahead. A hit
			// therefore means the ball would cross the collider during the next step.
			bool doesCollide = DoesCollide(phantomAreaToAidGoalCollider, velocity, position, out phantomGoalCollideHit);
			if(doesCollide){
				goalHitTime = currentTime;
				hitPoint = phantomGoalCollideHit.point;
			}
			
			UpdateGoalKeeperAnimationDeciderName(goalKeeperCollide, velocity, position);
			if(goalKeeperCollide.AnimationDeciderColliderName != null && AnimationDeciderColliderName == null){
				AnimationDeciderColliderName = goalKeeperCollide.AnimationDeciderColliderName;	
			}			
		}
	}	
	
	/// <summary>
	/// The push is sideways to the horizontal travel: for a ball moving along +z,
	/// Cross((0,0,1),(0,-1,0)) gives right = (1,0,0). Swerve decays by 1% before use, so after 100
	/// steps it is about 0.37 of its start. Each step adds 0.216 * swerve along right, and with no
	/// horizontal speed nothing is added.
	/// </summary>
	public static void CalculateBallMovementAtTimeStep(ref Vector3 currentPosition, ref Vector3 currentVelocity, ref float initialSwerve, Vector3 gravity, float deltaTime){
		Vector3 horizontalVelocity = currentVelocity;
		
		horizontalVelocity.y = 0;
		Vector3 right = Vector3.Cross(horizontalVelocity.normalized, Vector3.down).normalized;
		
		initialSwerve = initialSwerve * 0.99f;
		
		Vector3 swerveEffect = right * initialSwerve * 27;
		currentVelocity += swerveEffect * 0.8f * TIME_STEP;
	}		
	
	private static bool DoesCollide(Collider collider, Vector3 velocity, Vector3 position, out RaycastHit hit){
		float distanceToBeCovered = (velocity * TIME_STEP).magnitude;
		Ray ray = new Ray(position, velocity.normalized);
		
		return collider.Raycast(ray, out hit, distanceToBeCovered);		
	}
	
	
	public static void UpdateGoalKeeperAnimationDeciderName(GoalKeeperCollide goalKeeperCollide, Vector3 velocity, Vector3 position){
		float distanceToBeCovered = (velocity * TIME_STEP).magnitude;
		Ray ray = new Ray(position, velocity.normalized);
		
		goalKeeperCollide.UpdateAnimationDeciderColliderName(ray, distanceToBeCovered);
	}
	
	public static void CalculateAndUpdateKickStrengthAngleMapForGivenDistance(float distance){
		// This follows from R = v^2 sin(2a) / g. With g = 9.81, R = 20 and a = 10 degrees, v =
		// sqrt(196.2 / 0.342) ≈ 23.95. The range comes from CameraDistance.
		BASE_VELOCITY_FOR_DISTANCE = Mathf.Sqrt(	(Physics.gravity.magnitude * GameManager.Instance.CameraDistance) /
												(	2.0f * Mathf.Cos(ANGLE_OF_THROW_IN_RADIAN_FOR_GOAL_LINE) * Mathf.Sin(ANGLE_OF_THROW_IN_RADIAN_FOR_GOAL_LINE)	)	);
			
		
		List<float> acceptableAnglesSet = new List<float>();
		
		// The step shrinks as distance grows: 0.5 degrees at 15 and 0.25 at 45. The 20 angles
		// therefore span 10 to 19.5 degrees at a distance of 15.
		float angleStepInDegree = 0.5f / (1.0f + (distance - 15.0f) / 30.0f);
		Vector3 kickDirection = BallKickGroupPoint.Instance.transform.rotation * Vector3.forward;
		
		for(float i = 0; i < NUMBER_OF_ANGLES_TO_TRY_FOR_MAP_GENERATION;i++){
			float newAngle = ANGLE_OF_THROW_IN_RADIAN_FOR_GOAL_LINE + i * angleStepInDegree * Mathf.Deg2Rad;
			
			// Adding up * tan(a) to a horizontal forward vector tilts it by a. Normalizing the
			// result keeps the speed at BASE_VELOCITY_FOR_DISTANCE.
			Vector3 vertical = Vector3.up * Mathf.Tan(newAngle);
			Vector3 direction = (kickDirection + vertical).normalized;
			Vector3 velocity = direction * BASE_VELOCITY_FOR_DISTANCE;
			
			Vector3 hitPoint = Vector3.zero;
			bool goalPostHit = false;
			
			PrecalculateBallPathKINEMATICLYForKickStrengthMap(out hitPoint, out goalPostHit, velocity);
			if(goalPostHit){
				acceptableAnglesSet.Add(newAngle);
			}
		}
		
		GOAL_LINE_ANGLE_FOR_CURRENT_DISTANCE =  0;
		TOP_BAR_ANGLE_FOR_CURRENT_DISTANCE = 0;
		
		float deltaKickStrength = (InputTrajectory.END_KICK_STRENGTH - InputTrajectory.START_KICK_STRENGTH) / (acceptableAnglesSet.Count - 1);
		float kickStrength = InputTrajectory.START_KICK_STRENGTH;
		
		bool isFirstAcceptableAngle = true;
		foreach (float angle in acceptableAnglesSet) {

			float angleInDegree = angle * Mathf.Rad2Deg;
			kickStrength += deltaKickStrength;
			
			if(isFirstAcceptableAngle){
				isFirstAcceptableAngle = false;
				GOAL_LINE_ANGLE_FOR_CURRENT_DISTANCE = angle * Mathf.Rad2Deg;
			}
			
			if(angleInDegree > TOP_BAR_ANGLE_FOR_CURRENT_DISTANCE){
				TOP_BAR_ANGLE_FOR_CURRENT_DISTANCE = angleInDegree;
			}
		}
	}
	
	/// <summary>
	/// This run has no bounce and zero swerve, and it starts from the ball's current transform with
	/// the given velocity. The flag turns true if any step's look-ahead ray hits GoalPhantomArea's
	/// collider.
	/// </summary>
	public static void PrecalculateBallPathKINEMATICLYForKickStrengthMap(out Vector3 hitPoint, out bool doesCollideToPhantomWall, Vector3 velocity){
		AnimationDeciderColliderName = null;
		
		float currentTime = 0.0f;
		
		hitPoint = Vector3.zero;
		float swerve = 0;
		Vector3 position = BallPhysics.Instance.transform.position;
		Vector3 gravity = Physics.gravity;
		
		doesCollideToPhantomWall = false;
		
		while(currentTime < MAX_SIMULATION_TIME){
			currentTime += TIME_STEP;
			
			velocity += gravity * TIME_STEP;			
			
			CalculateBallMovementAtTimeStep(ref position, ref velocity, ref swerve, gravity, TIME_STEP);
			
			position += velocity * TIME_STEP;
			
			RaycastHit phantomGoalCollideHit;			
			bool doesCollide = DoesCollide(GoalPhantomArea.Instance.collider, velocity, position, out phantomGoalCollideHit);
			if(doesCollide){
				doesCollideToPhantomWall = true;
				hitPoint = phantomGoalCollideHit.point;
			}
		}
	}	
}
