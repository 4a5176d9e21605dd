using System;
using UnityEngine;
using Xunit;

public class BallTests
{
	[Fact]
	public void AStraightSwipeInFreeKickScores()
	{
		// The keeper is switched off so it cannot save this shot.
		GameDriver driver = KickSetup.StartFromThePlayMenu("Free Kick");
		GoalKeeperActivater.Instance.ActivateScriptsAndVisibility(false);

		driver.Swipe(512, 580, 512, 120, 0);

		Assert.Equal(1, GameManager.Instance.NumberOfGoals);
		Assert.Equal(1, GameManager.Instance.NumberOfKicks);
		// The crowd cheers at the stadium volume.
		Assert.Equal(AudioManager.Instance.StadiumVolume, GameObject.Find("One shot audio:GoalCheer").GetComponent<AudioSource>().volume);
	}

	[Theory]
	[InlineData(0f, 1f, true)]
	[InlineData(1f, 0f, false)]
	public void OnlySwipesUpTheScreenKick(float x, float y, bool kicks)
	{
		// (0, 1) is straight up the screen and kicks; (1, 0) is flat sideways and is refused.
		Assert.Equal(kicks, BallPhysics.IsAngleInLimits(new Vector3(x, y, 0f)));
	}

	// The kicker stands at an angle: the ball coming back at him is mirrored about his normal, at a tenth of its speed.
	[Fact]
	public void TheKickerMirrorsABallThatComesBackAtHim()
	{
		Play.NewScene();
		KickerCollision.Instance.colliderNormal = new Vector3(0.6f, 0f, 0.8f);
		BallPhysics.Instance.Velocity = new Vector3(3f, 0f, -4f);

		KickerCollision.Instance.OnMyTriggerEnter(BallPhysics.Instance.collider, new RaycastHit());

		// v·n = 3·0.6 − 4·0.8 = −1.4, so v − 2(v·n)n = (4.68, 0, −1.76); a tenth of that is
		// (0.468, 0, −0.176).
		Assert.True((BallPhysics.Instance.Velocity - new Vector3(0.468f, 0f, -0.176f)).magnitude < 1E-05f, BallPhysics.Instance.Velocity.ToString());
	}

	[Fact]
	public void ABallThatHitsTheWallIsTurnedBackAndDoesNotScore()
	{
		GameDriver driver = KickSetup.StartFromThePlayMenu("Free Kick");
		GoalKeeperActivater.Instance.ActivateScriptsAndVisibility(false);
		KickSetup.FaceGoalFrom(15f);
		// Three: one of them stands in the middle.
		DefenseGenerator.Instance.NumberOfDefenses = 3;
		DefenseGenerator.Instance.GenerateDefenseForBeatTheKeeperGame(0);
		float wallZ = DefenseGenerator.Instance.GeneratedDefenses[0].transform.position.z;
		// Moving back towards the kicker while not more than 0.5 past the wall's z: the wall sent
		// the ball back, not the frame or the nets.
		ShotWatch turnedBack = KickSetup.Watch(() => BallPhysics.Instance.Velocity.z < 0f && BallPhysics.Instance.transform.position.z < wallZ + 0.5f);

		driver.Swipe(512, 580, 512, 120, 0);

		Assert.True(turnedBack.Seen);
		Assert.Equal(0, GameManager.Instance.NumberOfGoals);
		Assert.Equal(1, GameManager.Instance.NumberOfKicks);
	}
}

/// <summary>
/// Kick set-ups shared by the ball, keeper and beat-the-keeper tests.
/// </summary>
static class KickSetup
{
	// A fresh scene with that mode of the Play menu started, its instructions skipped as a player does.
	public static GameDriver StartFromThePlayMenu(string modeLabel)
	{
		GameDriver driver = Play.NewScene();
		driver.Click("Play");
		driver.Click(modeLabel);
		driver.Click("InstructionsSkipLeft");
		return driver;
	}

	// The kick spot at that distance and angle (180 degrees: straight in front of the goal; the game picks them at random), the keeper placed for it.
	public static void FaceGoalFrom(float distance, float angle = 180f)
	{
		GameManager.Instance.CameraDistance = distance;
		GameManager.Instance.CameraAngle = angle * Mathf.Deg2Rad;
		GameManager.Instance.SetKickPoint();
		GoalKeeperPlacer.Instance.PlaceGoalKeeperDueToDefenses(0);
		BallPhysics.Instance.ResetBallposition();
	}

	// The kick strength whose shot crosses the goal line that far (0 to 1) from the ground towards the bar.
	public static float Strength(float height)
	{
		// Linear: 0 gives START_KICK_STRENGTH, 1 gives END_KICK_STRENGTH, and 0.5 gives the
		// midpoint between them.
		return InputTrajectory.START_KICK_STRENGTH + height * (InputTrajectory.END_KICK_STRENGTH - InputTrajectory.START_KICK_STRENGTH);
	}

	public static ShotWatch Watch(Func<bool> condition)
	{
		ShotWatch watch = new GameObject("ShotWatch").AddComponent<ShotWatch>();
		watch.condition = condition;
		return watch;
	}
}

/// <summary>
/// Tells whether a condition held at any physics step of a flight.
/// </summary>
class ShotWatch : MonoBehaviour
{
	public Func<bool> condition;

	public bool Seen { get; private set; }

	void FixedUpdate()
	{
		// Only steps in flight count. Seen is never reset, so one matching step is enough.
		if (BallPhysics.Instance.IsInFlight && condition())
		{
			Seen = true;
		}
	}
}
