using UnityEngine;
using Base;

/// <summary>
/// This script takes care of:
/// Goalkeeper Placement
/// </summary>
public class GoalKeeperPlacer : SingletonBehaviour<GoalKeeperPlacer>
{
	//References to the goalkeeper
	public GameObject goalKeeperPlane;
	
	// Use this for initialization
	protected override void OnInit()
	{
	}
	
	/// <summary>
	/// Makes goalkeeper aligns obviously to the middle of goal post.
	/// </summary>
	public void PlaceGoalKeeperInTheMiddleOfGoalPost()
	{
		// The keeper sits exactly on GoalPosition, including its y and z.
		GoalKeeperBehaviour.Instance.transform.position = BallKickGroupPoint.Instance.GoalPosition;
		// Called after the move in every placement path here; keep that order in new placements.
		GoalKeeperBehaviour.Instance.StoreInitialPositions();
	}
	
	/// <summary>
	/// Defense placements are made on random area.
	/// This function tries to make placemenet of goal keeper to align 
	/// towards less protected part of defense wall.
	/// </summary>
	public void PlaceGoalKeeperToAreaLessProtectedByDefenses(int difficultyLevel)
	{
		//Check if defenses are present also, it is made for legacy block of code.
		//In previous version the defense field was not showed to player.
		if (DefenseGenerator.Instance.GeneratedDefenses.Count == 0)
		{
			//If no defense are present, set the goalkeeper independent of defenses.
			PlaceGoalKeeperIndependentFromDefenses();
			return;
		}
		
		// Each ray runs from the ball past one edge of the wall. Where it meets the keeper plane
		// shows how far that edge's cover reaches across the goal.
		Vector3 rayDirection = (DefenseGenerator.Instance.PointAtLeftSideOfDefense - BallKickGroupPoint.Instance.BallPosition).normalized;
		Ray raycastShootRayLeftSide = new Ray(BallKickGroupPoint.Instance.BallPosition, rayDirection);
		
		
		RaycastHit leftRaycastHit;	
		// Collider.Raycast tests only goalKeeperPlane and ignores every other collider. The ray
		// length is twice CameraDistance.
		float rayLength = GameManager.Instance.CameraDistance * 2.0f;
		bool hitInLeftSide = goalKeeperPlane.collider.Raycast(raycastShootRayLeftSide, out leftRaycastHit, rayLength);
		
		rayDirection = (DefenseGenerator.Instance.PointAtRightSideOfDefense - BallKickGroupPoint.Instance.BallPosition).normalized;
		Ray raycastShootRayRightSide = new Ray(BallKickGroupPoint.Instance.BallPosition, rayDirection);
		
		RaycastHit rightRaycastHit;
		bool hitInRightSide = goalKeeperPlane.collider.Raycast(raycastShootRayRightSide, out rightRaycastHit, rayLength);
		
		
		bool moveToRight = true;
		
		//If either side is not hit, place goalkeeper independent of defenses
		if (!hitInRightSide || !hitInLeftSide)
		{
			PlaceGoalKeeperIndependentFromDefenses();
			return;
		}
		
		// The keeper goes to the side whose post lies farther from the wall edge's hit point, and
		// goes right on a tie. Example: a right gap of 1.2 and a left gap of 2.0 send it left.
		if (hitInRightSide && hitInLeftSide)
		{
			//If right hand side distance from right post of goal is less then sidewise movements
			if (Mathf.Abs(BallKickGroupPoint.Instance.RightPostPosition.x - rightRaycastHit.point.x) < 
				Mathf.Abs(BallKickGroupPoint.Instance.LeftPostPosition.x - leftRaycastHit.point.x))
			{
				moveToRight = false;
			}
		}
		else if (hitInRightSide)
		{
			moveToRight = false;
		}
		else if (hitInLeftSide)
		{
			moveToRight = true;
		}
		
		Vector3 nearestGoalPost;
		Vector3 sideHitPoint;
		
		//If move to right is true, then nearestVector of right 
		//side meets goalpost nearly at place.
		nearestGoalPost = (moveToRight) ? BallKickGroupPoint.Instance.RightPostPosition : BallKickGroupPoint.Instance.LeftPostPosition;
		sideHitPoint = (moveToRight) ? rightRaycastHit.point : leftRaycastHit.point;
		
		// If path open is between, align goalkeeper to middle of two.
		//concept is that, if two points are far, then the goalkeeper, 
		//wall would be weaker due to less protection 
		if (Mathf.Abs(nearestGoalPost.x - sideHitPoint.x) > 0.6f)
		{
			GoalKeeperBehaviour.Instance.transform.position = (nearestGoalPost + sideHitPoint) * 0.5f;
			GoalKeeperBehaviour.Instance.StoreInitialPositions();
		}
		else
		{
			PlaceGoalKeeperIndependentFromDefenses();
		}
	}
	
