using UnityEngine;
using Xunit;

public class MomentaryBallPhysicsDataTests
{
	// The same on a device whose locale writes decimals with a comma: the match data always has decimal points.
	[Fact]
	public void ToStringThenParseGivesTheSameBallState()
	{
		MomentaryBallPhysicsData sent = new MomentaryBallPhysicsData();
		sent.position = new Vector3(1.25f, -5.83163f, 40.123457f);
		sent.velocity = new Vector3(-3.5f, 12.75f, 28.1f);
		sent.swerve = -0.3333333f;

		MomentaryBallPhysicsData received = new MomentaryBallPhysicsData();
		string data = null;
		Play.WithCommaDecimals(() => {
			data = sent.ToString();
			received.Parse(data);
		});

		// Semicolons split the vectors and commas their components, so a comma decimal would break
		// the parse. This pins the exact text.
		Assert.Equal("1.25,-5.83163, 40.12346;-3.5,12.75,28.1;-0.3333333", data);

		Assert.Equal(sent.position, received.position);
		Assert.Equal(sent.velocity, received.velocity);
		Assert.Equal(sent.swerve, received.swerve);
	}
}
