using UnityEngine;

/// <summary>
/// Shots as the ball's flight hands them to the active game mode: rays into the objects in the goal, the goal, the end of the shot.
/// </summary>
static class Shots
{
	static readonly Vector3 InTheGoal = new Vector3(0f, -5f, 52.9f);

	// A ray along +z (from behind: along -z) through the object's centre, offset by dx, dy times its scale, starting 1 m before it.
	public static Ray Into(Component target, float dx, float dy, bool fromBehind = false)
	{
		Vector3 direction = fromBehind ? Vector3.back : Vector3.forward;
		float scale = target.transform.localScale.x;
		// Example: target at z 50, scale 2, dx 0.5 gives a start at x + 1, z 49, heading +z.
		return new Ray(target.transform.position + new Vector3(dx * scale, dy * scale, 0f) - direction, direction);
	}

	// The ball crosses these rays, enters the goal, and the shot ends.
	public static void Goal(params Ray[] rays)
	{
		GameMode mode = GameManager.Instance.ActiveGameMode;
		foreach (Ray ray in rays)
		{
			// Length 2 from a start 1 m before the object reaches 1 m past it.
			mode.CheckForCollisions(ray, 2f);
		}
		BallPhysics.Instance.EnteredTheGoal(InTheGoal);
		End();
	}

	public static void End()
	{
		// The mode settles the shot before the ball is reset for the next one.
		GameManager.Instance.ActiveGameMode.CheckLevelStatus();
		BallPhysics.Instance.ResetBallposition();
	}
}