	/// <summary>
	/// Takes goalkeeper properties according to defense.
	/// The goalkeeper postion is dependent on where the ball goes
	/// away from the defense.
	/// </summary>
	public void PlaceGoalKeeperDueToDefenses(int difficultyLevel)
	{
		//Check if defenses are present also, it is made for legacy block of code.
		//In previous version the defense field was not showed to player.
		if (DefenseGenerator.Instance.GeneratedDefenses.Count == 0)
		{
			//If no defense are present, set the goalkeeper independent of defenses.
			PlaceGoalKeeperIndependentFromDefenses();
			return;
		}
		
		Vector3 rayDirection = (DefenseGenerator.Instance.PointAtOtherSideOfDefense - BallKickGroupPoint.Instance.BallPosition).normalized;
		Ray raycastShootRay = new Ray(BallKickGroupPoint.Instance.BallPosition, rayDirection);
		
		float rayLength = GameManager.Instance.CameraDistance * 2.0f;
		
		RaycastHit hit;
		
		bool hitFound = goalKeeperPlane.collider.Raycast(raycastShootRay, out hit, rayLength);
		
		// If raycast hit found in goal post/goalkeeper, set the goalkeeper X position towards
		// the other side of defense
		if (hitFound)
		{		
			//Limit the circular part of the field for x position to the left side of goal post
			//For this, below we take distance from ballkickgroup to left post of goal
			float diffAngleInDegress = GameManager.Instance.CameraAngle * Mathf.Rad2Deg - 180.0f;
			// CameraAngle is in radians. 180 degrees is straight on, and any larger angle sends
			// the keeper right.
			bool moveToRight = (diffAngleInDegress > 0);
			
			// Example with GoalPosition.x 0, moving right and hit.x 1.0: x = (3.662075 + 1.0) / 2
			// = 2.331. A hit at 2.5 gives 3.081, which the next check resets.
			Vector3 keeperPosition = BallKickGroupPoint.Instance.GoalPosition +
				((moveToRight) ? Vector3.right : Vector3.left) * 3.662075f;
			
			//We set the tolerance towards hit point
			keeperPosition.x = (keeperPosition.x + hit.point.x) * 0.5f;
			
			// Both the limit and the reset value are world x, independent of GoalPosition.x.
			if (Mathf.Abs(keeperPosition.x) > 3.0f)
			{
				keeperPosition.x = 0.0f;
			}
			
			GoalKeeperBehaviour.Instance.transform.position = keeperPosition;
			GoalKeeperBehaviour.Instance.StoreInitialPositions();
		}
		//If not, then place the goalkeeper independent of defenses
		else
		{
			PlaceGoalKeeperIndependentFromDefenses();
		}
	}
	
	/// <summary>
	/// Places the goal keeper, independent from defenses.
	/// </summary>
	private void PlaceGoalKeeperIndependentFromDefenses()
	{
		//Distance between goal posts
		float goalDistance = Singleton<GoalArea>.Instance.rightBottom.x - Singleton<GoalArea>.Instance.leftBottom.x;
		
		//Estimates ball position away from posiion by angle.
		float diffAngleInDegress = GameManager.Instance.CameraAngle * Mathf.Rad2Deg - 180.0f;
		
		//Unified estimated position which takes account to keep 
		//goal keeper at middle or at extreme.
		float unifiedDiffAngle = diffAngleInDegress / 75.0f;
		// Normalises the angle offset; 75 degrees or more either way saturates at plus or minus 1.
		unifiedDiffAngle = (unifiedDiffAngle > 1.0f) ? 1.0f : unifiedDiffAngle;
		unifiedDiffAngle = (unifiedDiffAngle < -1.0f) ? -1.0f : unifiedDiffAngle;
		
		//The variation is set for 2/5 of goal length
		float variationGoalKeeperFromMiddle = -unifiedDiffAngle * (goalDistance/2.5f);
		
		//Goal position
		Vector3 goalKeeperPosition = BallKickGroupPoint.Instance.GoalPosition;
		// Example: a camera at 210 degrees gives 30 / 75 = 0.4. With a goal 7.32 wide the keeper
		// moves 0.4 * 7.32 / 2.5 = 1.171 toward negative x, opposite the angle's sign.
		goalKeeperPosition.x += variationGoalKeeperFromMiddle;
		GoalKeeperBehaviour.Instance.transform.position = goalKeeperPosition;
		
		GoalKeeperBehaviour.Instance.StoreInitialPositions();
	}
}
