using System.Globalization;
using UnityEngine;
using Xunit;

public class MomentaryBallPhysicsDataTests
{
	[Fact]
	public void ToStringThenParseGivesTheSameBallState()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		MomentaryBallPhysicsData sent = new MomentaryBallPhysicsData();
		sent.position = new Vector3(1.25f, -5.83163f, 40.123457f);
		sent.velocity = new Vector3(-3.5f, 12.75f, 28.1f);
		sent.swerve = -0.3333333f;

		MomentaryBallPhysicsData received = new MomentaryBallPhysicsData();
		received.Parse(sent.ToString());

		Assert.Equal(sent.position, received.position);
		Assert.Equal(sent.velocity, received.velocity);
		Assert.Equal(sent.swerve, received.swerve);
	}
}
