/*
 * Moves its object through trailPoints, keyed from 0 upward, one point every 0.03 seconds, then
 * tells the parent's ManageTutorialTrail to reset and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimateTutorialTrail : MonoBehaviour
{
	#region Constants
	private const float DEFAULT_TIME_INTERVAL 				= 0.03f;
	#endregion
	
	#region Variables
	public Dictionary<int, Vector3> trailPoints;			// TrailPoints
	private int currentPointIndex							= 0;
	public float currentTime								= 0.0f;
	
	public static GameObject tutorialTrailRenderer			= null;
	#endregion
	
	#region MonoBehaviourImplementation
	private void Start ()
	{
		// trailPoints must contain key 0 before Start runs.
		transform.position									= trailPoints[0];
	}
	
	private void Update ()
	{
		currentTime											+= Time.deltaTime;
		
		if(currentTime < DEFAULT_TIME_INTERVAL)
			return;
		
		currentTime											= 0.0f;
		// A missing key halts the movement without destroying the object.
		if (!trailPoints.ContainsKey(currentPointIndex))
			return;
		transform.position									= trailPoints[currentPointIndex++];
		
		// With 3 points the index reaches 3 after the third move, so the object ends on the last
		// point.
		if (currentPointIndex > trailPoints.Count - 1)
		{
			transform.parent.GetComponent<ManageTutorialTrail>().ResetTrailAnimationState();
			Destroy(gameObject);
		}
	}
	#endregion
}
